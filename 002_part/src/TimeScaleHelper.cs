using UnityEngine;

public static class TimeScaleHelper
{
	/// <summary>
	/// Sets Time.timeScale; during the double speed challenge the game runs at twice the scale asked
	/// for, so resuming with 1 keeps the challenge's speed.
	/// </summary>
	public static void SetTimeScale(float timeScale)
	{
		ChallengeManager challengeManager = ChallengeManager.Get();
		if (challengeManager != null && challengeManager.currentChallenge != null && challengeManager.currentChallenge.type == ChallengeType.DoubleSpeedChallenge)
		{
			timeScale *= 2f;
		}
		Time.timeScale = timeScale;
	}
}
