// The start: plays the first level in the engine stand-in. It does the host's part only: it builds
// the objects that the level's scene would hold, from the game's own classes, and runs frames.
using System;
using UnityEngine;

class Program
{
	static GameObject Prefab(GameObject asset)
	{
		Host.MakePrefab(asset);
		return asset;
	}

	static void Main()
	{
		GameObject level = new GameObject("level");
		GameManager manager = level.AddComponent<GameManager>();
		manager.LevelIndex = 1;
		manager.difficulty = 2;
		spawner waves = level.AddComponent<spawner>();
		level.AddComponent<PlayerStat>();

		// The path, whose children are its nodes, also serves as the spawn point.
		GameObject path = new GameObject("path");
		foreach (Vector3 position in new[] { new Vector3(0, 0, 10), new Vector3(10, 0, 20), new Vector3(10, 0, 35) })
		{
			GameObject node = new GameObject("node");
			node.transform.position = position;
			node.transform.SetParent(path.transform);
		}

		GameObject bulletPrefab = new GameObject("bullet");
		bulletPrefab.AddComponent<bullet>();
		GameObject soundPrefab = new GameObject("shot sound");
		soundPrefab.AddComponent<AudioSource>();

		// A soldier that looks for the tag "Player", which nothing in this level carries.
		GameObject soldier = new GameObject("soldier");
		soldier.tag = "enemy";
		soldier.AddComponent<SphereCollider>();
		soldier.AddComponent<Animator>();
		soldier.AddComponent<enemy>();
		SoldierAi ai = soldier.AddComponent<SoldierAi>();
		ai.tagef = "Player";
		ai.rangeToFollow = 20;
		ai.rangeToShoot = 10;
		ai.firePoint = soldier.transform;
		ai.bulletObject = Prefab(bulletPrefab).transform;
		ai.SoundEffect = Prefab(soundPrefab).transform;
		waves.enemyPrefab = new[] { Prefab(soldier).transform };
		waves.spawnPoint = new[] { path.transform };

		int frames = 0;
		while (!GameManager.GameIsOver)
		{
			Host.Frame(0.02f);
			frames++;
			if (frames % 50 == 0)
				Console.WriteLine((frames / 50) + " s: lives " + PlayerStat.Lives + ", rounds " + PlayerStat.Rounds + ", money " + PlayerStat.Money + ", kills " + PlayerStat.kills);
		}
		Console.WriteLine("game over after " + (frames * 0.02f).ToString("0.00") + " s: lives " + PlayerStat.Lives + ", rounds " + PlayerStat.Rounds);
		Console.WriteLine("saved maxKills " + PlayerPrefs.GetInt("maxKills") + ", levelUnlock " + PlayerPrefs.GetInt("levelUnlock"));
	}
}
