using UnityEngine;

public class AirplaneAI : MonoBehaviour
{

	public Transform path;
	Vector3 relativePos;
	public float forwardspeed = 10f;
	public float rotatespeed = 1f;
	public float DistancePoint = 10f;
	int countPassed = 1;
	void Update()
	{

		int conter = 1;
		foreach (Transform child in path)
		{
			if(conter == countPassed)
			{
				relativePos = path.FindChild(conter.ToString()).position - transform.position;


				float Distance = Vector3.Distance(transform.position, path.FindChild(conter.ToString()).position);
				if(Distance < DistancePoint)
				{
					countPassed++;
					if(countPassed > path.childCount) 
					{
						countPassed =1;
					}
				}
			}
			conter++;
		}
	Quaternion rotation = Quaternion.LookRotation(relativePos);
	transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotatespeed);
	transform.Translate(0, 0, forwardspeed * Time.deltaTime);

}


}
