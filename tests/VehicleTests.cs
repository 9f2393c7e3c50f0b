/*
 * Checks how the three drivers turn inputs into wheel torque, brake and steer values. An AI car
 * follows its enemy's path, a tank follows a node and reacts to targets and obstacles, and a
 * player car reads axes, buttons and keys. Each vehicle gets four wheels from the shared helper:
 * indices 0 and 1 sit at the front, and even indices sit on the left. The player car test also
 * checks the speed text and the needle.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleTests : SceneTest
{
	/// <summary>
	/// Builds a car moving at 50 forward, with its centre of mass one unit below and a mesh for
	/// each wheel.
	/// </summary>
	static aiController Car(Vector3 position, Transform path)
	{
		GameObject car = Make("car", position);
		car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 50);
		car.AddComponent<enemy>().selectPath(path);
		aiController ai = car.AddComponent<aiController>();
		ai.CenterOfMass4 = Make("centre", position + new Vector3(0, -1, 0), car.transform).transform;
		ai.wheelMeshes = new Transform[4];
		ai.wheelC = Wheels(car, ai.wheelMeshes);
		return ai;
	}

	[Fact]
	public void AiCarSteersAtItsEnemysNodeAndDrivesTheFrontWheels()
	{
		// The car without a path is the idle one, so its wheels stay at zero.
		aiController idle = Car(new Vector3(50, 0, 0), null);
		// The first node is reached at once, so the car steers toward the second, 42 degrees right.
		aiController ai = Car(new Vector3(), Path(new Vector3(0, 0, 1), new Vector3(10, 0, 11), new Vector3(0, 0, 90)));
		enemy e = ai.GetComponent<enemy>();
		Run(3);
		Assert.Equal(new[] { 0f, 0f }, new[] { idle.wheelC[0].motorTorque, idle.wheelC[0].steerAngle });
		// The centre of mass is the centre object's offset in the car's local space.
		Assert.Equal(new Vector3(0, -1, 0), ai.GetComponent<Rigidbody>().centerOfMass);
		Assert.Equal(1, e.currantNode);
		// The node offset (10, 0, 11) has length 14.87, so 10 / 14.87 × 60 gives about 40.4
		// degrees of steer.
		Assert.Equal(10f / new Vector3(10, 0, 11).magnitude * 60f, ai.wheelC[0].steerAngle, 3);
		Assert.Equal(ai.wheelC[1].steerAngle, ai.wheelMeshes[1].eulerAngles.y, 3);
		// Each wheel mesh takes its wheel's position, and each front mesh takes its steer as yaw.
		Assert.Equal(ai.wheelC[0].transform.position, ai.wheelMeshes[0].position);
		// Only the front wheels get motor torque.
		Assert.Equal(new[] { 40f, 40f, 0f, 0f }, System.Array.ConvertAll(ai.wheelC, w => w.motorTorque));

		// Avoiding, the sensors' -1.5 gives -90, clamped to -60.
		Obstacle(new Vector3(1, -0.5f, 5));
		Obstacle(new Vector3(4, -0.5f, 5.2f));
		Run(2);
		Assert.True(e.avoiding);
		Assert.Equal(-60f, ai.wheelC[0].steerAngle, 3);
	}

	/// <summary>
	/// Builds a tank whose single node sits 45 degrees to its right, and whose turret aims at
	/// objects tagged "Player".
	/// </summary>
	static tankControl Tank(Vector3 position, float speed)
	{
		GameObject tank = Make("tank", position);
		tank.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
		tank.AddComponent<enemy>().selectPath(Path(position + new Vector3(10, 0, 10)));
		tank.AddComponent<turret>().enemyTag = "Player";
		tankControl t = tank.AddComponent<tankControl>();
		WheelCollider[] wheels = Wheels(tank, null);
		// Wheels 0 and 2 are at x = -1 and form the left track; wheels 1 and 3 form the right
		// track.
		t.leftWheelColliders = new[] { wheels[0], wheels[2] };
		t.rightWheelColliders = new[] { wheels[1], wheels[3] };
		return t;
	}

	/// <summary>
	/// Reads values in the order left front, left rear, right front, right rear.
	/// </summary>
	static float[] Read(tankControl t, System.Func<WheelCollider, float> value)
	{
		return System.Array.ConvertAll(new[] { t.leftWheelColliders[0], t.leftWheelColliders[1], t.rightWheelColliders[0], t.rightWheelColliders[1] }, w => value(w));
	}

	[Fact]
	public void TankSteersAtItsNodeBrakesWhenEngagingOrTurningSharplyAndReversesWhenStuck()
	{
		tankControl driving = Tank(new Vector3(), 0);
		tankControl engaging = Tank(new Vector3(100, 0, 0), 0);
		// A "Player" obstacle near the second tank gives its turret a target.
		Obstacle(new Vector3(95, 0, -5), "Player");
		// This tank moves at 6, the speed at which its turn counts as sharp.
		tankControl turning = Tank(new Vector3(200, 0, 0), 6);
		tankControl stuck = Tank(new Vector3(300, 0, 0), 0);
		// The stationary fourth tank has an obstacle just ahead of it.
		Obstacle(new Vector3(301, -0.5f, 5));
		Run(1);

		// A node 45 degrees right is 57 degrees of steering, blended a tenth of the way per frame.
		Assert.Equal(new[] { 5.657f, 5.657f, 5.657f, 5.657f }, Read(driving, w => (float)System.Math.Round(w.steerAngle, 3)));
		Assert.Equal(new[] { 150f, 150f, 150f, 150f }, Read(driving, w => w.motorTorque));
		Assert.Equal(new[] { 0f, 0f, 0f, 0f }, Read(driving, w => w.brakeTorque));
		Assert.Equal(new[] { 40f, 40f, 40f, 40f }, Read(engaging, w => w.brakeTorque));
		Assert.Equal(new[] { 40f, 40f, 40f, 40f }, Read(turning, w => w.brakeTorque));
		// The blocked tank reverses with full negative torque.
		Assert.Equal(new[] { -150f, -150f, -150f, -150f }, Read(stuck, w => w.motorTorque));
	}

	[Fact]
	public void PlayerCarDrivesBrakesSteersAndShowsItsSpeed()
	{
		// A needle with a speed meter shows the car's speed as a rotation.
		GameObject needle = new GameObject("needle");
		needle.AddComponent<SpeedMeter>();
		GameObject car = Make("car", new Vector3());
		car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 15);
		carController c = car.AddComponent<carController>();
		c.CenterOfMass4 = Make("centre", new Vector3(0, -1, 0), car.transform).transform;
		c.wheelMeshes = new Transform[4];
		c.wheelC = Wheels(car, c.wheelMeshes);
		c.breaker = car.AddComponent<Text>();
		// Both the keyboard axis and the on-screen axis are set, at 0.5 each.
		Host.SetAxis("Vertical", 0.5f);
		Host.SetOnScreenAxis("Vertical", 0.5f);
		Run(3);
		// Half input gives 50 torque on the rear wheel.
		Assert.Equal(50f, c.wheelC[3].motorTorque);
		// A speed of 15 is shown as the text "15".
		Assert.Equal("15", c.breaker.text);
		Assert.Equal(116.5f, needle.transform.eulerAngles.z, 3);

		Host.SetOnScreenButton("left", true);
		Run(1);
		Assert.Equal(new[] { -40f, -40f, 0f, 0f }, System.Array.ConvertAll(c.wheelC, w => w.steerAngle));
		// A steer of -40 reads back as 320 degrees, because euler angles wrap into 0 to 360.
		Assert.Equal(320f, c.wheelMeshes[0].eulerAngles.y, 3);
		Host.SetOnScreenButton("left", false);
		Host.SetOnScreenButton("right", true);
		Run(1);
		Assert.Equal(40f, c.wheelC[1].steerAngle);
		Host.SetOnScreenButton("right", false);
		Host.SetAxis("Vertical", 0f);
		Host.SetOnScreenAxis("Vertical", 0f);
		Run(1);
		// With every input released, both torque and steer go back to zero.
		Assert.Equal(new[] { 0f, 0f, 0f, 0f }, System.Array.ConvertAll(c.wheelC, w => w.motorTorque + w.steerAngle));

		// Braking drops the torque that the held input would add.
		Host.SetOnScreenAxis("Vertical", 1f);
		Host.HoldKey("space", true);
		Run(1);
		// With space held, the rear wheel gets 1000 brake torque and no motor torque.
		Assert.Equal(new[] { 0f, 1000f }, new[] { c.wheelC[2].motorTorque, c.wheelC[2].brakeTorque });
	}
}
