/*
 * Pulses the GUITexture alpha between 0.4 and 0.6, easing one way per one-second leg and
 * brightening first. When a leg finishes, the direction flips and a fresh timer starts.
 */
using UnityEngine;

public class LocalCoopSetupChoiceGlow : MonoBehaviour
{
	
	public SmoothStepHelper ssh;
	public bool gettingBright;

	public LocalCoopSetupChoiceGlow(){}
	public void Start()
	{
		gettingBright = true;
		ssh = SmoothStepHelper.CreateWithDuration(1f);
	}
	
	public void Update()
	{
		GUITexture gUITexture = GetComponent<GUITexture>();

		if(gettingBright)
		{
			Color color = gUITexture.color;
			color.a = Mathf.SmoothStep(0.4f, 0.6f, ssh.GetPercentage());
			gUITexture.color = color;
		}
		else
		{
			Color color2 = gUITexture.color;
			color2.a = Mathf.SmoothStep(0.6f, 0.4f, ssh.GetPercentage());
			gUITexture.color = color2;
		}

		if(ssh.IsDone())
		{
			gettingBright = !gettingBright;
			ssh = SmoothStepHelper.CreateWithDuration(1f);
		}
	}
}
