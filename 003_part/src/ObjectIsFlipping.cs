/*
 * Turns a sprite to face the other way by easing localScale.x through zero to its mirror value,
 * using the magnitude saved at Start. The flip calls start the animation and enable the component;
 * Update runs it and disables itself when done.
 */
using UnityEngine;

public class ObjectIsFlipping : MonoBehaviour
{
	public static float heroDuration = 0.12f;

	public static float monsterDuration = 0.2f;

	public SmoothStepHelper ssh;

	public bool flippingToPositive;

	public float abs;

	public ObjectIsFlipping(){}
	public void Start()
	{
		abs = Mathf.Abs(base.transform.localScale.x);
	}

	public void FlipToPositive()
	{
		if(base.transform.localScale.x < 0f)
		{
			// Objects tagged Hero flip in 0.12 seconds, everything else in 0.2.
			ssh = SmoothStepHelper.CreateWithDuration(!base.gameObject.CompareTag("Hero") ? monsterDuration : heroDuration);
			flippingToPositive = true;
			enabled = (true);
		}
	}

	public void FlipToNegative()
	{
		if(base.transform.localScale.x > 0f)
		{
			ssh = SmoothStepHelper.CreateWithDuration(!base.gameObject.CompareTag("Hero") ? monsterDuration : heroDuration);
			flippingToPositive = false;
			enabled = (true);
		}
	}

	public void FlipTowardsX(float x)
	{
		// E.g. at x 5 facing positive, target 3 flips negative; at x 2 facing negative, target 3
		// flips positive; already facing the target does nothing.
		if(base.transform.position.x >= x && base.transform.localScale.x > 0f)
		{
			FlipToNegative();
		}
		else
		{
			if(base.transform.position.x < x && base.transform.localScale.x < 0f)
			{
				FlipToPositive();
			}
		}
	}

	public void Update()
	{
		if(flippingToPositive)
		{
			Vector3 localScale = base.transform.localScale;
			localScale.x = Mathf.SmoothStep(-abs, abs, ssh.GetPercentage());
			base.transform.localScale = localScale;

			if(ssh.IsDone())
			{
				Vector3 localScale2 = base.transform.localScale;
				localScale2.x = abs;
				base.transform.localScale = localScale2;
				enabled = (false);
				return;
			}
		}
		else
		{
			Vector3 localScale3 = base.transform.localScale;
			localScale3.x = Mathf.SmoothStep(abs, -abs, ssh.GetPercentage());
			base.transform.localScale = localScale3;

			if(ssh.IsDone())
			{
				Vector3 localScale4 = base.transform.localScale;
				localScale4.x = -abs;
				base.transform.localScale = localScale4;
				enabled = (false);
			}
		}
	}
}
