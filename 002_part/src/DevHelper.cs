/*
 * Logs a notice on Awake so dev mode is visible, and offers a static toggle for the EnableXInput
 * preference that saves afterward.
 */
using UnityEngine;

public class DevHelper : MonoBehaviour 
{
	public Hero hero;

	void Awake () 
	{
		Debug.LogError ("NOTICE: DEV HELPER IS ENABLED!");
	}

	public static void ToggleXInputPlayerPref () 
	{
		// An unset key reads as 0, so the first toggle stores 1.
		if (PlayerPrefs.GetInt ("EnableXInput") == 1) 
		{
			PlayerPrefs.SetInt ("EnableXInput", 0);
			Debug.Log ("PlayerPref EnableXInput has been set to 0.");
		} 
		else 
		{
			PlayerPrefs.SetInt ("EnableXInput", 1);
			Debug.Log ("PlayerPref EnableXInput has been set to 1.");
		}

		PlayerPrefsManager.SavePlayerPrefs ();
	}
}
