using UnityEngine;

/// <summary>
/// Time.time countdown. SetNewDuration starts it again from zero; a Timer never started counts as
/// done.
/// </summary>
[System.Serializable]
public class Timer
{
	public float startTime;
	public float endTime;

	public void SetNewDuration(float duration)
	{
		startTime = Time.time;
		endTime = startTime + duration;
	}

	public bool IsDone
	{
		get { return Time.time >= endTime; }
	}

	/// <summary>
	/// 0 at the start, 1 once done (clamped).
	/// </summary>
	public float PercentageDone
	{
		get { return Mathf.InverseLerp(startTime, endTime, Time.time); }
	}
}
