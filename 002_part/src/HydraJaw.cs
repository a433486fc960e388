/*
 * Rotates the jaw about z between the closedZ and openedZ angles with a smooth step over the given
 * duration. OpenJaw and CloseJaw set the direction and enable the component, and Update disables
 * it when the step has finished.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class HydraJaw : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public HydraJawState state;
	public ParticleSystem spitSplash;
	public SpriteRenderer sr;

	public static float closedZ = 364.259f;
    public static float openedZ = 325.6481f;

	public void OpenJaw(float duration)
	{
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		state = HydraJawState.Opening;
		GetComponent<HydraJaw>().enabled = true;
	}

	public void CloseJaw(float duration)
	{
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		state = HydraJawState.Closing;
		GetComponent<HydraJaw>().enabled = true;
	}

	public void Update()
	{
		switch (state)
		{
		case HydraJawState.Opening:
			transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.SmoothStep(closedZ, openedZ, ssh.GetPercentage()));
			break;
		case HydraJawState.Closing:
			transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.SmoothStep(openedZ, closedZ, ssh.GetPercentage()));
			break;
		default:
			break;
		}

		// This check runs in every state, so the component always switches itself off after the
		// last requested motion ends.
		if (Time.time >= ssh.endTime)
		{
			GetComponent<HydraJaw>().enabled = false;
		}
	}
}
