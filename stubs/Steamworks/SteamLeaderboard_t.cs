// Stand-in for Steamworks.SteamLeaderboard_t (platform service wrapper, not available here).
namespace Steamworks
{
	public struct SteamLeaderboard_t
	{
	}
}
