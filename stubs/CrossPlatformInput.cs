// Stand-in for Standard Assets' on-screen input, not the real one: the host feeds its axes and buttons.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Dictionary<string, bool> buttons = new Dictionary<string, bool>();

		public static float GetAxis(string name)
		{
			return axes.GetValueOrDefault(name);
		}

		public static bool GetButton(string name)
		{
			return buttons.GetValueOrDefault(name);
		}
	}
}
