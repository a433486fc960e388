/*
 * Exposes the most recently awoken instance as Global, plus a static call that writes PlayerPrefs
 * to disk.
 */
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
    public static PlayerPrefsManager Global;

    [Header("Player Prefs")]
	public float realTimeLastSaved;

	[Header("GUI")]
	public GUITexture diskIcon;
	public GUITexture background;
	public GUIText text;

	void Awake()
	{
		Global = this;
	}

	public static void SavePlayerPrefs()
    {
		PlayerPrefs.Save();
    }
}
