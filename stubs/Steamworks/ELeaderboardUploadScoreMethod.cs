// Stand-in for Steamworks.ELeaderboardUploadScoreMethod (platform service wrapper, not available here).
namespace Steamworks
{
	public enum ELeaderboardUploadScoreMethod
	{
		k_ELeaderboardUploadScoreMethodKeepBest
	}
}
