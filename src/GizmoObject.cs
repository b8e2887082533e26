/*
 * Spawns maxStars star clones and MaxDiamonds diamond clones at random points inside this object's
 * box in Awake, and draws that box as a coloured cube gizmo in the editor.
 */
using UnityEngine;
using UnityEngine.UI;


public class GizmoObject : MonoBehaviour {

	public int maxStars,MaxDiamonds;//تعداد ستاره و الماس

	public GameObject Star,Diamond;

	private void OnDrawGizmos()
	{
		Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
		Gizmos.color = GColor;
		Gizmos.DrawCube(Vector3.zero, transform.localScale);
	}

	public Color GColor = Color.white;

	void Awake () {
		for(int i=0;i<maxStars;i++){
			
			Vector3 randomPos = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f));
			// Each axis in [-1, 1] is halved to [-0.5, 0.5], the local unit cube. TransformPoint
			// then applies position, rotation and scale. The clone names "Star" and "Diamond" are
			// what GameUI.createTarget matches.
			randomPos = transform.TransformPoint (randomPos * .5f);
			GameObject cloneStar = Instantiate (Star, randomPos, Quaternion.identity) as GameObject;
			cloneStar.transform.parent = transform.root;
			cloneStar.name = "Star";
		}//for

		for(int i=0;i<MaxDiamonds;i++){

			Vector3 randomPos = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f));
			randomPos = transform.TransformPoint (randomPos * .5f);
			GameObject cloneDiamond = Instantiate (Diamond, randomPos, Quaternion.identity) as GameObject;
			cloneDiamond.transform.parent = transform.root;
			cloneDiamond.name = "Diamond";

		}//for

	
	}//Awake

}
