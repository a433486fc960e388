using UnityEngine;

/// <summary>
/// Times the load from the title into the dungeon. It survives the scene load; once the title
/// logo has gone with the old scene, the measured time is saved as TitleLoadingTimerDuration,
/// which tells the title to show a loading bar next time.
/// </summary>
public class TitleLoadingTimer : MonoBehaviour
{
	public float startTime;
	public bool isTiming;
	public TitleLogo titleLogo;

	public void StartTimer()
	{
		startTime = Time.realtimeSinceStartup;
		titleLogo = FindObjectOfType<TitleLogo>();
		isTiming = true;
		DontDestroyOnLoad(gameObject);
	}

	public void Update()
	{
		// A destroyed logo compares equal to null, which means the title scene has been unloaded.
		if (isTiming && titleLogo == null)
		{
			isTiming = false;
			PlayerPrefs.SetFloat("TitleLoadingTimerDuration", Time.realtimeSinceStartup - startTime);
			PlayerPrefsManager.SavePlayerPrefs();
			Destroy(gameObject);
		}
	}
}
