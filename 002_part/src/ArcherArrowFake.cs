/*
 * Reactivates a hidden arrow at zero height and the shared start x, then Update eases its y scale
 * along a 0.25-second smoothstep.
 */
using UnityEngine;

public class ArcherArrowFake : MonoBehaviour
{
	public static float origLocalPositionX = 1.803734f;
	public SmoothStepHelper ssh;

	public void BeginReloading ()
	{
		// Only an inactive arrow is reset, so repeated calls mid-animation do nothing.
		if (!gameObject.activeSelf)
		{
			var v = transform.localScale;
			v.y = 0f;
			transform.localScale = v;
			var v2 = transform.localPosition;
			v2.x = origLocalPositionX;
			transform.localPosition = v2;
			ssh = SmoothStepHelper.CreateWithDuration (0.25f);
			enabled = true;
			gameObject.SetActive (true);
		}
	}

	public void Update ()
	{
		var v = transform.localScale;
		v.y = Mathf.SmoothStep (0f, -1.334701f, ssh.GetPercentage ());
		transform.localScale = v;
		if (Time.time >= ssh.endTime)
		{
			enabled = false;
		}
	}
}
