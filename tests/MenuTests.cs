using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	static TurretBlueprint Blueprint(bool isUnloked, int levelToUse, int toUnlock)
	{
		GameObject prefab = new GameObject("turret");
		turret t = prefab.AddComponent<turret>();
		t.isUnloked = isUnloked;
		t.levelToUse = levelToUse;
		t.toUnlock = toUnlock;
		Host.MakePrefab(prefab);
		return new TurretBlueprint { turretPrefab = prefab };
	}

	[Fact]
	public void ShopHandsOnOnlyUnlockedTurrets()
	{
		GameObject level = Level(2);
		level.AddComponent<BuildManager>();
		Shop shop = level.AddComponent<Shop>();
		PlayerPrefs.SetInt("maxKills", 5);
		Run(1);

		// The two ways in: flagged unlocked, or level reached and the best kills above toUnlock.
		shop.standardTerret = Blueprint(true, 9, 99);
		shop.SelectStandardTurret();
		Assert.Same(shop.standardTerret, BuildManager.instance.turretToBuild);
		shop.standardMissileLauncher = Blueprint(false, 2, 4);
		shop.SelectMissileLauncher();
		Assert.Same(shop.standardMissileLauncher, BuildManager.instance.turretToBuild);

		// The refusals: no prefab, a level not reached yet, kills not above toUnlock.
		foreach (TurretBlueprint refused in new[] { new TurretBlueprint(), Blueprint(false, 3, 0), Blueprint(false, 1, 5) })
		{
			shop.standardLaserBeamer = refused;
			shop.SelectLaserBeamer();
			Assert.Same(shop.standardMissileLauncher, BuildManager.instance.turretToBuild);
		}
	}
}
