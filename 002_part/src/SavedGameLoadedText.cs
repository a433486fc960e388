/*
 * Shows either a loaded-save notice or, when loadSteamWarningText is set, a multi-line localized
 * warning, then fades it out. OnEnable restores full opacity and schedules BeginFadingOut after
 * delayBeforeFadingOut. Update then eases alpha from 1 to 0 over fadeDuration and deactivates the
 * object. Reactivating the object repeats the cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class SavedGameLoadedText : MonoBehaviour
{
    public SmoothStepHelperRealTime ssh;

    public float delayBeforeFadingOut;
    public float fadeDuration;
    public bool isFading;

    public Text text;

    public bool loadSteamWarningText;

    void Start()
    {
        if(loadSteamWarningText == true)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( LanguageManager.GetString("Warning_NotConnectedToSteam") );
            sb.Append("\n");
            sb.Append( LanguageManager.GetString("Warning_AchievementsWillNotBeSaved") );
            sb.Append("\n\n");
            sb.Append( LanguageManager.GetString("Warning_TryRestartingSteam") );
            sb.Append("\n");
            sb.Append( LanguageManager.GetString("Warning_VerifyingIntegrity") );
            text.text = sb.ToString();
        }
        else
            text.text = LanguageManager.GetString("SavedGame_Loaded");
    }

    public void OnEnable()
    {
        // Runs on every activation, so the text is opaque again after an earlier fade.
        isFading = false;
        Color c = text.color;
        c.a = 1f;
        text.color = c;
        Invoke("BeginFadingOut", delayBeforeFadingOut );
    }

    public void BeginFadingOut()
    {
        ssh = SmoothStepHelperRealTime.CreateWithDuration(fadeDuration);
        isFading = true;
    }

    public void Update()
    {
        if(isFading == true)
        {
            Color c = text.color;
            c.a = Mathf.SmoothStep(1f, 0f, ssh.GetPercentage() );
            text.color = c;

            if( ssh.IsDone() == true)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
