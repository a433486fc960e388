/*
 * Timer that uses Time.realtimeSinceStartup, so time scale does not affect it. GetPercentage
 * divides elapsed time by duration without clamping, so it goes above 1 after the end.
 */
using UnityEngine;

[System.Serializable]
public class SmoothStepHelperRealTime
{
	public float startTime;
	public float endTime;
	public float duration;
	
	public float GetPercentage () {
		return (Time.realtimeSinceStartup - startTime) / duration;
	}
	
	public static SmoothStepHelperRealTime CreateWithDuration (float newDuration) {
		SmoothStepHelperRealTime ssh = new SmoothStepHelperRealTime ();
		ssh.duration = newDuration;
		ssh.startTime = Time.realtimeSinceStartup;
		ssh.endTime = ssh.startTime + ssh.duration;
		return ssh;
	}
	
	public bool IsDone () {
		if (Time.realtimeSinceStartup >= endTime) {
			return true;
		}
		else {
			return false;
		}
	}
}
