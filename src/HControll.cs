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
    public static HControll instanceHControll; // static for callback

	private Vector2 axis2;
	private float amount2;
	private bool brakeing2;



	public void JoystickControl(Vector2 axis){
        axis2 = axis;

	}

	public void Gas(float amount){
		amount2 = amount;
    }

	public void Brake(bool brakeing){
		brakeing2 = brakeing;
    }

    void Awake()
    {
        instanceHControll = this;
        if(PlayerPrefs.GetInt("steeringassist")==0)
        {
            analoge = true;
        }else if (PlayerPrefs.GetInt("steeringassist")==1)
        {
            analoge = false; 
        }
        
    }//Awake

    void Update () {
        instanceHControll.upDown = false;
        instanceHControll.downDown = false;
        instanceHControll.leftDown = false;
        instanceHControll.rightDown = false;

        instanceHControll.throttleDown = false;
        instanceHControll.brakeDown = false;


        instanceHControll.vertAmount = 0f;
        instanceHControll.horzAmount = 0f;
        instanceHControll.throttleAmount = 0f;

        if (!analoge) {//Digital
            //-Check for key inputs
            if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetAxisRaw ("Vertical") > 0f || axis2.y > 0.2f) {                
                instanceHControll.upDown = true;                
            }                

            if (Input.GetKeyDown (KeyCode.DownArrow) || Input.GetAxisRaw ("Vertical") < 0f || axis2.y < -0.2f) {
                instanceHControll.downDown = true;
            }
                
            if (Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetAxisRaw ("Horizontal") < 0f || axis2.x < -0.2f) {

                instanceHControll.leftDown = true;
            }
                
            if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetAxisRaw ("Horizontal") > 0f || axis2.x > 0.2f) {

                instanceHControll.rightDown = true;
            }
                
            if (Input.GetButton ("Jump") || amount2 > 0f) {
                instanceHControll.throttleDown = true;                
            }
                
            if (Input.GetButton ("Fire2")) {
                instanceHControll.brakeDown = true;
                
            }

            if (instanceHControll.upDown || instanceHControll.downDown) {
                instanceHControll.vertAmount = -axis2.y;
            }

            if (instanceHControll.leftDown || instanceHControll.rightDown) {
                instanceHControll.horzAmount = -axis2.x;
            }

            if (!brakeing2) {
                instanceHControll.throttleAmount = amount2;
            } else {
                instanceHControll.brakeDown = true;
                instanceHControll.throttleAmount = 1f;

            }

        } else {//Analog
                //-Check for key inputs
            if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetAxisRaw ("Vertical") > 0f || axis2.y > 0f) {
                instanceHControll.upDown = true;

            }
                
            if (Input.GetKeyDown (KeyCode.DownArrow) || Input.GetAxisRaw ("Vertical") < 0f || axis2.y < 0f) {
                instanceHControll.downDown = true;

            }
                
            if (Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetAxisRaw ("Horizontal") < 0f || axis2.x < 0f) {

                instanceHControll.leftDown = true;

            }
                
            if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetAxisRaw ("Horizontal") > 0f || axis2.x > 0f) {
                instanceHControll.rightDown = true;

            }
                
            if (Input.GetButton ("Jump") || amount2 > 0f) {
                
                instanceHControll.throttleDown = true;
                               
            }
                
            if (Input.GetButton ("Fire2")) {
                instanceHControll.brakeDown = true;

            }
            //-Set the vertical and horizontal amounts if necessary
            if (instanceHControll.upDown || instanceHControll.downDown) {
                instanceHControll.vertAmount = -axis2.y;
            }

            if (instanceHControll.leftDown || instanceHControll.rightDown) {
                instanceHControll.horzAmount = -axis2.x;
            }
                        

            if (!brakeing2) {
                instanceHControll.throttleAmount = amount2;
            } else {
                instanceHControll.brakeDown = true;
                instanceHControll.throttleAmount = 1f;
            }
		}
	}



}
