/*
 * Handles checkpoint targets in two GameUI modes. In TimeMode each target's numeric name is its
 * order id, and an entry counts only when the parent WayTarget's lastIdStored is one less, so
 * targets must be taken in sequence. A counted entry adds the target to targetList, adds 10 to
 * gameTime and turns it green. In CollectMode any player entry plays audio, hides the target and
 * destroys it. Update pulses whichever target is next in TimeMode, and every target in
 * CollectMode.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerTarget : MonoBehaviour {

	public SpriteRenderer sprite;
	private WayTarget wayTarget;
	private int wayId;
	private GameObject playerObj;
	private bool InDis;
	[HideInInspector]
	public bool passed;

	void Awake()
	{
		playerObj = GameObject.FindWithTag("Player");
		// WayTarget must sit on the parent; its targetList and lastIdStored are shared by all
		// sibling targets.
		wayTarget = transform.parent.GetComponent<WayTarget>();
	}

	void Start()
	{
		if (GameUI.instanceGameUI.gameMode == GameMode.TimeMode){
			int val;
			// The name must parse as an integer, such as "3"; otherwise an error is logged and
			// wayId keeps its default of 0.
			bool success = System.Int32.TryParse(gameObject.name, out val);
			if (success){
				wayId = int.Parse(gameObject.name);
			}else{
				Debug.LogError("Name of : " + gameObject.name + " Is Not Numerical Please reName GameObject");
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player"){
			if (GameUI.instanceGameUI.gameMode == GameMode.TimeMode){
				// For example, with lastIdStored at 2, target "3" is accepted and target "4" is
				// ignored until 3 has been passed.
				if (!wayTarget.targetList.Contains(gameObject) && wayTarget.lastIdStored == wayId -1){
					wayTarget.targetList.Add(gameObject);
					wayTarget.lastIdStored ++;
					GetComponent<AudioSource>().Play();
					transform.GetComponent<Renderer>().materials[1].SetColor("_Color", Color.green);
					transform.GetComponent<Renderer>().materials[1].SetColor("_SpecColor", Color.green);
					
					passed = true;
					GameUI.instanceGameUI.gameTime +=10;
					
					if(sprite){
						sprite.color = new Color(0, 1, 0, 0.5f);
					}
				}
			}else if (GameUI.instanceGameUI.gameMode == GameMode.CollectMode){
				GetComponent<AudioSource>().Play();
				passed = true;
				gameObject.GetComponent<Renderer>().enabled = false;
				// The renderer is hidden at once, while the object and its AudioSource last
				// another 0.5 seconds.
				Destroy(gameObject, 0.5f);
			}
		}
	}


	void Update () {

		if (GameUI.instanceGameUI.gameMode == GameMode.TimeMode){
			// Marks the next-in-line target once the player is within 100 units.
			if (!wayTarget.targetList.Contains(gameObject) && wayTarget.lastIdStored == wayId -1){
				if (Vector3.Distance(transform.position, playerObj.transform.position) < 100){
					InDis = true;
				}
			}
			
			if (!wayTarget.targetList.Contains(gameObject) && wayTarget.lastIdStored == wayId -1){
				if (sprite){
					sprite.gameObject.SetActive(true);
				}
				transform.localScale = Vector3.one * (1+(Mathf.PingPong(Time.time,0.2f)-0.1f));
			}else{
				transform.localScale = Vector3.one;
				// Targets that are neither next nor passed hide their sprite, and passed targets
				// keep theirs visible.
				if (!passed && sprite){
					sprite.gameObject.SetActive(false);
				}
			}
		}else if (GameUI.instanceGameUI.gameMode == GameMode.CollectMode){
			if (sprite){
				sprite.gameObject.SetActive(true);
			}
			transform.localScale = Vector3.one * (1+(Mathf.PingPong(Time.time,0.2f)-0.1f));
		}
	}

}
