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
		manager.saveData();
		Assert.Equal(4, PlayerPrefs.GetInt("maxKills"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelUnlock"));
		Assert.False(GameManager.GameIsOver);

		PlayerStat.kills = 7;
		PlayerStat.Lives = 0;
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
}
