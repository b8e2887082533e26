using UnityEngine;


public class rotatePropeller : MonoBehaviour {

	public int speed = 100;

	Vector3 rot = new Vector3(0,0,-1);


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (rot * Time.deltaTime * speed);
	}
}
