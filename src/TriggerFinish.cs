/*
 * Acts as a finish trigger that counts only once GameUI reports the current target equal to the
 * max target. Until the player enters it, the trigger pulses; on entry it sets passed, plays its
 * audio and turns its second material and its optional sprite green.
 */
using UnityEngine;

public class TriggerFinish : MonoBehaviour {

	private GameUI gameManager;
	public SpriteRenderer sprite;
	private bool passed;

	public bool GetPassed(){return passed;}

	void Awake()
	{
		// Expects GameUI on the object tagged MainCamera.
		gameManager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameUI>();
	}
	
	void Update()
	{
		if (gameManager.GetMaxTarget() == gameManager.GetCurrentTarget() && !passed){
			// PingPong over 0.2 minus 0.1 swings the scale between 0.9 and 1.1.
			transform.localScale = Vector3.one * (1+(Mathf.PingPong(Time.time,0.2f)-0.1f));
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Entries before all targets are reached, and entries of anything but the player, are ignored.
		if (gameManager.GetMaxTarget() == gameManager.GetCurrentTarget() && other.gameObject.tag == "Player"){
			passed = true;
			transform.localScale = Vector3.one;
			GetComponent<AudioSource>().Play();
			transform.GetComponent<Renderer>().materials[1].SetColor("_Color", Color.green);
			transform.GetComponent<Renderer>().materials[1].SetColor("_SpecColor", Color.green);
			if (sprite){
				sprite.color = new Color(0, 1, 0, 0.5f);
			}
		}
	}
}
