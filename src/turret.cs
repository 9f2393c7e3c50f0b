/*
 * Reports whether any collider tagged enemyTag lies within range, by checking each collider that
 * an overlap sphere at the turret finds.
 */
using UnityEngine;

public class turret : MonoBehaviour {

	public bool isUnloked;
	public int levelToUse = 1;
	public int toUnlock;

	public float range = 15f;
	public string enemyTag = "enemy";

	public bool isEnemyOnRange()
	{
		Collider[] inRange = Physics.OverlapSphere(transform.position, range);
		for (int i = 0; i < inRange.Length; i++)
		{
			if (inRange[i].CompareTag(enemyTag))
			{
				return true;
			}
		}
		return false;
	}
}
