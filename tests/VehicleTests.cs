using UnityEngine;
using Xunit;

public class VehicleTests : SceneTest
{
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
		aiController idle = Car(new Vector3(50, 0, 0), null);
		// The first node is reached at once, so the car steers toward the second, 42 degrees right.
		aiController ai = Car(new Vector3(), Path(new Vector3(0, 0, 1), new Vector3(10, 0, 11), new Vector3(0, 0, 90)));
		enemy e = ai.GetComponent<enemy>();
		Run(3);
		Assert.Equal(new[] { 0f, 0f }, new[] { idle.wheelC[0].motorTorque, idle.wheelC[0].steerAngle });
		Assert.Equal(new Vector3(0, -1, 0), ai.GetComponent<Rigidbody>().centerOfMass);
		Assert.Equal(1, e.currantNode);
		Assert.Equal(10f / new Vector3(10, 0, 11).magnitude * 60f, ai.wheelC[0].steerAngle, 3);
		Assert.Equal(ai.wheelC[1].steerAngle, ai.wheelMeshes[1].eulerAngles.y, 3);
		Assert.Equal(ai.wheelC[0].transform.position, ai.wheelMeshes[0].position);
		Assert.Equal(new[] { 40f, 40f, 0f, 0f }, System.Array.ConvertAll(ai.wheelC, w => w.motorTorque));

		// Avoiding, the sensors' -1.5 gives -90, clamped to -60.
		Obstacle(new Vector3(1, -0.5f, 5));
		Obstacle(new Vector3(4, -0.5f, 5.2f));
		Run(2);
		Assert.True(e.avoiding);
		Assert.Equal(-60f, ai.wheelC[0].steerAngle, 3);
	}
}
