/*
 * Keeps one persistent helper that queues leaderboard scores and uploads them to Steam one at a
 * time. Static AddScoreToSubmit puts scores on the queue of the helper found by tag. Update takes
 * the oldest score and starts an upload. The submitting flag blocks the next upload until
 * SetSubmittingToFalse is called.
 */
using UnityEngine;
using System.Collections.Generic;
using Steamworks;

public class LeaderboardSubmissionHelper : MonoBehaviour
{
	public bool						submitting = false;
	public List<LeaderboardScoreToSubmit> scoresToSubmit = new List<LeaderboardScoreToSubmit>();

	void Start ()
	{
		//Make sure there's only one:
		if (GameObject.FindGameObjectsWithTag("LeaderboardSubmissionHelper").Length > 0)
		{
			Destroy (gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);
		gameObject.tag = "LeaderboardSubmissionHelper";
	}

	public void SetSubmittingToFalse()
	{
		submitting = false;
	}

	public static void AddScoreToSubmit (int leaderboardIndex, int score)
	{
		if (SteamBetaManager.Global != null)
		{
			Debug.Log ("Not submitting score to Steam leaderboard because Beta mode is active.");
			return;
		}

		// When no SteamManager object exists or Steam is not initialized, the score is dropped
		// rather than queued.
		if (GameObject.FindWithTag("SteamManager") &&
		    SteamManager.Initialized)
		{
			LeaderboardSubmissionHelper submissionHelper = GameObject.FindWithTag("LeaderboardSubmissionHelper").GetComponent<LeaderboardSubmissionHelper>();
			
			LeaderboardScoreToSubmit scoreToSubmit = new LeaderboardScoreToSubmit();
			scoreToSubmit.leaderboardIndex 	= leaderboardIndex;
			scoreToSubmit.score 			= score;
			submissionHelper.scoresToSubmit.Add(scoreToSubmit);
		}
	}

	void Update ()
	{
		// Scores leave the queue in the order they were added, one per upload.
		if (scoresToSubmit.Count > 0 && !submitting && SteamManager.Initialized)
		{
			submitting = true;
			LeaderboardScoreToSubmit scoreToSubmit = new LeaderboardScoreToSubmit();
			scoreToSubmit.leaderboardIndex 	= scoresToSubmit[0].leaderboardIndex;
			scoreToSubmit.score 			= scoresToSubmit[0].score;
			scoresToSubmit.RemoveAt(0);

			Debug.Log ("Submitting score of " + scoreToSubmit.score + " to leaderboard " + scoreToSubmit.leaderboardIndex);
			SteamCallbackHelper steamCallbackHelper = GameObject.FindWithTag("SteamCallbackHelper").GetComponent<SteamCallbackHelper>();
			// KeepBest makes Steam keep the stored score when it is better than the new one.
			SteamAPICall_t hSteamAPICall = SteamUserStats.UploadLeaderboardScore(steamCallbackHelper.leaderboards[scoreToSubmit.leaderboardIndex], ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, scoreToSubmit.score, null, 0);
			steamCallbackHelper.m_LeaderboardScoreUploaded.Set(hSteamAPICall);	
		}
	}
}
