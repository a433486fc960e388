// Stand-in for InControl.InputControl (controller input plug-in, not available here).
using System;

namespace InControl
{
	public class InputControl
	{
		public float StateThreshold { get; set; }
		public float Value { get; private set; }
		float nextValue;
		bool lastState;

		public bool IsPressed { get { return Math.Abs(Value) > StateThreshold; } }
		public bool WasPressed { get { return IsPressed && !lastState; } }
		public bool WasReleased { get { return !IsPressed && lastState; } }

		// Host side: the value (0..1) from the next frame on; InputManager.UpdateDevices applies it.
		public void SetValue(float value)
		{
			nextValue = value;
		}

		public void SetPressed(bool pressed)
		{
			SetValue(pressed ? 1f : 0f);
		}

		// Rolls last frame's state and applies the new value; true when the value changed.
		internal bool BeginFrame()
		{
			lastState = IsPressed;
			bool changed = nextValue != Value;
			Value = nextValue;
			return changed;
		}
	}
}
