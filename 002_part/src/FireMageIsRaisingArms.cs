/*
 * Eases both shoulders from the default pose to the raised pose over 0.5 × attackSpeed seconds.
 * When the ease is done it schedules the cast through FireMage.CastInAMoment and disables itself.
 * FireMage.BeginRaisingArms calls RaiseArms before enabling this component, so the timer and
 * targets exist by the first Update.
 */
using UnityEngine;

public class FireMageIsRaisingArms : MonoBehaviour
{
	public FireMage fireMage;
	public SmoothStepHelper ssh;
	public Quaternion startQLeft;
	public Quaternion endQLeft;
	public Quaternion startQRight;
	public Quaternion endQRight;

	public void RaiseArms ()
	{
		if (fireMage.monster.monsterIsStunned.isStunned)
		{
			return;
		}
		ssh = SmoothStepHelper.CreateWithDuration (0.5f * fireMage.attackSpeed);
		// Unlike lowering, the raise always starts from the default pose, whatever the arms'
		// current angles.
		fireMage.leftShoulder.transform.localEulerAngles = fireMage.leftShoulderDefaultLocalEulers;
		fireMage.rightShoulder.transform.localEulerAngles = fireMage.rightShoulderDefaultLocalEulers;
		startQLeft = fireMage.leftShoulder.transform.localRotation;
		startQRight = fireMage.rightShoulder.transform.localRotation;
		// The raised angles are applied only to capture them as quaternions, and the start pose is
		// put back on the following lines.
		fireMage.leftShoulder.transform.localEulerAngles = fireMage.leftShoulderRaisedLocalEulers;
		fireMage.rightShoulder.transform.localEulerAngles = fireMage.rightShoulderRaisedLocalEulers;
		endQLeft = fireMage.leftShoulder.transform.localRotation;
		endQRight = fireMage.rightShoulder.transform.localRotation;
		fireMage.leftShoulder.transform.localRotation = startQLeft;
		fireMage.rightShoulder.transform.localRotation = startQRight;
	}

	public void Update ()
	{
		if (fireMage.monster.monsterIsStunned.isStunned)
		{
			return;
		}
		float percentage = ssh.GetPercentage ();
		// Smoothstep eases the motion at both ends, so the arms start and stop slowly.
		float smoothStepPercentage = Mathf.SmoothStep (0, 1, percentage);
		fireMage.rightShoulder.transform.localRotation = Quaternion.Slerp (startQRight, endQRight, smoothStepPercentage);
		fireMage.leftShoulder.transform.localRotation = Quaternion.Slerp (startQLeft, endQLeft, smoothStepPercentage);

		if (ssh.IsDone ())
		{
			// Disabling here stops further Updates, so the cast is scheduled once per raise.
			fireMage.CastInAMoment ();
			GetComponent <FireMageIsRaisingArms> ().enabled = false;
		}
	}
}
