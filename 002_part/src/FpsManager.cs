/*
 * Holds the global frame-rate setting and the optional FPS readout, and restores both from
 * PlayerPrefs in Awake. The counter starts hidden and is shown again only if ShowFPS was saved as
 * 1. TargetFPS is chosen on first run: 60 on the tagged mobile platforms or when Game.IsJump or
 * ThisPlatform.IsTvOS is true, otherwise -1 for no limit. That value is saved and reused on later
 * runs, and SetTargetFps overwrites it.
 */
using UnityEngine;

public class FpsManager : MonoBehaviour
{
    public static FpsManager Global;
    public FpsCounter fpsCounter;

    void Awake ()
    {
        Global = this;

        // Hiding the counter first makes the toggle below switch it on, so the visible state
        // matches the saved one.
        if (fpsCounter) {
            fpsCounter.gameObject.SetActive(false);
        }

        if (PlayerPrefs.HasKey ("ShowFPS") && PlayerPrefs.GetInt ("ShowFPS") == 1) {
            ToggleFpsCounter ();
        }

        if (GameObject.FindWithTag("IS_ANDROID")){
            // With vSync off, Application.targetFrameRate governs the frame rate instead of the
            // display refresh.
            QualitySettings.vSyncCount = 0;
        }

        // lock fps (to 60 if mobile, no limit if not)
        int targetFrameRate = -1;
        if (!PlayerPrefs.HasKey ("TargetFPS")) {
            if (GameObject.FindWithTag ("IS_IOS") || GameObject.FindWithTag ("IS_ANDROID") || Game.IsJump || ThisPlatform.IsTvOS) {
                targetFrameRate = 60;
            } else {
                targetFrameRate = -1;
            }
            PlayerPrefs.SetInt ("TargetFPS", targetFrameRate);
            PlayerPrefsManager.SavePlayerPrefs ();
            Application.targetFrameRate = targetFrameRate;
        } else {
            Application.targetFrameRate = PlayerPrefs.GetInt ("TargetFPS");
        }
    }

    public void ToggleFpsCounter()
    {
        if (fpsCounter) {
            fpsCounter.gameObject.SetActive(!fpsCounter.gameObject.activeSelf);
            PlayerPrefs.SetInt ("ShowFPS", fpsCounter.gameObject.activeSelf ? 1 : 0);
            PlayerPrefsManager.SavePlayerPrefs ();
        }
    }

    public static bool CounterIsEnabled
    {
        // Global must already be set, so an FpsManager has to have run Awake before this is read.
        get { return Global.fpsCounter && Global.fpsCounter.gameObject.activeSelf; }
    }

    public static void SetTargetFps(int newTarget)
    {
        Application.targetFrameRate = newTarget;
        PlayerPrefs.SetInt ("TargetFPS", newTarget);
        PlayerPrefsManager.SavePlayerPrefs ();
        Debug.Log("Target framerate set to " + newTarget + ".");
    }
}
