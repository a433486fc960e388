/*
 * Bobs the mark above talkingPoint, 0.2 units up plus an eased offset that swings between 0 and
 * 0.12 every 1.5 s. OnEnable resets the state, so each enable starts with a rise from 0.
 */
using UnityEngine;

public class ExclamationMark : MonoBehaviour
{
	public void OnEnable()
	{
		this.isMovingUp = false;
		this.yDistance = 0.12f;
		this.ChangeDirection();
	}

	public void Update()
	{
		base.transform.position = this.talkingPoint.transform.position + new Vector3(0f, 0.2f + Mathf.SmoothStep(this.yStart, this.yEnd, this.ssh.GetPercentage()), 0f);
		// Each leg starts a new 1.5 s timer when the current one's end time has passed.
		if (Time.time >= this.ssh.endTime)
		{
			this.ChangeDirection();
		}
	}

	public void ChangeDirection()
	{
		this.ssh = SmoothStepHelper.CreateWithDuration(1.5f);
		if (this.isMovingUp)
		{
			this.isMovingUp = false;
			this.yStart = this.yDistance;
			this.yEnd = 0f;
		}
		else
		{
			this.isMovingUp = true;
			this.yStart = 0f;
			this.yEnd = this.yDistance;
		}
	}

	public SmoothStepHelper ssh;

	public float yDistance;

	public float yStart;

	public float yEnd;

	public bool isMovingUp;

	public TalkingPoint talkingPoint;
}
