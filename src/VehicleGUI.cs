/*
 * Each physics step, copies the VehicleControl on this object to the HUD: truncated speed, gear
 * label, tachometer needle from motorRPM, and a shift bar scaled by powerShift/100.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleGUI : MonoBehaviour {

	public Image tachometerArrow;
	public Image barShiftGUI;

	public Text speedText;
	public Text GearText;

	int gear;
	float thisAngle = -150;

	void FixedUpdate () 
	{
		VehicleControl control = transform.GetComponent<VehicleControl>();

		gear = control.currentGear;
		
		speedText.text=((int)control.speed).ToString();

		if (gear > 0 && control.speed > 1) {
			GearText.color = Color.green;
			GearText.text = gear.ToString ();
		} else if (control.speed > 1) {
			GearText.color = Color.red;
			GearText.text = "R";
		} else {
			GearText.color = Color.white;
			GearText.text = "N";
		}

		// E.g. 3000 RPM gives 150-175 = -25, which stays within the -180..90 clamp, so the needle
		// rotates to z = 25.
		thisAngle = control.motorRPM / 20 - 175;
		thisAngle = Mathf.Clamp(thisAngle,-180,90);
		tachometerArrow.rectTransform.rotation = Quaternion.Euler(0,0,-thisAngle);

		barShiftGUI.rectTransform.localScale = new Vector3(control.powerShift/100,1,1);
	}
}
