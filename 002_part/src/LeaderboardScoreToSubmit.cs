/*
 * Pairs a leaderboard index with a score; the index stays -1 until it is set.
 */
using UnityEngine;

public class LeaderboardScoreToSubmit
{
	public int leaderboardIndex = -1;
	public int score = 0;

}
