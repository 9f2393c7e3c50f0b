/*
 * Keeps the turret blueprint chosen for building, in a static instance that Awake sets.
 */
using UnityEngine;

public class BuildManager : MonoBehaviour {

	public static BuildManager instance;

	public TurretBlueprint turretToBuild;

	void Awake () {
		instance = this;
	}

	public void SelectTurretToBuild(TurretBlueprint turret)
	{
		turretToBuild = turret;
	}
}
