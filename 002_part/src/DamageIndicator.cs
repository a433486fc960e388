/*
 * Shows a red screen flash: Indicate resets the texture's alpha to aStart and starts a two-second
 * timer, then Update eases the alpha to zero and deactivates the object when the timer is done.
 */
using UnityEngine;

public class DamageIndicator : MonoBehaviour {

    public SmoothStepHelper ssh;
    public GUITexture redTexture;
    public float aStart;

    [Header("TapTap")]
    public Color taptapColor;

    public void Indicate() {
        // A zero aStart counts as unset, so the default alpha of 164/255 (about 0.64) is used.
        if (aStart == 0) {
            aStart = 164f/255f;
        }
        ssh = SmoothStepHelper.CreateWithDuration(2f);
        Color c = redTexture.color;
        c.a = aStart;
        redTexture.color = c;
        gameObject.SetActive(true);
    }

    public void Update() {
        Color c = redTexture.color;
        c.a = Mathf.SmoothStep(aStart, 0f, ssh.GetPercentage());
        redTexture.color = c;
        if (ssh.IsDone()) {
            gameObject.SetActive(false);
        }
    }
}
