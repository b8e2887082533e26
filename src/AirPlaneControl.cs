/*
 * Flies a player plane as a rigidbody. Update passes stick amounts from HControll to the pivot's
 * Animator and runs a countdown after the finish, while FixedUpdate handles the physics. Start
 * freezes the body, and FixedUpdate unlocks it once more than 40 Update frames have passed. After
 * that, each physics step raycasts under both front wheels to set onGround. doRotations then eases
 * the engine level toward a throttle target, pushes the body forward, adds roll, pitch and yaw to
 * its angular velocity, and writes forwardSpeed back. Shared state goes through the static
 * instanceAirPlaneControl, which points to whichever instance ran Awake last.
 */
using UnityEngine;

public class AirPlaneControl : MonoBehaviour
{
	public Rigidbody body;


	public Rigidbody wheel_front_left;
	public Rigidbody wheel_front_right;

	public Transform pivotBody;

	public Transform Wheels;

	/// <summary>
	/// Local positions that Wheels moves between in FixedUpdate, at 0.02 units per physics step.
	/// </summary>
	public Vector3 InWheelPos, OutWheelPos;

	float maxSpeed = 6f;

	[HideInInspector]
	public float forwardSpeed;

	/// <summary>
	/// Thrust is forward * fixedDeltaTime * 600 * enginePercent, so with a 0.02 step and
	/// enginePercent 0.5 the push is 6 per step.
	/// </summary>
	float forwardForce = 600f;

	RaycastHit hit;

    public GameObject trail1;
    public GameObject trail2;
    /// <summary>
    /// Counts Update calls, not physics steps; FixedUpdate waits for more than 40 before unlocking.
    /// </summary>
    int frameCount = 0;
    /// <summary>
    /// Throttle state from the previous physics step, so the trails change only when the button is
    /// pressed or released.
    /// </summary>
    bool lastThrottleDown = false;
	bool paused = false;
    bool lastOnGround = false;
	public bool onGround = false;
	int timeOffGround = 0;
    /// <summary>
    /// timeLeft counts down seconds after the finish; timeAllowed only decides whether the
    /// countdown runs.
    /// </summary>
    float timeAllowed = 5f, timeLeft = 5f;
    protected Animator animator;
	/// <summary>
	/// Current engine level, eased toward engineTarg each step; negative values push backwards.
	/// </summary>
	float enginePercent = 0f;
	float engineTarg = 0f;

	public bool isControllable = true;
    /// <summary>
    /// Forward speed the plane must exceed before the brake gives reverse thrust in the air and
    /// nose-down works on the ground.
    /// </summary>
    float takeOffSpeedAllow = 30;
    public Transform finishPoint;
    public static AirPlaneControl instanceAirPlaneControl;
    [HideInInspector]
    public bool locked = true;
    [HideInInspector]
    public bool gameFinish = false;
   
    /// <summary>
    /// Reads the static instance rather than this object.
    /// </summary>
    public bool isFine()
    {
        return instanceAirPlaneControl.isControllable;
    }
    void Awake()
    {
        // Awake runs before any Start, so Start and other scripts can already use the static
        // reference.
        instanceAirPlaneControl = this;
    }
    // Use this for initialization
    void Start()
	{
        animator = pivotBody.GetComponent<Animator>();
        trail1.SetActive(false);
        trail2.SetActive(false);
        // Holds the plane still until the unlock; meanwhile isControllable is false, so
        // FixedUpdate only damps motion.
        body.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        instanceAirPlaneControl.isControllable = false;
        locked = true;
    }

	// Update is called once per frame
	void Update ()
	{
        animator.SetFloat("Vertical", HControll.instanceHControll.vertAmount);
        animator.SetFloat("horizontal", HControll.instanceHControll.horzAmount);

        // The countdown runs only while controllable, after the finish trigger, and below a
        // forward speed of 15.
        if (instanceAirPlaneControl.isControllable && BodyTrigger.instanceBodyTrigger.GetFinishBool() == true && instanceAirPlaneControl.forwardSpeed < 15f )
        {
            afterFinishTimer();
            // afterFinishTimer clamps timeLeft to exactly 0, so this equality test can succeed.
            if (instanceAirPlaneControl.timeLeft == 0)
            {
                instanceAirPlaneControl.isControllable = false;
                gameFinish = true;
            }
        }
       
        frameCount++;
	}
   

	public void pause()
	{
		// A time scale of 0 also stops FixedUpdate from being called; the paused flag additionally
		// skips the control block.
		Time.timeScale = 0f;
		if(instanceAirPlaneControl != null)
		{
		    instanceAirPlaneControl.paused = true;
		}
	}

