using UnityEngine;
using Xunit;

// The tests share the game's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Does the host's part: every test starts from an empty scene and builds what the scene would hold.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		GameManager.GameIsOver = false;
	}

	protected static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		if (parent != null)
			g.transform.SetParent(parent);
		return g;
	}

	// The object that holds a level's game manager and player stats.
	protected static GameObject Level(int levelIndex)
	{
		GameObject level = new GameObject("level");
		level.AddComponent<GameManager>().LevelIndex = levelIndex;
		level.AddComponent<PlayerStat>();
		return level;
	}

	protected static Transform Path(params Vector3[] nodes)
	{
		Transform path = Make("path", new Vector3()).transform;
		foreach (Vector3 node in nodes)
			Make("node", node, path);
		return path;
	}

	// Wheels at the four corners of a vehicle, with meshes to follow them.
	protected static WheelCollider[] Wheels(GameObject vehicle, Transform[] meshes)
	{
		WheelCollider[] wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++)
		{
			wheels[i] = Make("wheel", new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1 : -1), vehicle.transform).AddComponent<WheelCollider>();
			if (meshes != null)
				meshes[i] = Make("mesh", new Vector3(), vehicle.transform).transform;
		}
		return wheels;
	}

	// An obstacle that the enemies' sensors see.
	protected static GameObject Obstacle(Vector3 position, string tag = "Untagged")
	{
		GameObject obstacle = Make("obstacle", position);
		obstacle.tag = tag;
		obstacle.AddComponent<SphereCollider>();
		return obstacle;
	}

	protected static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Host.Frame(0.02f);
	}
}
