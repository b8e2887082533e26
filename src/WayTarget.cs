using UnityEngine;
using System.Collections.Generic;

public enum ControlMode{simple=1,touch=2}
public enum GameMode	{TimeMode=1,CollectMode=2,ExploreMode=3}


public class WayTarget : MonoBehaviour {

	public int lastIdStored;

	[SerializeField]
	public List<GameObject> targetList = new List<GameObject>();




	public void removeTarget(GameObject Obj){
		int pos = targetList.IndexOf (Obj); // keep track of where we are deleting
		
		if (pos > -1) {
			if(Obj != null){
				Destroy(Obj); //destroy the target.
			}
			
			
			targetList.RemoveAt(pos);
		}
	}

	public void clearTargets(){
		if (targetList != null) {
			for (int i = targetList.Count-1; i >= 0; i--) { //loop through all targets .
				
				removeTarget(targetList[i]);
			}
		}
		targetList = new List<GameObject>();//purge the List.
	}

}