	public void unpause()
	{
		Time.timeScale = 1f;
		if(instanceAirPlaneControl != null)
		{
		    instanceAirPlaneControl.paused = false;
		}
	}

     void afterFinishTimer()
     {
        // Starting at 5 with a 0.02 frame time, timeLeft needs 250 frames to pass zero. It is then
        // clamped to 0 and forwardSpeed is zeroed.
        if (instanceAirPlaneControl.timeAllowed > 0)
        {
           instanceAirPlaneControl.timeLeft = instanceAirPlaneControl.timeLeft - Time.deltaTime;
           if (instanceAirPlaneControl.timeLeft < 0)
            {
               instanceAirPlaneControl.timeLeft = 0;
               instanceAirPlaneControl.forwardSpeed = 0;
            }
        }
     }
     
	void FixedUpdate()
	{
       if(Wheels){
         // The gear retracts only when airborne and at least 350 units from finishPoint, so it
         // comes down on the approach.
         if (!onGround && Vector3.Distance(transform.position, finishPoint.position) >= 350f)
                Wheels.localPosition = Vector3.MoveTowards(Wheels.localPosition, InWheelPos, 0.02f);
            else
                Wheels.localPosition = Vector3.MoveTowards(Wheels.localPosition, OutWheelPos, 0.02f);
        }
        
        // Example: at forwardSpeed 50, pitch is 0.6 and volume is about 0.67.
        GetComponent<AudioSource>().pitch = forwardSpeed / 500f + .5f;
        GetComponent<AudioSource>().volume = forwardSpeed / 300f + .5f;
        if (onGround)
        {
            // The camera is looked up by name on every step; the near plane is 0.3 on the ground
            // and 8 in the air.
            GameObject.Find("MainCamera").GetComponent<Camera>().nearClipPlane = 0.3f;
        }
        else
        {
            GameObject.Find("MainCamera").GetComponent<Camera>().nearClipPlane = 8f;
        }
      
        if(!paused)
        {
            // Removing the constraints hands the plane over to physics.
            if (locked && !instanceAirPlaneControl.isControllable && frameCount > 40)
            {
                locked = false;
                instanceAirPlaneControl.isControllable = true;
                body.constraints = RigidbodyConstraints.None;
                
            }
            
            bool goodToGo = isFine();

            if (goodToGo)
            {
                onGround = false;
                // Each ray runs along the body's down direction for the wheel collider's half
                // height plus 0.2. A hit from either wheel counts as on the ground.
                if (Physics.Raycast(wheel_front_left.position, -body.transform.up, out hit, wheel_front_left.GetComponent<Collider>().bounds.extents.y + 0.2f))
                    onGround = true;

                if (Physics.Raycast(wheel_front_right.position, -body.transform.up, out hit, wheel_front_right.GetComponent<Collider>().bounds.extents.y + 0.2f))
                    onGround = true;

                // Runs before lastOnGround is updated, so adaptPlane inside it compares this step
                // with the previous one.
                doRotations(goodToGo);

                if (!onGround)
                    timeOffGround++;
                else
                    timeOffGround = 0;

                lastOnGround = onGround;

                // Hides the trails when the throttle is released and shows them when it is
                // pressed.
                if (lastThrottleDown && !HControll.instanceHControll.throttleDown)
                {
                    trail1.SetActive(false);
                    trail2.SetActive(false);
                }
                if (HControll.instanceHControll.throttleDown && !lastThrottleDown)
                {
                    trail1.SetActive(true);
                    trail2.SetActive(true);
                }
            }
            else
            {
                // Until the plane is controllable, it is only damped.
                adaptPlane();
            }
            // Recorded on every unpaused step, so throttle edges after the unlock are measured
            // against real input.
            lastThrottleDown = HControll.instanceHControll.throttleDown;
		}
	}
     /// <summary>
     /// Angular velocity is multiplied by 0.8 each step. Velocity is multiplied by 0.94 after two
     /// grounded steps, otherwise by 0.95. For example, 10 m/s on the ground becomes 9.4.
     /// </summary>
     void adaptPlane()
    {
        if (onGround == true && lastOnGround == true)
        {
            body.angularVelocity = body.angularVelocity * 0.8f;
            body.velocity = body.velocity * 0.94f;
        }
        else
        {
            body.angularVelocity = body.angularVelocity * 0.8f;
            body.velocity = body.velocity * 0.95f;
        }
    }

