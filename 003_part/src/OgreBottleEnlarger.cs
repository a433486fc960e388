/*
 * Grows the object from zero to 0.2 scale over half a second with SmoothStep, then snaps to
 * exactly 0.2 and removes this component so the scale stays put.
 */
using System;
using UnityEngine;

public class OgreBottleEnlarger : MonoBehaviour
{
	public SmoothStepHelper ssh;

	public OgreBottleEnlarger(){}
	public void Awake()
	{
		base.transform.localScale = Vector3.zero;
		ssh = SmoothStepHelper.CreateWithDuration(0.5f);
	}
	
	public void Update()
	{
		float scale = Mathf.SmoothStep(0f, 0.2f, ssh.GetPercentage());
		base.transform.localScale = new Vector3(scale, scale, 0f);

		if(Time.time >= ssh.endTime)
		{
			base.transform.localScale = new Vector3(0.2f, 0.2f, 0f);
			UnityEngine.Object.Destroy(GetComponent<OgreBottleEnlarger>());
		}
	}
}
