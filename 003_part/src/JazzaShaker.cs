/*
 * Jitters the local position randomly for half a second after BeginShaking, with the range easing
 * from 0.25 to 0, then snaps to zero and disables itself; a call mid-shake restarts at full
 * strength.
 */
using System;
using UnityEngine;

public class JazzaShaker : MonoBehaviour
{
	public SmoothStepHelper ssh;

	public JazzaShaker(){}
	public void BeginShaking()
	{
		ssh = SmoothStepHelper.CreateWithDuration(0.5f);

		if(!GetComponent<JazzaShaker>().enabled)
		{
			GetComponent<JazzaShaker>().enabled = (true);
		}
	}
	
	public void Update()
	{
		float shakeRange = Mathf.SmoothStep(0.25f, 0f, ssh.GetPercentage());
		float x = UnityEngine.Random.Range(-shakeRange, shakeRange);
		float y = UnityEngine.Random.Range(-shakeRange, shakeRange);
		base.transform.localPosition = new Vector3(x, y, 0f);

		if(ssh.IsDone())
		{
			base.transform.localPosition = Vector3.zero;
			GetComponent<JazzaShaker>().enabled = (false);
		}
	}
}
