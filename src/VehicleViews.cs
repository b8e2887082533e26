/*
 * Only holds a public array of view transforms; no behaviour.
 */
using UnityEngine;

public class VehicleViews : MonoBehaviour {

	public Transform[] views;
}
