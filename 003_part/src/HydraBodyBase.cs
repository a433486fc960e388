/*
 * Sways the object's local Z rotation endlessly. Each leg eases from the current rotation to a
 * random Z angle over 0.9 to 2 seconds. When a leg's end time passes, a new target is picked,
 * starting from where the last leg stopped.
 */
using System;
using UnityEngine;

public class HydraBodyBase : MonoBehaviour
{
	public Quaternion startQ;
	public Quaternion endQ;
	public SmoothStepHelper ssh;

	public HydraBodyBase(){}
	public void Awake()
	{
		SetNewQuaternions();
	}
	
	public void Update()
	{
		base.transform.localRotation = Quaternion.Lerp(startQ, endQ, Mathf.SmoothStep(0f, 1f, ssh.GetPercentage()));

		if(Time.time >= ssh.endTime)
		{
			SetNewQuaternions();
		}
	}

	public void SetNewQuaternions()
	{
		startQ = base.transform.localRotation;
		base.transform.localRotation = Quaternion.Euler(base.transform.localEulerAngles.x, base.transform.localEulerAngles.y, UnityEngine.Random.Range(305f, 207f));

		endQ = base.transform.localRotation;
		base.transform.localRotation = startQ;

		ssh = SmoothStepHelper.CreateWithDuration(UnityEngine.Random.Range(0.9f, 2f));
	}
}
