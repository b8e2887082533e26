/*
 * Moves an object along the children of path, which are looked up by the names "1" to childCount.
 * Each frame it turns toward the current waypoint and moves forward at a constant speed. Within
 * DistancePoint of a waypoint it advances to the next, wrapping back to 1 after the last.
 */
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

		int counter = 1;
		// The loop only locates the index countPassed; the waypoint itself is looked up by name.
		foreach (Transform child in path)
		{
			if(counter == countPassed)
			{
				relativePos = path.FindChild(counter.ToString()).position - transform.position;


				float Distance = Vector3.Distance(transform.position, path.FindChild(counter.ToString()).position);
				if(Distance < DistancePoint)
				{
					countPassed++;
					if(countPassed > path.childCount) 
					{
						countPassed =1;
					}
				}
			}
			counter++;
		}
	Quaternion rotation = Quaternion.LookRotation(relativePos);
	transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotatespeed);
	transform.Translate(0, 0, forwardspeed * Time.deltaTime);

}


}
