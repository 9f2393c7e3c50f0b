using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public static bool GameIsOver;

	public int difficulty = 1;
	public int LevelIndex = 1;

	void Awake () {
		instance = this;
		GameIsOver = false;
	}

	// Update is called once per frame
	void Update () {
		if (GameIsOver)
		{
			return;
		}
		// The game ends once the lives run out, and the progress is saved once then.
		if (PlayerStat.Lives <= 0)
		{
			GameIsOver = true;
			saveData();
		}
	}

	public void saveData()
	{
		// Keeps the best kill count, which the shop reads to unlock turrets.
		if (PlayerStat.kills > PlayerPrefs.GetInt("maxKills"))
		{
			PlayerPrefs.SetInt("maxKills", PlayerStat.kills);
		}
		// A level left with lives to spare unlocks the next one in the level select.
		if (PlayerStat.Lives > 0 && PlayerPrefs.GetInt("levelUnlock") < LevelIndex + 1)
		{
			PlayerPrefs.SetInt("levelUnlock", LevelIndex + 1);
		}
	}
}
