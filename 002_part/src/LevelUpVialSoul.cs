/*
 * Throws a soul toward a target using a velocity from BaseballGrenade.GetDesiredVelocity with a
 * random time of 0.75 to 1.25 seconds. When that timer ends, FixedUpdate turns off its physics
 * simulation and disables the component, leaving the soul in place.
 */
using UnityEngine;

public class LevelUpVialSoul : MonoBehaviour
{
	public Vector3 targetPosition;
	public SmoothStepHelper ssh;
	
	public void JumpToPosition(Vector3 newTargetPosition)
	{
		targetPosition = newTargetPosition;
		float duration = UnityEngine.Random.Range(0.75f,1.25f);
		GetComponent<Rigidbody2D>().velocity = BaseballGrenade.GetDesiredVelocity(transform.position, targetPosition, duration);
		ssh = SmoothStepHelper.CreateWithDuration(duration);
	}
	
	public void FixedUpdate()
	{
		if (ssh.IsDone() == true)
		{
			GetComponent<Rigidbody2D>().simulated = false;
			GetComponent<LevelUpVialSoul>().enabled = false;
		}
	}
}
