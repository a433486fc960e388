/*
 * Serializable record of a joystick's name and one string per button. ConcatKeycodeString drops
 * the first 9 characters, the length of "JoystickX", without checking them; e.g.
 * "Joystick1Button3" gives "Button3", and shorter input throws.
 */
using System;

[Serializable]
public class JoystickKeycodeGroupFile
{
	public string joystickName;
	public string up;
	public string down;
	public string left;
	public string right;
	public string select;
	public string start;
	public string triangle;
	public string circle;
	public string cross;
	public string square;
	public string l1;
	public string l2;
	public string l3;
	public string r1;
	public string r2;
	public string r3;
	public bool tattieBogle;

	public JoystickKeycodeGroupFile(){}
	public string ConcatKeycodeString(string s)
	{
		string prefix = "JoystickX";
		return s.Substring(prefix.Length);
	}
}
