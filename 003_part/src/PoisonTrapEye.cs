/*
 * After FadeOut is called, fades the sprite's alpha from 1 to 0 over 2.5 s, then disables itself.
 */
using UnityEngine;

public class PoisonTrapEye : MonoBehaviour 
{
	public SmoothStepHelper ssh;
	public SpriteRenderer spriteRenderer;

	public void FadeOut () {
		ssh = SmoothStepHelper.CreateWithDuration (2.5f);
		GetComponent<PoisonTrapEye>().enabled = true;
	}

	public void Update () {
		Color tempColor = spriteRenderer.color;
		tempColor.a = Mathf.SmoothStep (1, 0, ssh.GetPercentage());
		spriteRenderer.color = tempColor;
		// GetPercentage clamps to 1 at the end, so the alpha stays at 0 once the component stops.
		if (Time.time >= ssh.endTime) {
			GetComponent<PoisonTrapEye>().enabled = false;
		}
	}
}
