// Stand-in for Steamworks.SteamUserStats (platform service wrapper, not available here).
namespace Steamworks
{
	public static class SteamUserStats
	{
		// No platform service here: nothing is sent and the call handle is invalid.
		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			return SteamAPICall_t.Invalid;
		}
	}
}
