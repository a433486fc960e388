/*
 * Fades the attached audio source's volume from 0 to 0.55 over 0.5 s on Awake. When FadeOut is
 * called it fades from 0.55 to 0 over 1.9 s. The component disables itself when each fade ends.
 */
using UnityEngine;

public class PoisonCloudVolumeAdjuster : MonoBehaviour 
{
	public SmoothStepHelper ssh;
	public bool fadingIn;

	public void Awake () {
		FadeIn ();
	}

	public void FadeIn () {
		fadingIn = true;
		ssh = SmoothStepHelper.CreateWithDuration (0.5f);
		GetComponent<PoisonCloudVolumeAdjuster>().enabled = true;
	}

	public void FadeOut () {
		fadingIn = false;
		ssh = SmoothStepHelper.CreateWithDuration (1.9f);
		GetComponent<PoisonCloudVolumeAdjuster>().enabled = true;
	}

	public void Update () {
		if (fadingIn) {
			GetComponent<AudioSource> ().volume = Mathf.SmoothStep (0, 0.55f, ssh.GetPercentage());
		}
		else {
			GetComponent<AudioSource> ().volume = Mathf.SmoothStep (0.55f, 0, ssh.GetPercentage());
		}
		// Disabling stops Update; FadeIn and FadeOut each re-enable the component with a new
		// timer.
		if (Time.time >= ssh.endTime) {
			GetComponent<PoisonCloudVolumeAdjuster>().enabled = false;
		}
	}
}
