/*
 * Drives a tracked enemy along its enemy component's path each frame: it brakes while its turret
 * has an enemy in range, takes a steer angle from the avoidance sensors or the current node, eases
 * every wheel toward it, then drives.
 */
using UnityEngine;

public class tankControl : MonoBehaviour {

	public float Speed;
	public float engineForce = 150f;
	public float brakeTorque = 40f;
	public float turnSpeed = 4f;
	public WheelCollider[] leftWheelColliders;
	public WheelCollider[] rightWheelColliders;
	public float MaxSteerAngle = 80f;

	public bool isbreakin;

	private Rigidbody RBody;
	private enemy Enemy;
	private float targetSteerAngle;

	public Vector3 obstaclPos;
	public bool isBlocked;

	// Use this for initialization
	void Start () {
		RBody = GetComponent<Rigidbody>();
		Enemy = GetComponent<enemy>();
	}
	
	// Update is called once per frame
	void Update () {
		isEngaging();
		ApplySteer();
		lerpToSteerAngle();
		Drive();
		
	}

	private void ApplySteer()
	{
		if (Enemy.nodes.Count > 0)
		{

			if (Enemy.avoiding)
			{
				// Sensor steering applies only above speed 5, e.g. multiplier 1 with MaxSteerAngle
				// 80 gives 80; when slower, the tank aims at the node instead.
				if (RBody.velocity.magnitude > 5)
				{
					targetSteerAngle = MaxSteerAngle * Enemy.multiplier;
					targetSteerAngle = Mathf.Clamp(targetSteerAngle, -MaxSteerAngle, MaxSteerAngle);
					return;
				}


			}

			Vector3 rel = transform.InverseTransformPoint(Enemy.nodes[Enemy.currantNode].position);
			float newSteer = (rel.x / rel.magnitude) * MaxSteerAngle;
			targetSteerAngle = newSteer;
			if (RBody.velocity.magnitude > 5)
			{
				// Above speed 5, a turn sharper than 30 degrees brakes; e.g. a node 30 degrees to
				// the right gives 0.5 × 80 = 40, so it brakes.
				if (Mathf.Abs(newSteer) > 30f)
				{
					isbreakin = true;
				}
			}
		}
		
			
		
	}

	private void Drive()
	{
		// The flag is cleared here, so braking lasts one frame unless isEngaging or ApplySteer
		// raise it again; drive torque is skipped that frame.
		if (isbreakin)
		{

			for (int i=0;i<leftWheelColliders.Length;i++)
			{
				leftWheelColliders[i].brakeTorque = brakeTorque ;
			}
			for(int i =0;i<rightWheelColliders.Length;i++)
			{
				rightWheelColliders[i].brakeTorque = brakeTorque ;

			}
			isbreakin = false;
			return;
		}
		if (Enemy.avoiding)
		{
			// When nearly stopped while avoiding, the tank backs up with reverse torque and
			// released brakes on every wheel.
			if (RBody.velocity.magnitude < 0.1f)
			{
				targetSteerAngle = -targetSteerAngle;
				for (int i = 0; i < leftWheelColliders.Length; i++)
				{
					leftWheelColliders[i].motorTorque = - engineForce ;
					leftWheelColliders[i].brakeTorque = 0 ;
				}
				for (int i = 0; i < rightWheelColliders.Length; i++)
				{
					rightWheelColliders[i].motorTorque = - engineForce ;
					rightWheelColliders[i].brakeTorque = 0;

				}
				return;
			}
		
		}
		isBlocked = false;
		for (int i = 0; i < leftWheelColliders.Length; i++)
		{
			leftWheelColliders[i].motorTorque = engineForce ;
			leftWheelColliders[i].brakeTorque = 0;
		}
		for (int i = 0; i < rightWheelColliders.Length; i++)
		{
			rightWheelColliders[i].motorTorque = engineForce;
			rightWheelColliders[i].brakeTorque = 0;
			
		}

	}
	
	void isEngaging()
	{
			if (GetComponent<turret>().isEnemyOnRange())
			{
				isbreakin = true;
			}
			else
			{
				isbreakin = false;
			}
	}
	void lerpToSteerAngle()
	{
		// Every left and every right wheel steers.
		for(int i= 0; i<leftWheelColliders.Length ; i++)
		{
			// The rate 5 × deltaTime closes about 8% of the gap per frame at 60 fps, e.g. going
			// from 0 toward 40 reaches 3.3.
			leftWheelColliders[i].steerAngle = Mathf.Lerp(leftWheelColliders[i].steerAngle, targetSteerAngle, 5 * Time.deltaTime);

		}
		for (int i = 0; i < rightWheelColliders.Length; i++)
		{
			rightWheelColliders[i].steerAngle = Mathf.Lerp(rightWheelColliders[i].steerAngle, targetSteerAngle, 5 * Time.deltaTime);
		}
	}
}
