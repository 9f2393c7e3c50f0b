// Stand-in for the Unity host, not Unity itself: it runs frames over the objects that the example
// or a test builds, and feeds the input that a player would give.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<Component> components = new List<Component>();
		internal static List<(Object obj, float at)> doomed = new List<(Object obj, float at)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Starts from an empty scene, with nothing saved, no input and time at 0.
		public static void Reset()
		{
			components.Clear();
			doomed.Clear();
			Time.now = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.pressed.Clear();
			Input.held.Clear();
			Input.axes.Clear();
			CrossPlatformInputManager.axes.Clear();
			CrossPlatformInputManager.buttons.Clear();
			PlayerPrefs.DeleteAll();
			Gizmos.lines.Clear();
			SceneManager.active = new Scene();
			Seed(0);
		}

		// One frame of the given seconds: Start once, FixedUpdate while time runs, Update, the
		// InvokeRepeating calls that are due, then the Destroys that are due.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (!b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			List<MonoBehaviour> running = components.OfType<MonoBehaviour>().Where(b => b.started).ToList();
			if (Time.timeScale > 0)
				foreach (MonoBehaviour b in running)
					if (Runs(b))
						Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in running)
				if (Runs(b))
					Call(b, "Update");
			foreach (MonoBehaviour b in running)
				foreach (MonoBehaviour.Repeat r in b.invokes.ToList())
					for (; Runs(b) && r.due <= Time.now + 0.0001f; r.due += r.rate)
						Call(b, r.method);
			foreach (var d in doomed.ToList())
				if (d.at <= Time.now + 0.0001f)
				{
					doomed.Remove(d);
					d.obj.End();
				}
			Input.pressed.Clear();
		}

		// Makes an object and its children an asset outside the scene, for Instantiate to clone.
		public static void MakePrefab(GameObject asset)
		{
			foreach (Transform t in asset.GetComponentsInChildren<Transform>())
				t.gameObject.prefab = true;
		}

		public static void Seed(int seed)
		{
			Random.random = new System.Random(seed);
		}

		// A key pressed for the next frame, by name ("escape", "space", "f9").
		public static void PressKey(string key)
		{
			Input.pressed.Add(key);
		}

		public static void HoldKey(string key, bool held)
		{
			if (held)
				Input.held.Add(key);
			else
				Input.held.Remove(key);
		}

		public static void SetAxis(string axis, float value)
		{
			Input.axes[axis] = value;
		}

		public static void SetOnScreenAxis(string axis, float value)
		{
			CrossPlatformInputManager.axes[axis] = value;
		}

		public static void SetOnScreenButton(string button, bool held)
		{
			CrossPlatformInputManager.buttons[button] = held;
		}

		// The scene's live components of a type, for the host to look at.
		public static T[] Live<T>() where T : Component
		{
			return components.OfType<T>().Where(c => c.gameObject.live).ToArray();
		}

		internal static void EndScene()
		{
			foreach (GameObject g in components.Select(c => c.gameObject).Where(g => !g.prefab).Distinct().ToList())
				Object.Destroy(g);
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.live;
		}

		// As in the engine, an exception in one behaviour is printed and the frame goes on.
		internal static void Call(MonoBehaviour b, string name)
		{
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
				methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try
			{
				m?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(b.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}
	}
}
