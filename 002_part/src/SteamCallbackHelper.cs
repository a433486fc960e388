using UnityEngine;
using Steamworks;

/// <summary>
/// Holds the leaderboard handles and the upload call result used by LeaderboardSubmissionHelper.
/// When an upload answers, successful or not, the helper may submit the next queued score.
/// </summary>
public class SteamCallbackHelper : MonoBehaviour
{
	// One handle for each slot submitted to (0 to 32); no leaderboard is looked up here, so they stay blank.
	public SteamLeaderboard_t[] leaderboards = new SteamLeaderboard_t[33];
	public CallResult<LeaderboardScoreUploaded_t> m_LeaderboardScoreUploaded;

	public void Awake()
	{
		m_LeaderboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded);
	}

	public void OnLeaderboardScoreUploaded(LeaderboardScoreUploaded_t result, bool ioFailure)
	{
		if (ioFailure || result.m_bSuccess == 0)
		{
			Debug.Log("Leaderboard score upload failed.");
		}
		else
		{
			Debug.Log("Leaderboard score " + result.m_nScore + " uploaded.");
		}
		GameObject.FindWithTag("LeaderboardSubmissionHelper").GetComponent<LeaderboardSubmissionHelper>().SetSubmittingToFalse();
	}
}
