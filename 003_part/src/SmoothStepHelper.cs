/*
 * Time window based on Time.time. CreateWithDuration starts the window now, and GetPercentage
 * returns the progress clamped to 0–1. ExtendDuration shifts the whole window later without
 * changing its length.
 */
using UnityEngine;

[System.Serializable]
public class SmoothStepHelper 
{
	public float startTime;
	public float endTime;
	public float duration;

	public float GetPercentage () {
		return Mathf.InverseLerp (startTime, endTime, Time.time);
	}

	public static SmoothStepHelper CreateWithDuration (float newDuration) {
		SmoothStepHelper ssh = new SmoothStepHelper ();
		ssh.duration = newDuration;
		ssh.startTime = Time.time;
		ssh.endTime = ssh.startTime + ssh.duration;
		return ssh;
	}

	public bool IsDone () {
		if (Time.time >= endTime) {
			return true;
		}
		else {
			return false;
		}
	}

	public void ExtendDuration (float amount) {
		startTime += amount;
		endTime += amount;
	}
}
