/*
 * Plays a head's flinch in two timed stages. Flinch records the starting pose and picks a
 * pushed-back position, a random tilt and an opened jaw. It also stops the head and its movers and
 * marks the boss as flinching, and Update then lerps toward that pose. When that ends, the movers
 * restart; after a short delay BeginRecovering lerps back toward facing the hero while the jaw
 * closes, and Unflinch returns control to HydraHead. The component disables itself between stages,
 * so Update runs only while ssh holds a live timer.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class HydraHeadFlinch : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public float origZAngle;
	public Vector3 origPosition;
	public Vector3 targetPosition;
	public Quaternion origQ;
	public Quaternion targetQ;
	public HydraFlinchState state;
	public Quaternion origJawLocalQ;
	public Quaternion targetJawLocalQ;
	public HydraHead head;

	public void Flinch()
	{
		CancelInvoke();
		state = HydraFlinchState.Flinching;
		HydraHeadFlinch hydraHeadFlinch = this;
		hydraHeadFlinch.origZAngle = transform.localEulerAngles.z;
		origQ = transform.rotation;

		origPosition = transform.position;
		// The push is 1.5 to 2 units along +x and 0.4 to 0.5 up. A linecast on layer mask 1 (layer
		// 0 only) stops the head at the first collider in the way.
		Vector3 pushBack = transform.position + new Vector3(Random.Range(1.5f, 2.0f), Random.Range(0.4f, 0.5f), 0f);
		RaycastHit2D hit = Physics2D.Linecast(transform.position, pushBack, 1);

		if (hit)
		{
			targetPosition = hit.point;
		}
		else
		{
			targetPosition = pushBack;
		}

		foreach (HydraHeadMover hhm in head.headMovers)
		{
			hhm.enabled = false;
		}

		// The target rotations are found by posing the transform, reading the result and restoring
		// the pose, so nothing changes on screen this frame. The jaw's -13 target is found the
		// same way.
		transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, Random.Range(-30f, 30f));
		targetQ = transform.rotation;
		transform.rotation = origQ;

		origJawLocalQ = head.jaw.transform.localRotation;
		head.jaw.transform.localRotation = Quaternion.Euler(head.jaw.transform.localEulerAngles.x, head.jaw.transform.localEulerAngles.y, -13f);
		targetJawLocalQ = head.jaw.transform.localRotation;
		head.jaw.transform.localRotation = origJawLocalQ;

		ssh = SmoothStepHelper.CreateWithDuration(Random.Range(0.2f, 0.3f));

		// Disabling the head stops its aiming. Both its OnDisable and the next call cancel pending
		// vomit phases.
		head.enabled = false;
		head.CancelInvoke();

		GetComponent<HydraBody>().boss.isFlinching = true;
		GetComponent<HydraHeadFlinch>().enabled = true;
	}

	public void Update()
	{
		float overallPercentage = Mathf.SmoothStep(0f, 1f, ssh.GetPercentage());

		switch (state)
		{
		case HydraFlinchState.Flinching:
			transform.rotation = Quaternion.Lerp(origQ, targetQ, overallPercentage);
			transform.position = Vector3.Lerp(origPosition, targetPosition, overallPercentage);

			head.jaw.transform.localRotation = Quaternion.Lerp(origJawLocalQ, targetJawLocalQ, overallPercentage);

			if (Time.time >= ssh.endTime)
			{
				// The movers recompute their start from the displaced position, so the head drifts
				// back from there instead of jumping.
				foreach (HydraHeadMover hhm in head.headMovers)
				{
					hhm.SetNewValues();
					hhm.enabled = true;
				}

				Invoke("BeginRecovering", Random.Range(0.1f, 0.3f));
				GetComponent<HydraHeadFlinch>().enabled = false;
			}

			break;

		case HydraFlinchState.Recovering:
			GetComponent<HydraHead>().LookAtHero();
			// LookAtHero sets the facing rotation, which is read as the target and then replaced
			// by the lerp from the pre-recovery pose, so the head eases toward a moving hero.
			targetQ = transform.rotation;
			transform.rotation = Quaternion.Lerp(origQ, targetQ, overallPercentage);
			head.jaw.transform.localRotation = Quaternion.Lerp(targetJawLocalQ, Quaternion.identity, overallPercentage);

			if (Time.time >= ssh.endTime)
			{
				Unflinch();
			}

			break;
		}
	}

	public void BeginRecovering()
	{
		state = HydraFlinchState.Recovering;
		ssh = SmoothStepHelper.CreateWithDuration(Random.Range(0.75f, 1.0f));
		origQ = transform.rotation;

		GetComponent<HydraHeadFlinch>().enabled = true;
	}

	public void Unflinch()
	{
		GetComponent<HydraBody>().boss.isFlinching = false;
		head.enabled = true;
		// Enabling the head schedules a spit of its own; this one replaces it, so one loop runs.
		head.CancelInvoke();
		head.Invoke("VomitPhase1", Random.Range(0.25f, 1f));
		GetComponent<HydraHeadFlinch>().enabled = false;
	}
}
