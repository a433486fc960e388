/*
 * Keeps one integer preference, exposed via the static Global that Awake sets, and stores and
 * saves every write through PlayerPrefs.
 */
using UnityEngine;
using System.Xml.Serialization;

public class AutomaticDeviceSelectionManager : MonoBehaviour
{
	#region Global reference

	public static AutomaticDeviceSelectionManager Global;

	#endregion

	#region State

	[Header ("State")]
	[SerializeField]
	private int settingValue;

	#endregion

	#region Accessors

	public int SettingValue
	{
		get
		{
			return settingValue;
		}

		set
		{
			settingValue = value;
			PlayerPrefs.SetInt ("AutomaticallySelectControllerIfDetected", settingValue);

			PlayerPrefsManager.SavePlayerPrefs ();
		}
	}

	#endregion

	#region Command pattern execution

	private void Awake ()
	{
		Global = this;

		// Existing values load straight into the field; a missing key uses the setter so the
		// default 1 is stored and saved.
		if (PlayerPrefs.HasKey ("AutomaticallySelectControllerIfDetected"))
		{
			settingValue = PlayerPrefs.GetInt ("AutomaticallySelectControllerIfDetected");
		}
		else
		{
			SettingValue = 1;
		}
	}

	#endregion

}
