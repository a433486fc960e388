// Stand-in for Steamworks.LeaderboardScoreUploaded_t (platform service wrapper, not available here).
namespace Steamworks
{
	public struct LeaderboardScoreUploaded_t
	{
		public byte m_bSuccess;
		public int m_nScore;
	}
}
