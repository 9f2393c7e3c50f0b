/*
 * Checks the game manager's saving and game-over handling and the spawner's wave timing, driving
 * frames through the host at 0.02 seconds each. The first test sets stored best kills and then
 * reads them back after saves and after lives run out. The second test builds a level with two
 * single-node paths as spawn points and counts live enemies at set frame counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void LivesRunningOutEndTheGameAndSaveTheBestKills()
	{
		GameObject level = Level(1);
		GameManager manager = level.GetComponent<GameManager>();
		PlayerPrefs.SetInt("maxKills", 4);
		Run(1);
		PlayerStat.kills = 3;
		// With 4 stored and 3 kills, the stored value stays 4, so only a higher count replaces it;
		// the unlock becomes 2 for level 1.
		manager.saveData();
		Assert.Equal(4, PlayerPrefs.GetInt("maxKills"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelUnlock"));
		Assert.False(GameManager.GameIsOver);

		PlayerStat.kills = 7;
		PlayerStat.Lives = 0;
		// Zero lives ends the game within one frame and saves the 7 kills.
		Run(1);
		Assert.True(GameManager.GameIsOver);
		Assert.Equal(7, PlayerPrefs.GetInt("maxKills"));

		// Saved once: later kills are not kept, and a lost level unlocks nothing.
		PlayerStat.kills = 9;
		PlayerPrefs.SetInt("levelUnlock", 1);
		Run(1);
		Assert.Equal(7, PlayerPrefs.GetInt("maxKills"));
		manager.saveData();
		Assert.Equal(1, PlayerPrefs.GetInt("levelUnlock"));
	}

	[Theory]
	[InlineData(true, 4)]
	[InlineData(false, 2)]
	public void LevelStartsAndWavesGrowARowAtEverySpawnPoint(bool canMultiP, int secondWave)
	{
		GameObject level = Level(1);
		level.GetComponent<GameManager>().difficulty = 2;
		spawner waves = level.AddComponent<spawner>();
		waves.canMultiP = canMultiP;
		GameObject soldier = new GameObject("soldier");
		soldier.AddComponent<enemy>();
		Host.MakePrefab(soldier);
		waves.enemyPrefab = new[] { soldier.transform };
		waves.spawnPoint = new[] { Path(new Vector3(0, 0, 50)), Path(new Vector3(30, 0, 50)) };
		PlayerStat.kills = 5;
		PlayerStat.Rounds = 5;
		Run(99);
		// After 99 frames the level shows its starting money and lives, and the preset kills and
		// rounds are reset.
		Assert.Equal(new[] { 400, 3, 0, 0 }, new[] { PlayerStat.Money, PlayerStat.Lives, PlayerStat.kills, PlayerStat.Rounds });
		Assert.Empty(Host.Live<enemy>());

		// By frame 103, about 2.06 seconds in, one enemy stands on each of the two paths, in spawn
		// point order.
		Run(4);
		Assert.Equal(waves.spawnPoint, Host.Live<enemy>().Select(e => e.pathToFollow));
		Assert.Equal(1, PlayerStat.Rounds);
		Run(295);
		Assert.Equal(2, Host.Live<enemy>().Length);
		Run(10);
		// Between frame 398 and frame 408 the second wave arrives: 4 enemies with canMultiP, 2
		// without.
		Assert.Equal(2 + secondWave, Host.Live<enemy>().Length);
		Run(350);
		Assert.Equal(2 + 2 * secondWave, Host.Live<enemy>().Length);
		Assert.Equal(3, PlayerStat.Rounds);

		// Once the game is over, the test expects no live enemies and no further rounds.
		GameManager.GameIsOver = true;
		Run(500);
		Assert.Empty(Host.Live<enemy>());
		Assert.Equal(3, PlayerStat.Rounds);
	}
}
