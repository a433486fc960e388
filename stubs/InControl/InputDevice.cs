// Stand-in for InControl.InputDevice (controller input plug-in, not available here).
using System.Collections.Generic;

namespace InControl
{
	public class InputDevice
	{
		public string Name { get; private set; }
		readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

		// Host side: the last motor intensities the game asked for.
		public float LeftMotorVibration { get; private set; }
		public float RightMotorVibration { get; private set; }

		// Host side: a device with exactly the given controls.
		public InputDevice(string name, params InputControlType[] controlTypes)
		{
			Name = name;
			foreach (InputControlType type in controlTypes)
				controls[type] = new InputControl();
		}

		public bool HasControl(InputControlType type)
		{
			return controls.ContainsKey(type);
		}

		// A control the device lacks is one that is never pressed.
		public InputControl GetControl(InputControlType type)
		{
			InputControl control;
			return controls.TryGetValue(type, out control) ? control : new InputControl();
		}

		public InputControl LeftStickUp { get { return GetControl(InputControlType.LeftStickUp); } }
		public InputControl LeftStickDown { get { return GetControl(InputControlType.LeftStickDown); } }
		public InputControl LeftStickLeft { get { return GetControl(InputControlType.LeftStickLeft); } }
		public InputControl LeftStickRight { get { return GetControl(InputControlType.LeftStickRight); } }
		public InputControl DPadUp { get { return GetControl(InputControlType.DPadUp); } }
		public InputControl DPadDown { get { return GetControl(InputControlType.DPadDown); } }
		public InputControl DPadLeft { get { return GetControl(InputControlType.DPadLeft); } }
		public InputControl DPadRight { get { return GetControl(InputControlType.DPadRight); } }
		public InputControl LeftTrigger { get { return GetControl(InputControlType.LeftTrigger); } }
		public InputControl RightTrigger { get { return GetControl(InputControlType.RightTrigger); } }
		public InputControl LeftBumper { get { return GetControl(InputControlType.LeftBumper); } }
		public InputControl RightBumper { get { return GetControl(InputControlType.RightBumper); } }
		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
		public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }

		public void Vibrate(float intensity)
		{
			Vibrate(intensity, intensity);
		}

		/// <summary>
		/// Only records the two intensities for the host to read; no motor on any controller is
		/// driven.
		/// </summary>
		public void Vibrate(float leftMotor, float rightMotor)
		{
			LeftMotorVibration = leftMotor;
			RightMotorVibration = rightMotor;
		}

		// True when any control's value changed this frame.
		internal bool BeginFrame()
		{
			bool changed = false;
			foreach (InputControl control in controls.Values)
				changed |= control.BeginFrame();
			return changed;
		}
	}
}
