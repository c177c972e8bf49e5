// Stand-in for the Unity engine's input (UnityEngine.Input): the host sets the mouse, keys, axes and
// touches; each frame turns them into the pressed and released states the scripts read.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static readonly HashSet<string> keysHeld = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];

		static bool mouseWas, mouseNow;
		static HashSet<string> keysWere = new HashSet<string>(), keysNow = new HashSet<string>();

		internal static void NextFrame()
		{
			mouseWas = mouseNow;
			mouseNow = mouseHeld;
			keysWere = keysNow;
			keysNow = new HashSet<string>(keysHeld);
		}

		internal static void Reset()
		{
			mouseHeld = mouseWas = mouseNow = false;
			keysHeld.Clear();
			keysNow.Clear();
			axes.Clear();
			touches = new Touch[0];
		}

		/// <summary>
		/// Only button 0 is ever reported in this stub, while in Unity buttons 1 and 2 work too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseNow && !mouseWas; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseNow && mouseWas; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseNow; }
		public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key.ToString()) && !keysWere.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return !keysNow.Contains(key.ToString()) && keysWere.Contains(key.ToString()); }
		public static bool GetKey(string name) { return keysNow.Contains(name); }
		/// <summary>
		/// An axis that was never set gives 0 in this stub, while Unity throws ArgumentException
		/// for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float value; return axes.TryGetValue(axisName, out value) ? value : 0; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}
}
