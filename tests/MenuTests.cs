/*
 * Checks the menus: which turret blueprints the shop passes to the build manager, how level select
 * marks locked levels, how the pause menu stops and restores time and changes scene, and how
 * screenshot files are numbered. Each test builds only the objects its component reads and then
 * steps frames. Scene changes are checked through the active scene's name or build index.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Builds a prefab with a turret that carries the three unlock fields the shop checks, wrapped
	/// in a blueprint.
	/// </summary>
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
		// Best kills of 5 is the value each blueprint's toUnlock is compared against.
		PlayerPrefs.SetInt("maxKills", 5);
		Run(1);

		// The two ways in: flagged unlocked, or level reached and the best kills above toUnlock.
		shop.standardTerret = Blueprint(true, 9, 99);
		shop.SelectStandardTurret();
		Assert.Same(shop.standardTerret, BuildManager.instance.turretToBuild);
		// Not flagged, but level 2 is reached and 5 kills is above 4.
		shop.standardMissileLauncher = Blueprint(false, 2, 4);
		shop.SelectMissileLauncher();
		Assert.Same(shop.standardMissileLauncher, BuildManager.instance.turretToBuild);

		// The refusals: no prefab, a level not reached yet, kills not above toUnlock.
		foreach (TurretBlueprint refused in new[] { new TurretBlueprint(), Blueprint(false, 3, 0), Blueprint(false, 1, 5) })
		{
			shop.standardLaserBeamer = refused;
			shop.SelectLaserBeamer();
			// Each refused blueprint leaves the missile launcher as the turret to build. The three
			// cases are: an empty blueprint, level 3 beyond the current level 2, and 5 kills that
			// is not above 5.
			Assert.Same(shop.standardMissileLauncher, BuildManager.instance.turretToBuild);
		}
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(2, 2)]
	public void LevelSelectLocksLevelsPastTheSavedUnlockAndLoadsByTitle(int saved, int unlocked)
	{
		// With saved at 0 the key is never written, and only the first level opens.
		if (saved > 0)
			PlayerPrefs.SetInt("levelUnlock", saved);
		SelectLevel select = new GameObject("menu").AddComponent<SelectLevel>();
		select.Button = new Sprite();
		select.lockImage = new Sprite();
		select.buttonsList = new GameObject("buttons").transform;
		for (int i = 0; i < 3; i++)
		{
			GameObject button = Make("level", new Vector3(), select.buttonsList);
			button.AddComponent<Image>();
			button.AddComponent<Button>();
		}
		select.LoadingUi = new GameObject("loading");
		select.LoadingUi.SetActive(false);
		Run(1);
		Button[] buttons = select.buttonsList.GetComponentsInChildren<Button>();
		for (int n = 0; n < 3; n++)
		{
			Assert.Same(n < unlocked ? select.Button : select.lockImage, buttons[n].GetComponent<Image>().sprite);
			Assert.Equal(n < unlocked, buttons[n].enabled);
		}

		// Loading by name shows the loading screen and switches the active scene at once. One
		// frame later, the old menu compares equal to null.
		select.loadLevel("level2");
		Assert.True(select.LoadingUi.activeSelf);
		Assert.Equal("level2", SceneManager.GetActiveScene().name);
		Run(1);
		Assert.True(select == null);
	}

	[Fact]
	public void PauseMenuStopsTimeRetriesAndLeavesForTheMenu()
	{
		// mainScene is build index 0 and level1 is index 1, which the later asserts read back.
		SceneManager.scenesInBuild = new List<string> { "mainScene", "level1" };
		SceneManager.LoadScene("level1");
		PauseMenu pause = Level(1).AddComponent<PauseMenu>();
		pause.ui = new GameObject("pause");
		pause.ui.SetActive(false);
		Run(1);
		Host.PressKey("escape");
		Run(1);
		Assert.True(pause.ui.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Host.PressKey("escape");
		Run(1);
		Assert.Equal(new[] { false, true }, new[] { pause.ui.activeSelf, Time.timeScale == 1f });

		Host.PressKey("escape");
		Run(1);
		PlayerStat.kills = 4;
		pause.Retry();
		// Retry stores 4 as the best kills, sets time back to 1, and reloads build index 1.
		Assert.Equal(new[] { 4, 1, 1 }, new[] { PlayerPrefs.GetInt("maxKills"), (int)Time.timeScale, SceneManager.GetActiveScene().buildIndex });
		Run(1);
		Assert.True(pause == null);

		pause = Level(1).AddComponent<PauseMenu>();
		Run(1);
		PlayerStat.kills = 6;
		Time.timeScale = 0f;
		// Going to the menu saves 6 kills, restarts time from 0, and loads mainScene at index 0.
		pause.menu();
		Assert.Equal(new[] { 6, 1, 0 }, new[] { PlayerPrefs.GetInt("maxKills"), (int)Time.timeScale, SceneManager.GetActiveScene().buildIndex });
		Assert.Equal("mainScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void F9SavesTheNextFreeScreenshotNumber()
	{
		string before = Directory.GetCurrentDirectory();
		// Works in a fresh temporary folder, so the numbering starts only from the file written
		// below.
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		try
		{
			// An existing screenshot1 makes the first F9 press write screenshot2.
			File.WriteAllText("screenshot1.png", "");
			new GameObject("camera").AddComponent<TakeScreenshot>();
			Run(1);
			// Without a key press, no file is written.
			Assert.Single(Directory.GetFiles("."));
			Host.PressKey("f9");
			Run(1);
			Host.PressKey("f9");
			Run(1);
			Assert.Equal(new[] { "screenshot1.png", "screenshot2.png", "screenshot3.png" }, Directory.GetFiles(".").Select(System.IO.Path.GetFileName).Order());
		}
		finally
		{
			// The folder is read before leaving it so that it can be deleted afterward.
			string folder = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(before);
			Directory.Delete(folder, true);
		}
	}
}
