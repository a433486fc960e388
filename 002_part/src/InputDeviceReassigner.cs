using UnityEngine;
using InControl;

/// <summary>
/// Prompt shown while the game waits, paused, for the chosen player to press a button. The first
/// controller with a button pressed becomes that hero's device; Escape gives up without a change.
/// Either way the prompt closes and time runs again.
/// </summary>
public class InputDeviceReassigner : MonoBehaviour
{
	public Hero hero;
	public GUIText text;
	public int frameOpened;

	/// <summary>
	/// The press that opened the prompt is not taken as the answer.
	/// </summary>
	public void OnEnable()
	{
		frameOpened = Time.frameCount;
	}

	public void Update()
	{
		if (Time.frameCount == frameOpened)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Close();
			return;
		}
		foreach (InputDevice device in InputManager.Devices)
		{
			foreach (InputControlType controlType in System.Enum.GetValues(typeof(InputControlType)))
			{
				InputControl control = device.GetControl(controlType);
				if (control != null && control.WasPressed)
				{
					Assign(device);
					return;
				}
			}
		}
	}

	public void Assign(InputDevice device)
	{
		hero.inputDevice = device;
		// player.number is 1-based; the co-op setup keeps one keycode entry per player.
		int playerIndex = hero.player.number - 1;
		if (playerIndex < hero.ui.gameInfo.playerJoystickKeycodes.Count)
		{
			hero.ui.gameInfo.playerJoystickKeycodes[playerIndex].inputDevice = device;
		}
		Close();
	}

	public void Close()
	{
		gameObject.SetActive(false);
		TimeScaleHelper.SetTimeScale(1f);
	}
}
