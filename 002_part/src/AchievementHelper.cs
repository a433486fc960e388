using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The script on MyUI's achievementHelper object, which receives the achievement messages the game
/// sends there. Each earns the local achievement of that English title (the titles LanguageManager
/// localises) when a LocalAchievementManager is present. Leaderboard scores go to the Steam queue;
/// the Submit10..60RoomChallenge messages (no slot) and the rescue message have no receiver here.
/// </summary>
public class AchievementHelper : MonoBehaviour
{
	public void Reached10Rooms() { Earn("Room 10"); }
	public void Reached20Rooms() { Earn("Room 20"); }
	public void Reached30Rooms() { Earn("Room 30"); }
	public void Reached40Rooms() { Earn("Room 40"); }
	public void Reached50Rooms() { Earn("Room 50"); }
	public void Reached60Rooms() { Earn("Room 60"); }

	public void HydraSlain() { Earn("Hydra Slayer"); }
	public void HealPlease() { Earn("Heal Please"); }
	public void EmeraldDaggerBackstab() { Earn("Stealthy Backstab"); }
	public void FlagFetched() { Earn("Flag Fetcher"); }
	public void FlagRunner() { Earn("Flag Runner"); }

	public void LegendaryWeaponry() { Earn("Legendary Weaponry"); }
	public void MythicalWeaponry() { Earn("Mythical Weaponry"); }
	public void OtherworldlyWeaponry() { Earn("Otherworldly Weaponry"); }
	public void LegendaryShield() { Earn("Legendary Shieldbearer"); }
	public void MythicalShield() { Earn("Mythical Shieldbearer"); }
	public void OtherworldlyShield() { Earn("Otherworldly Shieldbearer"); }

	// Leaderboard slots: 0 standard, 1 monthly, 2..7 speedrun milestones 1..6, 8..32 the challenge's own.
	public void SubmitScoreToStandardLeaderboard(int rooms) { LeaderboardSubmissionHelper.AddScoreToSubmit(0, rooms); }
	public void SubmitScoreToMonthlyLeaderboard(int rooms) { LeaderboardSubmissionHelper.AddScoreToSubmit(1, rooms); }
	public void SubmitSpeedrunScore(List<int> milestoneAndSeconds) { LeaderboardSubmissionHelper.AddScoreToSubmit(milestoneAndSeconds[0] + 1, milestoneAndSeconds[1]); }
	public void SubmitScoreToChallengeLeaderboard(List<int> slotRoomAndPoints) { LeaderboardSubmissionHelper.AddScoreToSubmit(slotRoomAndPoints[0], slotRoomAndPoints[1]); }

	private void Earn(string englishTitle)
	{
		LocalAchievementManager localAchievementManager = LocalAchievementManager.Get();
		if (localAchievementManager != null)
		{
			localAchievementManager.EarnAchievement(englishTitle);
		}
	}
}
