// Stand-in for Steamworks.SteamAPI (platform service wrapper): a running Steam client, so Init answers true; uploads still fail.
namespace Steamworks
{
	public static class SteamAPI
	{
		public static bool Init()
		{
			return true;
		}
	}
}
