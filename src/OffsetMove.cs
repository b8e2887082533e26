/*
 * Scrolls the material's main texture offset along direction, in proportion to elapsed time times
 * speed.
 */
using UnityEngine;

public class OffsetMove : MonoBehaviour {

	public Vector2 direction;
	public float speed =1;

	void Update () {
	
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", direction * (Time.time * speed));
	}
}
