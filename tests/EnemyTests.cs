/*
 * Runs the game's enemy, soldier, bullet and path behaviours in scenes built by each test and
 * checks them frame by frame. Each test makes its objects with the SceneTest helpers, advances
 * frames with Run, and reads results from the behaviours' fields, from PlayerStat and from the
 * stub host's live components. The stub's Object equality treats a destroyed object as null, so
 * asserting that a reference is null checks that it was removed. Prefabs made with Host.MakePrefab
 * are not live, so Host.Live counts only the clones that the code under test creates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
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
		// The path's own Transform comes first from GetComponentsInChildren, so skipping index 0
		// leaves just the three node transforms, in order.
		Assert.Equal(path.GetComponentsInChildren<Transform>()[1..], car.nodes);

		// Placing the car 1.5 short of the first node, then 1 short of the second, moves
		// currantNode to 2.
		car.transform.position = new Vector3(0, 0, 8.5f);
		Run(1);
		car.transform.position = new Vector3(10, 0, 11);
		Run(1);
		Assert.Equal(2, car.currantNode);
		car.transform.position = new Vector3(10, 0, 19);
		Run(3);
		// Reaching the last node removes the car and leaves Lives at 2.
		Assert.Equal(2, PlayerStat.Lives);
		Assert.True(car == null);

		Assert.True(parked != null);
		// The parked enemy, never given a path, stays until the game is over and is removed then.
		GameManager.GameIsOver = true;
		Run(1);
		Assert.True(parked == null);
	}

	[Fact]
	public void DamageShowsOnTheBarBringsExplosionsOnceAndDeathPays()
	{
		Level(1);
		GameObject bar = new GameObject("bar");
		bar.AddComponent<HealthBar>().bar = bar.AddComponent<Image>();
		Host.MakePrefab(bar);
		GameObject fire = new GameObject("fire");
		fire.AddComponent<ParticleSystem>();
		Host.MakePrefab(fire);
		enemy tank = Make("tank", new Vector3()).AddComponent<enemy>();
		tank.gameObject.tag = "enemy";
		tank.healthBar = bar;
		tank.healthBarOffSet = new Vector3(0, 2, 0);
		tank.explosionObject = fire;
		tank.explosionLocations = new[] { Make("left", new Vector3(-1, 1, 0), tank.transform).transform, Make("right", new Vector3(1, 1, 0), tank.transform).transform };
		enemy untagged = Make("untagged", new Vector3(50, 0, 0)).AddComponent<enemy>();
		Run(1);
		HealthBar shown = Host.Live<HealthBar>().Single();

		// Hits of 61 and 9 leave 30, so health starts at 100, and together they give only the two
		// explosions at explosionLocations, both parented to the tank.
		tank.takeDamage(61);
		tank.takeDamage(9);
		Assert.Equal(30f, tank.health);
		Assert.Equal(tank.explosionLocations.Select(l => l.position), Host.Live<ParticleSystem>().Select(p => p.transform.position));
		Assert.All(Host.Live<ParticleSystem>(), p => Assert.Same(tank.transform, p.transform.parent));
		tank.transform.position = new Vector3(5, 0, 0);
		Run(1);
		// The bar follows the tank at its offset, (5,0,0) plus (0,2,0), and its fill is 30 of 100,
		// that is 0.3.
		Assert.Equal(new Vector3(5, 2, 0), shown.transform.position);
		Assert.Equal(0.3f, shown.bar.fillAmount, 3);

		tank.takeDamage(30);
		tank.takeDamage(30);
		untagged.takeDamage(100);
		Run(1);
		Assert.True(tank == null && untagged == null && shown == null);
		// Two enemies die here, yet kills reads 1.
		Assert.Equal(420, PlayerStat.Money);
		Assert.Equal(1, PlayerStat.kills);
	}

	[Fact]
	public void SensorsSetAvoidingAndTheSteeringMultiplier()
	{
		enemy car = Make("car", new Vector3()).AddComponent<enemy>();
		// Each case gives the expected multiplier, the tag of its obstacles and their positions:
		// obstacles right of the car at x 1 or 4 give -1 or -0.5, the mirrored ones 1 or 0.5, and
		// Terrain gives 0 with avoiding false.
		var cases = new (float multiplier, string tag, Vector3[] obstacles)[]
		{
			(-1f, "Untagged", new[] { new Vector3(1, -0.5f, 5) }),
			(-0.5f, "Untagged", new[] { new Vector3(4, -0.5f, 5.2f) }),
			(1f, "Untagged", new[] { new Vector3(-1, -0.5f, 5) }),
			(0.5f, "Untagged", new[] { new Vector3(-4, -0.5f, 5.2f) }),
			(1f, "Untagged", new[] { new Vector3(1, -0.5f, 5), new Vector3(-1, -0.5f, 5), new Vector3(0, -0.5f, 8) }),
			(0f, "Terrain", new[] { new Vector3(1, -0.5f, 5) }),
		};
		foreach (var c in cases)
		{
			GameObject[] obstacles = c.obstacles.Select(o => Obstacle(o, c.tag)).ToArray();
			Run(1);
			Assert.Equal(c.multiplier, car.multiplier);
			Assert.Equal(c.tag != "Terrain", car.avoiding);
			// Deactivated obstacles are no longer live, so the stub's physics ignores them in the
			// next case.
			foreach (GameObject o in obstacles)
				o.SetActive(false);
		}
	}

	static SoldierAi Soldier(Vector3 position)
	{
		GameObject soldier = Make("soldier", position);
		soldier.AddComponent<SphereCollider>();
		soldier.AddComponent<Animator>();
		soldier.AddComponent<enemy>();
		SoldierAi ai = soldier.AddComponent<SoldierAi>();
		ai.tagef = "Player";
		ai.rangeToFollow = 20;
		ai.rangeToShoot = 5;
		ai.fireRate = 2;
		ai.firePoint = soldier.transform;
		GameObject shot = new GameObject("bullet");
		// The bullet prefab deals no damage of its own.
		shot.AddComponent<bullet>().Damage = 0;
		ai.bulletObject = shot.transform;
		ai.SoundEffect = new GameObject("sound").AddComponent<AudioSource>().transform;
		Host.MakePrefab(shot);
		Host.MakePrefab(ai.SoundEffect.gameObject);
		return ai;
	}

	static enemy Player(Vector3 position, int layer = 0)
	{
		GameObject player = Obstacle(position, "Player");
		player.layer = layer;
		return player.AddComponent<enemy>();
	}

	[Fact]
	public void SoldierWalksItsEnemysNodesWithoutATarget()
	{
		Level(1);
		SoldierAi ai = Soldier(new Vector3());
		ai.GetComponent<enemy>().selectPath(Path(new Vector3(0, 0, 5), new Vector3(5, 0, 10)));
		Run(11);
		Assert.Equal(1f, ai.transform.position.z, 3);
		Assert.True(ai.animator.GetBool("moving"));
		Run(100);
		Assert.True(ai == null);
		Assert.Equal(2, PlayerStat.Lives);
	}

	[Fact]
	public void SoldierTargetsTheNearestClosesInAndFiresAtItsRate()
	{
		Player(new Vector3(0, 0, 14));
		enemy near = Player(new Vector3(8, 0, 0));
		// This Player on layer 9 is the nearest, at 3, yet the soldier picks the one at distance 8
		// over the one at 14.
		Player(new Vector3(0, 0, 3), 9);
		SoldierAi ai = Soldier(new Vector3());
		// The guard's own collider is found before its target, and it fights on at its route's end.
		SoldierAi guard = Soldier(new Vector3(100, 0, 0));
		guard.GetComponent<enemy>().selectPath(Path(new Vector3(100, 0, 1)));
		enemy heldTarget = Player(new Vector3(108, 0, 0));
		guard.cantMove = true;
		var shots = new List<int>();
		for (int frame = 0; frame < 110; frame++)
		{
			float health = near.health;
			Run(1);
			if (near.health < health)
				shots.Add(frame);
			// At the first drop of 10 exactly one bullet clone is live.
			if (shots.Count == 1 && near.health == health - 10)
				Assert.Single(Host.Live<bullet>());
		}
		Assert.Same(near.transform, ai.target);
		Assert.InRange(Vector3.Distance(near.transform.position, ai.transform.position), 4.8f, 5f);
		// Three drops of 10 leave 70, 25 frames apart, and the soldier has closed from 8 to just
		// inside its rangeToShoot of 5.
		Assert.Equal(new[] { 70f, 25, 25 }, new[] { near.health, shots[1] - shots[0], shots[2] - shots[1] });
		Assert.True(Vector3.Dot(ai.transform.forward, (near.transform.position - ai.transform.position).normalized) > 0.99f);
		Assert.Single(Host.Live<AudioSource>());

		Assert.Same(heldTarget.transform, guard.target);
		// With cantMove set the guard stays put although its target is 8 away, beyond rangeToShoot
		// 5, and it still turns to face it along +x.
		Assert.Equal(new Vector3(100, 0, 0), guard.transform.position);
		Assert.True(guard.transform.forward.x > 0.99f);
	}

	[Fact]
	public void BulletFliesToItsTargetDamagesItAndIsRemoved()
	{
		enemy target = Make("target", new Vector3(0, 0, 10)).AddComponent<enemy>();
		bullet shot = Make("bullet", new Vector3()).AddComponent<bullet>();
		shot.speed = 100;
		shot.Damage = 30;
		ParticleSystem impact = Make("impact", new Vector3(0, 0, 10)).AddComponent<ParticleSystem>();
		shot.impactEffect = impact.transform;
		GameObject smoke = Make("smoke", new Vector3(), shot.transform);
		smoke.SetActive(false);
		shot.smokeEffect = smoke.AddComponent<ParticleSystem>().transform;
		shot.isFireSmoke = true;
		shot.seek(target.transform);
		Assert.True(smoke.activeSelf && smoke.GetComponent<ParticleSystem>().isPlaying);
		Run(2);
		// At speed 100 the bullet is 4 along after two runs and gone after three more, leaving the
		// target, 10 away, at 70 after 30 damage.
		Assert.Equal(4f, shot.transform.position.z, 3);
		Run(3);
		Assert.True(shot == null);
		Assert.Single(Host.Live<ParticleSystem>(), p => p.isPlaying);
		Assert.Equal(70f, target.health);

		// A bullet whose target is destroyed removes itself within two runs.
		bullet lost = Make("lost", new Vector3()).AddComponent<bullet>();
		lost.seek(target.transform);
		Object.Destroy(target.gameObject);
		Run(2);
		Assert.True(lost == null);
	}

	[Fact]
	public void SelectedPathDrawsLinesBetweenItsNodes()
	{
		Vector3 a = new Vector3(0, 0, 5), b = new Vector3(5, 0, 10), c = new Vector3(5, 0, 20);
		path route = Path(a, b, c).gameObject.AddComponent<path>();
		route.lineColor = Color.green;
		route.OnDrawGizmosSelected();
		// The path's own transform is not a node, so three nodes give two green lines, a to b and
		// b to c.
		Assert.Equal(new[] { (a, b, Color.green), (b, c, Color.green) }, Gizmos.lines);
	}
}
