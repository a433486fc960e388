/*
 * Bobs the sprite container between yDown and yUp with smoothstep easing and reverses at each end.
 * Awake picks a random leg duration of 0.8–1.2 seconds unless the mage is a quest-giver
 * apparition, which keeps its set duration. It also picks a random starting direction, so several
 * mages drift out of step.
 */
using UnityEngine;

public class FireMageIsFloating : MonoBehaviour
{
	public bool floatingUp;
	public SmoothStepHelper ssh;
	public GameObject spriteContainer;
	public float floatDuration;
	public float yDown = 0.12f;
	public float yUp = 0.27f;
	public bool isForQuestGiverApparition;

	public void Awake ()
	{
		if (! isForQuestGiverApparition)
		{
			floatDuration = UnityEngine.Random.Range (0.8f, 1.2f);
		}
		// The integer Random.Range returns 0 or 1, so each direction has an even chance.
		if (UnityEngine.Random.Range (0, 2) == 0)
		{
			FloatUp ();
		}
		else
		{
			FloatDown ();
		}
	}

	public void FloatUp ()
	{
		floatingUp = true;
		ssh = SmoothStepHelper.CreateWithDuration (floatDuration);
	}

	public void FloatDown ()
	{
		floatingUp = false;
		ssh = SmoothStepHelper.CreateWithDuration (floatDuration);
	}

	public void Update ()
	{
		if (floatingUp)
		{
			Vector3 localPosition = spriteContainer.transform.localPosition;
			// With the defaults, a 1-second leg eases from 0.12 to 0.27, passing 0.195 at its
			// midpoint.
			localPosition.y = Mathf.SmoothStep (yDown, yUp, ssh.GetPercentage ());
			spriteContainer.transform.localPosition = localPosition;
		}
		else
		{
			Vector3 localPosition = spriteContainer.transform.localPosition;
			localPosition.y = Mathf.SmoothStep (yUp, yDown, ssh.GetPercentage ());
			spriteContainer.transform.localPosition = localPosition;
		}

		// The direction flips once the leg's end time is reached, and a new timer starts from that
		// frame.
		if (Time.time >= ssh.endTime)
		{
			if (floatingUp)
			{
				FloatDown ();
			}
			else
			{
				FloatUp ();
			}
		}
	}
}
