/*
 * Passes on-screen control input to VehicleControl on the vehicle that GameUI returns from the
 * MainCamera-tagged object, and toggles three HUD meters. The vehicle is fetched once in Start, so
 * the BASE methods depend on Start having run.
 */
using UnityEngine;

public class ControllerManager : MonoBehaviour {
	private GameObject manager;
	
	public GameObject speedmeter;
	public GameObject nitrometer;

    public GameObject levelmeter;

	bool hideActive = true;
	void Start () {
         
		manager = GameObject.FindWithTag("MainCamera").GetComponent<GameUI>().GetCurrentVehicle();

        speedmeter.SetActive(false);
		nitrometer.SetActive(false);
		levelmeter.SetActive(false);
	}
	
    public void CarAccelForwardBASE(float amount) {
		manager.GetComponent<VehicleControl>().CarAccelForward(amount);
    }
    public void CarAccelBackBASE(float amount) {
		manager.GetComponent<VehicleControl>().CarAccelBack(amount);
    }
    public void CarSteerBASE(float amount) {
		manager.GetComponent<VehicleControl>().CarSteer(amount);
    }
    public void CarHandBrakeBASE(bool HBrakeing) {
		manager.GetComponent<VehicleControl>().CarHandBrake(HBrakeing);
	}
    public void CarShiftBASE(bool Shifting) {
		manager.GetComponent<VehicleControl>().CarShift(Shifting);
	}
	/// <summary>
	/// The meters start hidden, so the first call shows them and the next one hides them again.
	/// </summary>
	public void Hide (){
		hideActive = !hideActive;
		
		if(hideActive){
			speedmeter.SetActive(false);
			nitrometer.SetActive(false);
			levelmeter.SetActive(false);
		}
		else{
			speedmeter.SetActive(true);
			nitrometer.SetActive(true);
			levelmeter.SetActive(true);
		}
	}
}
