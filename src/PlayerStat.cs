/*
 * Run-wide money, lives, kills and rounds live in statics shared with other scripts; Start resets
 * them.
 */
using UnityEngine;

public class PlayerStat : MonoBehaviour {

	public static int Money;
	public int startMoney = 400;

	public static int Lives;
	public int startLives = 3 ;
	public static int kills;
	public static int Rounds;


	// Use this for initialization
	void Start () {
		kills = 0;
		Rounds = 0;
		Money = startMoney;
		Lives = startLives;
	}
}
