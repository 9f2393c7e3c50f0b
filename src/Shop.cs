/*
 * Shop buttons pick one of three turret blueprints and pass it to the BuildManager singleton, but
 * only when chekcTurret allows that prefab.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Shop : MonoBehaviour {

	public BuildManager buildManager;

	public TurretBlueprint standardTerret;
	public TurretBlueprint standardMissileLauncher;
	public TurretBlueprint standardLaserBeamer;

	// Use this for initialization

	void Start () {

		buildManager = BuildManager.instance;
	}

	public void SelectStandardTurret()
	{
		

		if(chekcTurret(standardTerret.turretPrefab))
		{
			buildManager.SelectTurretToBuild(standardTerret);
		}
	}

	public void SelectMissileLauncher()
	{
		if (chekcTurret(standardMissileLauncher.turretPrefab))
		{
			buildManager.SelectTurretToBuild(standardMissileLauncher);
		}
	}

	public void SelectLaserBeamer()
	{
		if (chekcTurret(standardLaserBeamer.turretPrefab))
		{
			buildManager.SelectTurretToBuild(standardLaserBeamer);
		}
	}

	private bool chekcTurret(GameObject turret)
	{
		if (turret == null)
		{
			return false;
		}

		// A prefab already marked unlocked passes; otherwise it needs a level index of at least
		// levelToUse and saved maxKills above toUnlock.
		if (turret.GetComponent<turret>().isUnloked)
		{
			return true;
		}

		// Example: levelToUse 2, LevelIndex 3, toUnlock 50 and maxKills 50 fail, since the kill
		// check is strict.
		if (turret.GetComponent<turret>().levelToUse <= GameManager.instance.LevelIndex
			&& PlayerPrefs.GetInt("maxKills") > turret.GetComponent<turret>().toUnlock)
		{
			return true;
		}
		Debug.Log("is not unlocked yet" + PlayerPrefs.GetInt("maxKills"));
		return false;
	}
}
