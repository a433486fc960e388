/*
 * Drives a poison cloud's circle collider. The collider starts disabled at radius 0 and, 0.25 s
 * after Awake, grows to 0.86 over 2.25 s. When Shrink is called it shrinks back to 0 over 2.5 s,
 * after which the collider is disabled.
 */
using UnityEngine;

public enum PoisonCloudState { Growing, Shrinking };

public class PoisonCloudColliderResizer : MonoBehaviour 
{
	public PoisonCloudState state;
	public CircleCollider2D circle;
	
	public SmoothStepHelper ssh;

	public void Awake () {
		circle.enabled = false;
		// The component turns itself off so that Update, which reads ssh, does not run until Grow
		// or Shrink has created the timer.
		GetComponent<PoisonCloudColliderResizer>().enabled = false;
		circle.radius = 0;
		Invoke("Grow", 0.25f);
	}

	public void Grow () {
		state = PoisonCloudState.Growing;
		ssh = SmoothStepHelper.CreateWithDuration (2.25f);
		GetComponent<PoisonCloudColliderResizer>().enabled = true;
		circle.enabled = true;
	}

	public void Shrink () {
		state = PoisonCloudState.Shrinking;
		ssh = SmoothStepHelper.CreateWithDuration (2.5f);
		GetComponent<PoisonCloudColliderResizer>().enabled = true;
	}

	public void Update () {
		if (state == PoisonCloudState.Growing) {
			circle.radius = Mathf.SmoothStep (0, 0.86f, ssh.GetPercentage());
		}
		else {
			circle.radius = Mathf.SmoothStep (0.86f, 0, ssh.GetPercentage());
		}

		// When the timer ends the component switches itself off. The collider stays enabled at
		// full radius after growing and is disabled only after shrinking.
		if (Time.time >= ssh.endTime) {
			if (state == PoisonCloudState.Shrinking) {
				circle.enabled = false;
			}
			GetComponent<PoisonCloudColliderResizer>().enabled = false;
		}
	}
}
