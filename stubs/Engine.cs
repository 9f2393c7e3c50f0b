// Stand-in for the Unity engine, not Unity itself: time, input, saved settings, scenes, UI and
// the rest of what the game's scripts call, each doing the plain part of its work.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		internal static float now;
	}

	public enum KeyCode { Space, Escape, F9 }

	public static class Input
	{
		internal static HashSet<string> pressed = new HashSet<string>();
		internal static HashSet<string> held = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(string name)
		{
			return pressed.Contains(name);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return GetKeyDown(key.ToString().ToLower());
		}

		public static bool GetKey(KeyCode key)
		{
			return GetKeyDown(key) || held.Contains(key.ToString().ToLower());
		}

		public static float GetAxis(string axisName)
		{
			return axes.GetValueOrDefault(axisName);
		}
	}

	// Kept for the run, as the host's saved settings.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Application
	{
		// There is no renderer: the file is a blank 1x1 PNG placeholder.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}
	}

	// Draws nothing; the lines are kept for the host to read.
	public static class Gizmos
	{
		public static Color color;
		public static List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3 from, Vector3 to, Color color)>();

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			lines.Add((from, to, color));
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.GetValueOrDefault(name);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class HideInInspectorAttribute : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	// Loading records the active scene and ends the current scene's objects at the end of the frame.
	public static class SceneManager
	{
		internal static Scene active;
		// The scenes in the build, by index, as the host sets them.
		public static List<string> scenesInBuild = new List<string>();

		public static Scene GetActiveScene()
		{
			return active;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			active = new Scene { name = sceneBuildIndex < scenesInBuild.Count ? scenesInBuild[sceneBuildIndex] : null, buildIndex = sceneBuildIndex };
			Host.EndScene();
		}

		public static void LoadScene(string sceneName)
		{
			active = new Scene { name = sceneName, buildIndex = scenesInBuild.IndexOf(sceneName) };
			Host.EndScene();
		}
	}
}
