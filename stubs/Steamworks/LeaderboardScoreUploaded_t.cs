// Stand-in for Steamworks.LeaderboardScoreUploaded_t (platform service wrapper, not available here).
namespace Steamworks
{
	public struct LeaderboardScoreUploaded_t
	{
		public byte m_bSuccess;
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public int m_nScore;
	}
}
