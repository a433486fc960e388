// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (Unity engine, not available here).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILeaderboard
	{
		string id { get; set; }
	}
}

namespace UnityEngine
{
	// No social platform is signed in here: every report calls back with false.
	public static class Social
	{
		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
		}

		public static ILeaderboard CreateLeaderboard()
		{
			return new Leaderboard();
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			callback?.Invoke(false);
		}
	}
}
