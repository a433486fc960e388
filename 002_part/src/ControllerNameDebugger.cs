/*
 * Each physics step rewrites a text with the joystick count and names; for example, two pads give
 * "(2)", a colon and one name per line, while zero pads give no colon.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI; //for having access to the Text

public class ControllerNameDebugger : MonoBehaviour {
	
	public Text textComponent;	
	
	private void FixedUpdate () 
	{
		string[] joystickNames = Input.GetJoystickNames();

		StringBuilder sb = new StringBuilder();
		sb.Append("Controllers connected (").Append(joystickNames.Length.ToString()).Append(")");
		if(joystickNames.Length > 0)
			sb.Append(":");
		
		for (int index = 0; index < joystickNames.Length; index ++)
		{
			sb.Append("\n").Append((joystickNames[index]));
		}
		textComponent.text = sb.ToString();
	}
}
