/*
 * Eases both shoulders from their current pose back to the default pose over 0.5 × attackSpeed
 * seconds. When the ease is done it asks FireMage to schedule the next raise and disables itself.
 * FireMage.BeginLoweringArms must call LowerArms before enabling this component, because Update
 * reads the timer that LowerArms creates.
 */
using UnityEngine;

public class FireMageIsLoweringArms : MonoBehaviour
{
	public FireMage fireMage;
	public Quaternion startQLeft;
	public Quaternion endQLeft;
	public Quaternion startQRight;
	public Quaternion endQRight;
	public SmoothStepHelper ssh;

	public void LowerArms ()
	{
		// When stunned, no new timer or target is set; Update also freezes while the stun lasts.
		if (fireMage.monster.monsterIsStunned.isStunned)
		{
			return;
		}
		ssh = SmoothStepHelper.CreateWithDuration (0.5f * fireMage.attackSpeed);
		startQLeft = fireMage.leftShoulder.transform.localRotation;
		startQRight = fireMage.rightShoulder.transform.localRotation;
		// The default euler angles are applied briefly only to read them back as quaternions, and
		// the start pose is then restored so the arms do not jump; Slerp between quaternions
		// avoids euler wrap-around.
		fireMage.leftShoulder.transform.localEulerAngles = fireMage.leftShoulderDefaultLocalEulers;
		fireMage.rightShoulder.transform.localEulerAngles = fireMage.rightShoulderDefaultLocalEulers;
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
		// Smoothstep on the linear progress gives an ease-in and ease-out, e.g. 0.25 becomes about
		// 0.156.
		float smoothStepPercentage = Mathf.SmoothStep (0, 1, percentage);
		fireMage.rightShoulder.transform.localRotation = Quaternion.Slerp (startQRight, endQRight, smoothStepPercentage);
		fireMage.leftShoulder.transform.localRotation = Quaternion.Slerp (startQLeft, endQLeft, smoothStepPercentage);

		if (ssh.IsDone ())
		{
			fireMage.RaiseArmsInAMoment ();
			// This is the same component, so it stops its own Update; the next raise is already
			// scheduled on the line before.
			GetComponent <FireMageIsLoweringArms> ().enabled = false;
		}
	}
}
