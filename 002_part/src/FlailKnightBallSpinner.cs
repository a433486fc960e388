/*
 * Runs the flail's swing cycle: IdleIn, GoingOut, SpinningMax, GoingIn, then IdleIn again.
 * StartSpinning starts it only from IdleIn, enables the component and launches the knight. Update
 * turns the pivot, eases the ball outward and back, spreads the chain links evenly toward the
 * ball, and plays a woosh each time the ball swings down. At the end of GoingIn it returns to idle
 * and disables itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlailKnightBallSpinner : MonoBehaviour
{
	public void StartSpinning()
	{
		if (this.state == FlailKnightBallSpinnerState.IdleIn)
		{
			this.ssh = SmoothStepHelper.CreateWithDuration(this.duration);
			this.state = FlailKnightBallSpinnerState.GoingOut;
			this.knight.hero.ui.vm.PlaySoundEffect(this.spinStartSound);
			base.enabled = true;
			// Jumps the knight toward a point a quarter of the way to the hero, or an eighth when
			// icicles are active. For example, a knight at x = 0 and a hero at x = 8 gives a
			// target of 2, or 1.
			Vector3 landingTarget = Vector3.Lerp(this.knight.transform.position, this.knight.hero.transform.position, (!this.knight.monster.iciclesAreActive) ? 0.25f : 0.125f);
			Vector3 desiredVelocity = BaseballGrenade.GetDesiredVelocity(this.knight.transform.position, landingTarget, this.knight.airDuration);
			this.knight.gameObject.GetComponent<Rigidbody2D>().velocity = desiredVelocity;
		}
	}

	public void Update()
	{
		if (this.state != FlailKnightBallSpinnerState.IdleIn)
		{
			base.transform.Rotate(0f, 0f, this.rotationSpeed * Time.deltaTime);
		}
		switch (this.state)
		{
		case FlailKnightBallSpinnerState.GoingOut:
		{
			Vector3 localPosition = this.ball.transform.localPosition;
			localPosition.x = Mathf.SmoothStep(0f, this.distance, this.ssh.GetPercentage());
			this.ball.transform.localPosition = localPosition;
			if (this.ssh.IsDone())
			{
				this.state = FlailKnightBallSpinnerState.SpinningMax;
				// Holds the ball at full reach for a random 0.5 to 1 s.
				this.ssh = SmoothStepHelper.CreateWithDuration(UnityEngine.Random.Range(0.5f, 1f));
			}
			break;
		}
		case FlailKnightBallSpinnerState.SpinningMax:
			if (this.ssh.IsDone())
			{
				this.state = FlailKnightBallSpinnerState.GoingIn;
				// Retraction takes three quarters of the extend time.
				this.ssh = SmoothStepHelper.CreateWithDuration(this.duration * 0.75f);
			}
			break;
		case FlailKnightBallSpinnerState.GoingIn:
		{
			Vector3 localPosition2 = this.ball.transform.localPosition;
			localPosition2.x = Mathf.SmoothStep(this.distance, 0f, this.ssh.GetPercentage());
			this.ball.transform.localPosition = localPosition2;
			if (this.ssh.IsDone())
			{
				// Snaps the ball exactly to zero before disabling, so the next cycle starts fully
				// in.
				Vector3 localPosition3 = this.ball.transform.localPosition;
				localPosition3.x = 0f;
				this.ball.transform.localPosition = localPosition3;
				this.state = FlailKnightBallSpinnerState.IdleIn;
				base.enabled = false;
			}
			break;
		}
		}
		int linkIndex = 0;
		// Link i sits at i / count of the ball's offset. For example, 4 links with the ball at 2
		// give 0, 0.5, 1 and 1.5, so the first link stays at the pivot.
		float linkSpacing = 1f / (float)this.links.Count;
		for (int i = 0; i < this.links.Count; i++)
		{
			GameObject link = this.links[i];
			Vector3 localPosition4 = link.transform.localPosition;
			localPosition4.x = Mathf.Lerp(0f, this.ball.transform.localPosition.x, linkSpacing * (float)linkIndex);
			link.transform.localPosition = localPosition4;
			linkIndex++;
		}
		if (this.state != FlailKnightBallSpinnerState.IdleIn)
		{
			// The woosh fires once when the ball drops to or below a point a quarter of the way to
			// the hero. It is re-armed when the ball rises above that point again.
			Vector3 wooshPoint = Vector3.Lerp(base.transform.position, this.knight.hero.transform.position, 0.25f);
			if (this.waitingToWoosh)
			{
				Vector3 position = this.ball.transform.position;
				if (position.y <= wooshPoint.y)
				{
					this.knight.hero.ui.vm.PlaySoundEffect(this.ball.wooshSound);
					this.waitingToWoosh = false;
				}
			}
			else if (this.ball.transform.position.y > wooshPoint.y)
			{
				this.waitingToWoosh = true;
			}
		}
	}

	public FlailKnight knight;

	public FlailKnightBall ball;

	public List<GameObject> links = new List<GameObject>();

	public FlailKnightBallSpinnerState state;

	public float rotationSpeed;

	public float duration;

	public float distance;

	public SmoothStepHelper ssh;

	public bool waitingToWoosh;

	public AudioSource spinStartSound;
}
