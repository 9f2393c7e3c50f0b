/*
 * Inspector pairing of a turret prefab with its build cost.
 */
using UnityEngine;

[System.Serializable] 
public class TurretBlueprint{

	public GameObject turretPrefab;
	public int Cost;


}
