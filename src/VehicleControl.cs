using UnityEngine;

/// <summary>
/// Moves a vehicle from the touch buttons that ControllerManager passes on, and reports its speed,
/// gear, engine RPM and shift power to VehicleGUI and GameUI.
/// </summary>
public class VehicleControl : MonoBehaviour {

	[System.Serializable]
	public class CarSetting
	{
		// Stars needed before MainMenu lets this vehicle be driven.
		public int unlockNumber;
		public float accelForce = 20f;
		public float steerSpeed = 60f;
		public float handBrakeDamp = 0.9f;
		// Top speed of each forward gear, in km/h.
		public float[] gearSpeeds = {20f, 40f, 70f, 100f, 140f};
	}

	public CarSetting carSetting;
	public static VehicleControl instanceControl;

	// In km/h.
	[HideInInspector] public float speed;
	// Below 1 when going backward.
	[HideInInspector] public int currentGear;
	[HideInInspector] public float motorRPM;
	// 0 to 100: drains while shifting, refills otherwise.
	[HideInInspector] public float powerShift = 100f;

	Rigidbody body;
	float accel, steer;
	bool handBrake, shifting;

	void Awake()
	{
		instanceControl = this;
		body = GetComponent<Rigidbody>();
	}

	public void CarAccelForward(float amount){ accel = amount; }
	public void CarAccelBack(float amount){ accel = -amount; }
	public void CarSteer(float amount){ steer = amount; }
	public void CarHandBrake(bool HBrakeing){ handBrake = HBrakeing; }
	public void CarShift(bool Shifting){ shifting = Shifting; }

	void FixedUpdate()
	{
		float push = accel * carSetting.accelForce;
		if (shifting && powerShift > 0){
			// The shift gives extra push while its power lasts.
			push *= 2f;
			powerShift = Mathf.MoveTowards(powerShift, 0, 1f);
		}else{
			powerShift = Mathf.MoveTowards(powerShift, 100, 0.5f);
		}
		body.AddForce(transform.forward * push);
		if (handBrake){
			body.velocity = body.velocity * carSetting.handBrakeDamp;
		}
		if (steer != 0){
			transform.Rotate(new Vector3(0, steer * carSetting.steerSpeed * Time.fixedDeltaTime, 0));
		}

		speed = body.velocity.magnitude * 3.6f;
		if (transform.InverseTransformDirection(body.velocity).z < 0){
			currentGear = 0;
			motorRPM = 1000f + speed * 40f;
			return;
		}
		// The gear follows the speed; the RPM rises from 1000 to 5300 within each gear.
		float low = 0;
		currentGear = 1;
		while (currentGear < carSetting.gearSpeeds.Length && speed > carSetting.gearSpeeds[currentGear - 1]){
			low = carSetting.gearSpeeds[currentGear - 1];
			currentGear ++;
		}
		motorRPM = 1000f + 4300f * Mathf.Clamp((speed - low) / (carSetting.gearSpeeds[currentGear - 1] - low), 0, 1);
	}
}
