/*
 * Steers a wheeled enemy vehicle along its enemy component's path: each physics step it sets a
 * target steer angle from the avoidance sensors or the current node, eases the two front wheels
 * toward it, moves the wheel meshes onto their colliders and applies drive torque. Nothing runs
 * until the enemy has nodes.
 */
using UnityEngine;

public class aiController : MonoBehaviour {

	public float MaxSteerAngle = 60f;
	public float engineForce = 40f;
	public float steeringSpeed = 4f;
	public int currantNode;
	public Transform[] wheelMeshes;
	public WheelCollider[] wheelC;
    public Transform CenterOfMass4;
	public float breakTorque = 35f;
	public bool isBreaking;
    private Rigidbody carBody;
	private enemy Enemy;
	private float targetSteerAngle;
	[Header("is Wheeled")]
	public bool isWheeled;
	
	// Use this for initialization
	void Start () {
        
        carBody = GetComponent<Rigidbody>();
        
        carBody.centerOfMass = CenterOfMass4.transform.localPosition;

		Enemy = GetComponent<enemy>();

		
	}

	private void FixedUpdate()
	{

		if (Enemy.nodes.Count <= 0) return;
           applySteer();
		lerpToSteerAngle();
		updateWheels();
		drive();
	}

	void drive()
	{
	
			for (int x = 0; x < 2; x++)
			{
				// The front wheels are driven with engineForce, as the tank's wheels are.
				wheelC[x].motorTorque = engineForce;
			}
		
	
			

	}


	void applySteer()
	{
		if (Enemy.avoiding)
		{
			// While avoiding, the sensor sum sets the angle: multiplier -1.5 with MaxSteerAngle 60
			// gives -90, clamped to -60.
			targetSteerAngle = MaxSteerAngle * Enemy.multiplier;
			targetSteerAngle = Mathf.Clamp(targetSteerAngle, -MaxSteerAngle, MaxSteerAngle);


		}
		else
		{
			// The enemy advances its own currantNode along the path, so the car steers toward it.
			Vector3 rel = transform.InverseTransformPoint(Enemy.nodes[Enemy.currantNode].position);
			// A node level with the car and 45 degrees to the right gives about 0.71 × 60 ≈ 42
			// degrees.
			float newSteer = (rel.x / rel.magnitude) * MaxSteerAngle;
			targetSteerAngle = newSteer;

		}
		


	}

	void updateWheels()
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
	void lerpToSteerAngle()
	{
		
					// The easing rate grows with speed, so a car at rest keeps its current steer
					// angle.
					wheelC[0].steerAngle = Mathf.Lerp(wheelC[0].steerAngle, targetSteerAngle, carBody.velocity.magnitude * Time.deltaTime);
			
				wheelC[1].steerAngle = Mathf.Lerp(wheelC[1].steerAngle, targetSteerAngle, carBody.velocity.magnitude * Time.deltaTime);
	

    }

	private void breaking()
	{
		float currantForce = 0;
		if(isBreaking)
		{
			currantForce = breakTorque;
		}
		for(int x = 0;x< 4 ;x++)
		{
			wheelC[x].brakeTorque = currantForce;
		}
	}

}
