/*
 * Every frame, rebuilds a text showing the joystick count followed by each reported joystick name
 * on its own line.
 */
using UnityEngine;

public class DevJoystickNamesOverlay : MonoBehaviour 
{
	public GUIText thisGuiText;

	void Update () 
	{
		string[] joystickNames = Input.GetJoystickNames ();
		string JoystickNamesOutput = "Total joysticks: " + joystickNames.Length + ".";

		for (int i = 0; i < joystickNames.Length; i++) 
		{
			JoystickNamesOutput = JoystickNamesOutput + "\n" + joystickNames [i];
		}

		thisGuiText.text = JoystickNamesOutput;
	}
}
