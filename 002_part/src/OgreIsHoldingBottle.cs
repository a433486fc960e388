/*
 * Bobs the ogre's right arm while it holds a bottle. Its z angle swings from 65° to 80° and back,
 * each half taking 1.5 × attackSpeed seconds (0.75 s at double speed). Ogre and
 * OgreIsThrowingBottle enable and disable it.
 */
using UnityEngine;

public class OgreIsHoldingBottle : MonoBehaviour 
{
	public static float high = 80.0f;
	public static float low = 65.0f;

	public Ogre ogre;
	public SmoothStepHelper ssh;
	public bool isRaising;

	public void Awake()
	{
		Raise();
	}

	public void Raise()
	{
		isRaising = true;
		ssh = SmoothStepHelper.CreateWithDuration(1.5f * ogre.attackSpeed);
	}
	
	public void Lower()
	{
		isRaising = false;
		ssh = SmoothStepHelper.CreateWithDuration(1.5f * ogre.attackSpeed);
	}
	
	public void Update()
	{
		if (isRaising)
		{
			var eulerAngles = ogre.rightArm.transform.localEulerAngles;
			// SmoothStep eases both ends, so the arm slows at 65° and 80° before turning.
			eulerAngles.z = Mathf.SmoothStep(OgreIsHoldingBottle.low, OgreIsHoldingBottle.high, ssh.GetPercentage());
			ogre.rightArm.transform.localEulerAngles = eulerAngles;
		}
		else
		{
			var eulerAngles = ogre.rightArm.transform.localEulerAngles;
			eulerAngles.z = Mathf.SmoothStep(OgreIsHoldingBottle.high, OgreIsHoldingBottle.low, ssh.GetPercentage());
			ogre.rightArm.transform.localEulerAngles = eulerAngles;
		}

		// Flips direction at each half's end, giving an endless loop until disabled.
		if (Time.time >= ssh.endTime)
		{
			if (isRaising)
			{
				Lower();
			}
			else
			{
				Raise();
			}
		}
	}
}
