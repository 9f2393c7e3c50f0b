/*
 * Drives the player car each physics step: throttle from keyboard and on-screen input powers all
 * four wheels, the brake input cuts torque and brakes every wheel, left and right buttons turn the
 * front pair, and the wheel meshes follow their colliders. Speed goes to the breaker text and to
 * SpeedMeter on a 0 to 30 scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class carController : MonoBehaviour {

	public float steeringForce = 40f;
	public float torque = 50f;
	public float breakForce = 25f;
	public WheelCollider[] wheelC;
	public float acceleration;
	public float direction;
	public Text breaker ;
	public Text rpmsped;
	public Transform[] wheelMeshes;
    public Transform CenterOfMass4;
	
	private Rigidbody carBody;

	// Use this for initialization
	void Start () {
		carBody = GetComponent<Rigidbody>();
		carBody.centerOfMass = CenterOfMass4.transform.localPosition;
		
	}

	private void Update()
	{
		breaker.text = carBody.velocity.magnitude.ToString();
	}

	void FixedUpdate () {
		SpeedMeter.showSpeed(carBody.velocity.magnitude, 0, 30);


		// The two sources add, so keyboard and touch held together give up to 2, e.g. 2 × 50 = 100
		// torque.
		acceleration = Input.GetAxis ("Vertical") + UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");

		if(acceleration != 0)
		{

			for (int x = 0; x < 4; x++)
			{
				// Torque follows the input while accelerating and is set back to zero once
				// input stops.
				wheelC[x].motorTorque = acceleration * torque;
			}
		}
		else
		{
			setTorque(0);
		}

		if (Input.GetKey(KeyCode.Space) || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("break"))
		{
			setTorque(0);
			// Braking overrides the torque set above, with breakForce scaled by 40: 25 × 40 = 1000
			// per wheel.
			for (int x = 0; x < 4; x++)
				wheelC[x].brakeTorque = breakForce * 40;

		}
		else
		{
			for (int x = 0; x < 4; x++)
				wheelC[x].brakeTorque = 0;
		}

		if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("left"))
		{
			direction = (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("left")) ? -1 : 0;
		}
		if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("right"))
		{
			direction = (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("right")) ? 1 : 0;
		}

		wheelC[0].steerAngle = direction * steeringForce;
		wheelC[1].steerAngle = direction * steeringForce;



		updateWheels();
		// Clearing direction keeps steering only while a button is held; with both held, right is
		// read last and wins.
		direction = 0;

	}

	void  updateWheels()
	{

			for (int x = 0; x < 4; x++)
			{
				Quaternion quat;
				Vector3 pos;
				wheelC[x].GetWorldPose(out pos, out quat);
				wheelMeshes[x].position = pos;
				wheelMeshes[x].rotation = quat;
			}
		

	}

	void setTorque(float motorTorque = 0 )
	{
		
			for (int x = 0; x < 4; x++)
			{
				wheelC[x].motorTorque = motorTorque;
			}
			
		
	}


}
