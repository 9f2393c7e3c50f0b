using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
	[Fact]
	public void EnemyFollowsItsPathAndCostsOneLifeAtTheEnd()
	{
		Level(1);
		Transform path = Path(new Vector3(0, 0, 10), new Vector3(10, 0, 10), new Vector3(10, 0, 20));
		enemy car = Make("car", new Vector3()).AddComponent<enemy>();
		car.selectPath(path);
		enemy parked = Make("parked", new Vector3(50, 0, 0)).AddComponent<enemy>();
		Run(1);
		Assert.Equal(path.GetComponentsInChildren<Transform>()[1..], car.nodes);

		car.transform.position = new Vector3(0, 0, 8.5f);
		Run(1);
		car.transform.position = new Vector3(10, 0, 11);
		Run(1);
		Assert.Equal(2, car.currantNode);
		car.transform.position = new Vector3(10, 0, 19);
		Run(3);
		Assert.Equal(2, PlayerStat.Lives);
		Assert.True(car == null);

		Assert.True(parked != null);
		GameManager.GameIsOver = true;
		Run(1);
		Assert.True(parked == null);
	}
}
