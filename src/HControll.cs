/*
 * Turns keyboard, gamepad axes and on-screen joystick, gas and brake input into per-frame flags
 * and amounts on the static instanceHControll. The UI callbacks JoystickControl, Gas and Brake
 * store raw values. Each Update clears every output, then rebuilds it from those values and the
 * Input axes. Awake chooses digital or analog mode from the "steeringassist" preference.
 */
using UnityEngine;

public class HControll : MonoBehaviour {

	[HideInInspector] public bool upDown;
	[HideInInspector] public bool downDown;
	[HideInInspector] public bool leftDown;
	[HideInInspector] public bool rightDown;
	[HideInInspector] public bool throttleDown;
	[HideInInspector] public bool brakeDown;

	[HideInInspector] public float vertAmount;
	[HideInInspector] public float horzAmount;
	[HideInInspector] public float throttleAmount;
    [HideInInspector]
    public bool analoge = true;
    /// <summary>
    /// Set in Awake. Update writes all its outputs through it.
    /// </summary>
    public static HControll instanceHControll; // static for callback

	private Vector2 joystickAxis;
	private float gasAmount;
	private bool braking;



	/// <summary>
	/// These callbacks keep their value until called again, and every Update reads the latest one.
	/// </summary>
	public void JoystickControl(Vector2 axis){
        joystickAxis = axis;

	}

	public void Gas(float amount){
		gasAmount = amount;
    }

	public void Brake(bool brakeing){
		braking = brakeing;
    }

    void Awake()
    {
        instanceHControll = this;
        // A value of 0, or a missing key, selects analog and 1 selects digital. Any other value
        // keeps the default true.
        if(PlayerPrefs.GetInt("steeringassist")==0)
        {
            analoge = true;
        }else if (PlayerPrefs.GetInt("steeringassist")==1)
        {
            analoge = false; 
        }
        
    }//Awake

    void Update () {
        // Outputs are reset every frame, so a released input never stays set.
        instanceHControll.upDown = false;
        instanceHControll.downDown = false;
        instanceHControll.leftDown = false;
        instanceHControll.rightDown = false;

        instanceHControll.throttleDown = false;
        instanceHControll.brakeDown = false;


        instanceHControll.vertAmount = 0f;
        instanceHControll.horzAmount = 0f;
        instanceHControll.throttleAmount = 0f;

        // Digital mode sets a direction flag only when the joystick passes 0.2 on that axis, while
        // analog mode reacts to any non-zero value. Otherwise the two branches are identical.
        if (!analoge) {//Digital
            //-Check for key inputs
            if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetAxisRaw ("Vertical") > 0f || joystickAxis.y > 0.2f) {                
                instanceHControll.upDown = true;                
            }                

            if (Input.GetKeyDown (KeyCode.DownArrow) || Input.GetAxisRaw ("Vertical") < 0f || joystickAxis.y < -0.2f) {
                instanceHControll.downDown = true;
            }
                
            if (Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetAxisRaw ("Horizontal") < 0f || joystickAxis.x < -0.2f) {

                instanceHControll.leftDown = true;
            }
                
            if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetAxisRaw ("Horizontal") > 0f || joystickAxis.x > 0.2f) {

                instanceHControll.rightDown = true;
            }
                
            if (Input.GetButton ("Jump") || gasAmount > 0f) {
                instanceHControll.throttleDown = true;                
            }
                
            if (Input.GetButton ("Fire2")) {
                instanceHControll.brakeDown = true;
                
            }

            if (instanceHControll.upDown || instanceHControll.downDown) {
                // The amount is the negated joystick axis, so joystick y 0.5 gives vertAmount
                // −0.5. A keyboard or axis-only direction still leaves the amount 0, because
                // joystickAxis stays 0.
                instanceHControll.vertAmount = -joystickAxis.y;
            }

            if (instanceHControll.leftDown || instanceHControll.rightDown) {
                instanceHControll.horzAmount = -joystickAxis.x;
            }

            // An active brake overrides gas: brakeDown is set and throttleAmount is forced to 1.
            if (!braking) {
                instanceHControll.throttleAmount = gasAmount;
            } else {
                instanceHControll.brakeDown = true;
                instanceHControll.throttleAmount = 1f;

            }

        } else {//Analog
                //-Check for key inputs
            if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetAxisRaw ("Vertical") > 0f || joystickAxis.y > 0f) {
                instanceHControll.upDown = true;

            }
                
            if (Input.GetKeyDown (KeyCode.DownArrow) || Input.GetAxisRaw ("Vertical") < 0f || joystickAxis.y < 0f) {
                instanceHControll.downDown = true;

            }
                
            if (Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetAxisRaw ("Horizontal") < 0f || joystickAxis.x < 0f) {

                instanceHControll.leftDown = true;

            }
                
            if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetAxisRaw ("Horizontal") > 0f || joystickAxis.x > 0f) {
                instanceHControll.rightDown = true;

            }
                
            if (Input.GetButton ("Jump") || gasAmount > 0f) {
                
                instanceHControll.throttleDown = true;
                               
            }
                
            if (Input.GetButton ("Fire2")) {
                instanceHControll.brakeDown = true;

            }
            //-Set the vertical and horizontal amounts if necessary
            if (instanceHControll.upDown || instanceHControll.downDown) {
                instanceHControll.vertAmount = -joystickAxis.y;
            }

            if (instanceHControll.leftDown || instanceHControll.rightDown) {
                instanceHControll.horzAmount = -joystickAxis.x;
            }
                        

            if (!braking) {
                instanceHControll.throttleAmount = gasAmount;
            } else {
                instanceHControll.brakeDown = true;
                instanceHControll.throttleAmount = 1f;
            }
		}
	}



}
