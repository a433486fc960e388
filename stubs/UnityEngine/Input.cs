// Stand-in for UnityEngine.Input (Unity engine, not available here): reads the state EngineHost sets for the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> current = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> released = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];
		static bool resetThisFrame;

		/// <summary>
		/// This has no setter, so it always reads (0, 0, 0) in this stub; Unity gives the mouse's
		/// current pixel position.
		/// </summary>
		public static Vector3 mousePosition { get; }

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down) held.Add(key);
			else held.Remove(key);
		}

		internal static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		internal static void SetTouches(Touch[] touches)
		{
			touchList = touches ?? new Touch[0];
		}

		internal static void BeginFrame()
		{
			HashSet<KeyCode> previous = current;
			current = new HashSet<KeyCode>(held);
			pressed = new HashSet<KeyCode>(current);
			pressed.ExceptWith(previous);
			released = new HashSet<KeyCode>(previous);
			released.ExceptWith(current);
			resetThisFrame = false;
		}

		internal static void Reset()
		{
			held.Clear();
			current.Clear();
			pressed.Clear();
			released.Clear();
			axes.Clear();
			touchList = new Touch[0];
			resetThisFrame = false;
		}

		public static bool GetKey(KeyCode key)
		{
			return !resetThisFrame && current.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return !resetThisFrame && pressed.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !resetThisFrame && released.Contains(key);
		}

		// Unity's key names ("a", "1", "space", "left shift", "up", "joystick 1 button 0"); others throw, as in Unity.
		public static bool GetKey(string name)
		{
			string n = name.ToLowerInvariant().Replace(" ", "");
			KeyCode key;
			if (n.Length == 1 && char.IsDigit(n[0])) key = KeyCode.Alpha0 + (n[0] - '0');
			else if (n == "up" || n == "down" || n == "left" || n == "right") key = (KeyCode)Enum.Parse(typeof(KeyCode), n + "arrow", true);
			else if (n.Length == 0 || char.IsDigit(n[0]) || !Enum.TryParse(n, true, out key))
				throw new ArgumentException("Input Key named: " + name + " is unknown");
			return GetKey(key);
		}

		/// <summary>
		/// An axis that was never set reads 0 here; Unity throws an ArgumentException for an axis
		/// not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return !resetThisFrame && axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		/// <summary>
		/// This is the same as GetAxis here, since neither smooths; Unity smooths GetAxis but not
		/// GetAxisRaw.
		/// </summary>
		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		public static bool anyKey
		{
			get { return !resetThisFrame && current.Count > 0; }
		}

		public static bool anyKeyDown
		{
			get { return !resetThisFrame && pressed.Count > 0; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])touchList.Clone(); }
		}

		public static int touchCount
		{
			get { return touchList.Length; }
		}

		public static string[] GetJoystickNames()
		{
			return InControl.InputManager.devices.ConvertAll(d => d.Name).ToArray();
		}

		public static void ResetInputAxes()
		{
			resetThisFrame = true;
		}
	}
}
