/*
 * Swings an arm back and forth between two rotations, easing each swing with SmoothStep and
 * swapping ends when the timer finishes. Start builds idle and angry rotation pairs. BecomeAngry
 * and InitIdle switch between those pairs, and angry swings take a time scaled by the leaper's
 * attackSpeed. Update also makes the arm angry once the monster is hurt.
 */
using UnityEngine;

public class LeaperArm : MonoBehaviour
{
	public SmoothStepHelper	ssh;
	public float			duration;
	public float			fastDuration;
	public Quaternion		qA;
	public Quaternion		qB;
	public Leaper			leaper;

	public Quaternion		qAIdle;
	public Quaternion		qBIdle;
	public Quaternion		qAAngry;
	public Quaternion		qBAngry;
	public bool				isAngry;

	public void Start ()
	{
		// Each rotation is made by writing a z angle and reading localRotation back: 145/60
		// degrees when angry, 35/-35 when idle. The transform is left at -35 degrees.
		Vector3 newLocalAngles = transform.localEulerAngles;
		newLocalAngles.z = 145f;
		transform.localEulerAngles = newLocalAngles;
		qAAngry = transform.localRotation;

		newLocalAngles = transform.localEulerAngles;
		newLocalAngles.z = 60f;
		transform.localEulerAngles = newLocalAngles;
		qBAngry = transform.localRotation;

		newLocalAngles = transform.localEulerAngles;
		newLocalAngles.z = 35f;
		transform.localEulerAngles = newLocalAngles;
		qAIdle = transform.localRotation;

		newLocalAngles = transform.localEulerAngles;
		newLocalAngles.z = -35f;
		transform.localEulerAngles = newLocalAngles;
		qBIdle = transform.localRotation;

		qA = qAIdle;
		qB = qBIdle;

		// The left arm swaps both pairs so it swings opposite to the right arm. SwitchQuaternions
		// then creates its timer and swaps qA and qB once more.
		if (gameObject.name == "LeftArm")
		{
			Quaternion temp;

			temp = qAAngry;
			qAAngry = qBAngry;
			qBAngry = temp;

			temp = qAIdle;
			qAIdle = qBIdle;
			qBIdle = temp;

			SwitchQuaternions ();
		}
		else
		{
			ssh = SmoothStepHelper.CreateWithDuration (duration);
		}
	}

	public void InitIdle ()
	{
		isAngry = false;
		qA = qAIdle;
		qB = qBIdle;
	}

	public void SwitchQuaternions ()
	{
		// Angry swings use fastDuration × attackSpeed; idle swings use duration.
		ssh = SmoothStepHelper.CreateWithDuration (isAngry ? fastDuration * leaper.attackSpeed : duration);
		
		Quaternion newQ = Quaternion.identity;
		Quaternion newP = Quaternion.identity;
		
		newQ = qB;
		newP = qA;
		
		qA = newQ;
		qB = newP;
	}

	public void BecomeAngry ()
	{
		isAngry = true;
		qA = qAAngry;
		qB = qBAngry;
	}
	
	public void Update ()
	{
		if (leaper.monster.monsterIsStunned.isStunned)
		{
			return;
		}

		if (!isAngry && leaper.monster.health < leaper.monster.maxHealth)
		{
			BecomeAngry ();
		}
		// SmoothStep eases the timer's 0–1 progress, so each swing starts and ends slowly.
		transform.localRotation = Quaternion.Lerp (qA, qB, Mathf.SmoothStep(0, 1f, ssh.GetPercentage ()));
		
		if (ssh.IsDone ())
		{
			SwitchQuaternions ();
		}
	}
}