    void doRotations(bool goodToGo = true)
    {
        adaptPlane();
        
        // The fourth power, capped at 0.45, keeps control forces tiny at low engine levels. At 0.5
        // it gives 0.0625, so yawForce is about 0.022; the cap is reached near 0.82.
        float enginePerc = Mathf.Clamp(enginePercent*enginePercent*enginePercent*enginePercent,0f,0.45f);

        float yawForce = 0.35f*enginePerc;
        float rollForce = 0.25f*enginePerc;	
        float pitchForce = 0.15f*enginePerc;
			
		// Uses the previous step's target, because the target is set further down. A nonzero
		// target closes 1/300 of the gap per step; from 0 toward 1.1 that is about 0.0037 at
		// first. With a zero target the level decays by 1/100 of the gap above 0.55 and by 1/50
		// above 0.1, and otherwise drops straight to 0.
		if (engineTarg != 0f){
			enginePercent += (engineTarg-enginePercent)/300f;
		}
		else if (enginePercent > 0.55f){
            if (engineTarg < enginePercent)
            {
                enginePercent += (engineTarg - enginePercent) / 100f;
            }
            else
            {
                enginePercent += (engineTarg - enginePercent) / 400f;
            }
		}
		else if (enginePercent > 0.1f){
			enginePercent += (engineTarg-enginePercent)/50f;
			
		}
		else
		{
			enginePercent = 0f;
		}
        if(!onGround || instanceAirPlaneControl.isControllable)
        {
		    if (onGround)
		    {
			    // On the ground, throttle gives 1.1 and brake gives -1.1, with brake winning; the
			    // result is scaled by throttleAmount.
			    engineTarg = 0f;
			    if (HControll.instanceHControll.throttleDown){
				    engineTarg = 1.1f;
			    }
			    if (HControll.instanceHControll.brakeDown){
				    engineTarg = -1.1f;
			    }
			    engineTarg *= HControll.instanceHControll.throttleAmount;

		    }
		    else
		    {
			    // In the air the target is 0.65 + 3.5 * throttleAmount, so throttleAmount 0.1
			    // gives 1.0.
			    float eTargMult = 3.5f*HControll.instanceHControll.throttleAmount;
			    engineTarg = 0.65f + eTargMult;
                if (HControll.instanceHControll.brakeDown && instanceAirPlaneControl.forwardSpeed > instanceAirPlaneControl.takeOffSpeedAllow)
                {
				    engineTarg = -1.1f;
			    }			
		    }
        
        
            Vector3 forceVector = body.transform.forward*Time.fixedDeltaTime*forwardForce*enginePercent;
        
   

            body.AddForce(forceVector);
        }

		//TORQUE FIXES
		float curRoll = fixDegrees(body.transform.localEulerAngles.z);
	    
        
       
     
        // In the air, roll is added only while it is under 15 degrees, along with slight pitch and
        // yaw about world up. On the ground, the yaw is scaled by the engine level capped at 0.2,
        // and its sign flips in reverse.
        if (HControll.instanceHControll.leftDown)
        {
            if (!onGround)
            {
                if (curRoll < 15f)
                {
                    body.angularVelocity += (Quaternion.identity * (body.transform.forward * rollForce * Mathf.Abs(HControll.instanceHControll.horzAmount)));
                }

                body.angularVelocity += (Quaternion.identity * (body.transform.right * -pitchForce * 0.1f * Mathf.Abs(HControll.instanceHControll.horzAmount)));

                if (validYaw())
                {
                    body.angularVelocity += (Quaternion.identity * (Vector3.up * -yawForce * 0.5f * Mathf.Abs(HControll.instanceHControll.horzAmount)));
                }
            }
            else
            {
                float isPositive = 1f;
                if (enginePercent < 0f)
                {
                    isPositive = -1f;
                }
                body.angularVelocity += (Quaternion.identity * (isPositive * Vector3.up * -0.3f * Mathf.Clamp(Mathf.Abs(enginePercent), 0f, 0.2f)));
            }
        
        }
 
        // Mirrors the left branch, with the roll limit at -15 degrees.
        if (HControll.instanceHControll.rightDown)
        {
            if (!onGround)
            {
                if (curRoll > -15f)
                {
                    body.angularVelocity += (Quaternion.identity * (body.transform.forward * -rollForce * Mathf.Abs(HControll.instanceHControll.horzAmount)));
                }

                body.angularVelocity += (Quaternion.identity * (body.transform.right * -pitchForce * 0.1f * Mathf.Abs(HControll.instanceHControll.horzAmount)));

                if (validYaw())
                {
                    body.angularVelocity += (Quaternion.identity * (Vector3.up * -yawForce * -0.5f * Mathf.Abs(HControll.instanceHControll.horzAmount)));
                }
            }
            else
            {
                float isPositive = 1f;
                if (enginePercent < 0)
                {
                    isPositive = -1f;
                }
                body.angularVelocity += (Quaternion.identity * (isPositive * Vector3.up * 0.3f * Mathf.Clamp(Mathf.Abs(enginePercent), 0f, 0.2f)));
            }
        }
        
        // Pitch-up works only in the air and below 25 degrees.
        if (!onGround || BodyTrigger.instanceBodyTrigger.GetFinishBool() == false)
        {
            if (!onGround && HControll.instanceHControll.upDown && getPitchDegrees() < 25f)
            {
                body.angularVelocity += (Quaternion.identity * (body.transform.right * pitchForce * Mathf.Abs(HControll.instanceHControll.vertAmount)));
            }
        }

        // Once the finish has been reached on the ground, nose-down input is ignored.
        if (!onGround || BodyTrigger.instanceBodyTrigger.GetFinishBool() == false)
        {
            if (onGround)
            {
                if (HControll.instanceHControll.downDown && getPitchDegrees() > -25f && instanceAirPlaneControl.forwardSpeed > instanceAirPlaneControl.takeOffSpeedAllow)
                {
                    body.angularVelocity += (Quaternion.identity * (body.transform.right * -pitchForce * Mathf.Abs(HControll.instanceHControll.vertAmount)));
                }
            }
            else
            {
                if (HControll.instanceHControll.downDown && getPitchDegrees() > -25f)
                {
                    body.angularVelocity += (Quaternion.identity * (body.transform.right * -pitchForce * Mathf.Abs(HControll.instanceHControll.vertAmount)));
                }
            }
        }
		
		//TORQUE RETURN TO 0 DEGREES
        float curRoll_ = getRollDegrees();
        float curPitch_ = getPitchDegrees();
        
		
        // With no direction held, roll and pitch outside ±2 degrees are pulled back. A roll of 30
        // gives 30/180 ≈ 0.17, which is raised to 0.1, so anything under 36 degrees returns at a
        // fixed rate. Pitch works the same way but at a tenth of the strength.
        if (!HControll.instanceHControll.leftDown && !HControll.instanceHControll.rightDown && !HControll.instanceHControll.upDown && !HControll.instanceHControll.downDown) 
        {
            if (curRoll_ < -2f || curRoll_ > 2f)
            {
                float rdivide = curRoll_ / 180f;
                if (rdivide < 0f && rdivide > -0.2f)
                {
                    rdivide = -0.1f;
                }
                if (rdivide > 0f && rdivide < 0.2f)
                {
                    rdivide = 0.1f;
                }

                body.angularVelocity += (Quaternion.identity * (body.transform.forward * 1f * -rdivide));
            }
            if (curPitch_ < -2f || curPitch_ > 2f)
            {
                float pdivide = curPitch_ / 180f;
                if (pdivide < 0f && pdivide > -0.2f)
                {
                    pdivide = -0.1f;
                }

                if (pdivide > 0f && pdivide < 0.2f)
                {
                    pdivide = 0.1f;
                }
                body.angularVelocity += (Quaternion.identity * (body.transform.right * 0.1f * -pdivide));
            }
        }
				
		Vector3 newVelocity = body.transform.InverseTransformDirection(body.velocity);
	    
        
        // Negative when the plane moves backwards along its own axis.
        instanceAirPlaneControl.forwardSpeed = newVelocity.z;

		float forSpeedClamped = instanceAirPlaneControl.forwardSpeed;

        if (forSpeedClamped > maxSpeed)
        {
            forSpeedClamped = maxSpeed;
        }
		
		float speedPercent = forSpeedClamped / maxSpeed;
		// Equals speedPercent * 98 * enginePercent, capped at 9.8; a speed of 3 with engine 0.5
		// gives 24.5, which is capped to 9.8.
		float downAmount = speedPercent*9.8f*enginePercent*10;
		
		if (downAmount > 9.8f){
			downAmount = 9.8f;
		}
	}

	/// <summary>
	/// Maps any angle into the range -180 to 180; for example, 270 becomes -90 and -30 stays -30.
	/// </summary>
	float fixDegrees(float iVal)
	{
		float f = iVal;
		while (f < 0f){
			f += 360f;
		}
		while (f > 360f){
			f -= 360f;
		}
		if (f > 180f){
			f -= 360f;
		}
		return f;
	}

	public bool validPitch()
	{
		return true;
	}

	public bool validYaw()
	{
		// After fixDegrees, this test fails only at exactly 180.
		float curYaw = fixDegrees(body.transform.localEulerAngles.y);


		return Mathf.Abs(curYaw) < 180f;
	}

    public float getRollDegrees()
    {
        return fixDegrees(body.transform.localEulerAngles.z);
    }

	public float getPitchDegrees()
	{
		return fixDegrees(body.transform.localEulerAngles.x);
	}
}
