/*
 * Sends a finished run's score to leaderboards. When a Steam manager is present, SubmitScore
 * passes the score by SendMessage to the achievement helper: one challenge board in challenge
 * mode, otherwise both the standard and monthly boards. Separately, when signed into Game Center,
 * it reports to Game Center only for a non-challenge run with no kittens sacrificed.
 * ProcessResponse logs the outcome and destroys this GameObject, so the submitter is used up once
 * a Game Center report returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class HighScoreSubmitter : MonoBehaviour
{
	public void SubmitScore(Hero hero)
	{
		if (hero.ui.steamManager != null)
		{
			Debug.Log("Submitter is sending message to achievement helper");
			if (GameObject.FindWithTag("CHALLENGE_MODE_IS_ACTIVE") != null)
			{
				List<int> list = new List<int>();
				// The receiver gets the leaderboard index, the highest room and the total points,
				// in that order.
				list.Add(ChallengeManager.Get().currentChallenge.steamLeaderboardIndex);
				list.Add(ChallengeManager.Get().currentChallenge.highestRoomReached);
				list.Add(ChallengeManager.Get().GetTotalPoints());
				hero.ui.achievementHelper.SendMessage("SubmitScoreToChallengeLeaderboard", list);
			}
			else
			{
				// Score is rooms created plus rooms cleared in the previous game minus 2; for
				// example 7 and 0 give 5. The same value goes to both boards.
				hero.ui.achievementHelper.SendMessage("SubmitScoreToStandardLeaderboard", hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 2);
				hero.ui.achievementHelper.SendMessage("SubmitScoreToMonthlyLeaderboard", hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 2);
			}
		}
		if (Game.IsSignedIntoGameCenter)
		{
			if (GameObject.FindWithTag("CHALLENGE_MODE_IS_ACTIVE") != null)
			{
				return;
			}
			// With any kittens sacrificed nothing is sent to Game Center. ReportScore is given the
			// id string directly; the leaderboard object only carries it.
			if (hero.kittensSacrificed == 0)
			{
				string id = "RoomsCleared_KittensSacrificed0_Punishments0";
				ILeaderboard leaderboard = Social.CreateLeaderboard();
				leaderboard.id = id;
				Debug.Log("Submitting high score...");
				Social.ReportScore((long)(hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 2), id, new Action<bool>(this.ProcessResponse));
				return;
			}
		}
	}

	public void SubmitChallengeScoreToIosLeaderboard()
	{
		ChallengeManager challengeManager = ChallengeManager.Get();
		// Daily challenges are never reported here.
		if (challengeManager.currentChallenge.type != ChallengeType.Daily)
		{
			string iosLeaderboardID = challengeManager.currentChallenge.iosLeaderboardID;
			ILeaderboard leaderboard = Social.CreateLeaderboard();
			leaderboard.id = iosLeaderboardID;
			Debug.Log("Submitting Challenge score...");
			Social.ReportScore((long)challengeManager.currentChallenge.highestRoomReached, iosLeaderboardID, new Action<bool>(this.ProcessResponse));
		}
	}

	public void ProcessResponse(bool success)
	{
		if (success)
		{
			Debug.Log("High score submitted okay.");
		}
		else
		{
			Debug.LogWarning("High score was not submitted.");
		}
		// The object is destroyed on failure as well as on success.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
