/*
 * Holds a level's starting countdown in seconds, read by GameUI.Awake.
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour {
	public float StartTime=10f;
}
