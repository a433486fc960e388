// Stand-in for InControl.InputManager (controller input plug-in, not available here).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
	public static class InputManager
	{
		public static List<InputDevice> devices = new List<InputDevice>();
		public static readonly ReadOnlyCollection<InputDevice> Devices = devices.AsReadOnly();

		// The device whose input changed last (the first attached one until then); null with no devices.
		public static InputDevice ActiveDevice { get; private set; }

		// Host side: plug a device in.
		public static void AttachDevice(InputDevice device)
		{
			devices.Add(device);
			if (ActiveDevice == null)
				ActiveDevice = device;
		}

		// Host side, once at the start of each frame (as the engine's input is): values set since
		// the last call take effect, and WasPressed / WasReleased hold for this one frame.
		public static void UpdateDevices()
		{
			foreach (InputDevice device in devices)
				if (device.BeginFrame())
					ActiveDevice = device;
		}

		// Host side: no devices (for tests).
		public static void Reset()
		{
			devices.Clear();
			ActiveDevice = null;
		}
	}
}
