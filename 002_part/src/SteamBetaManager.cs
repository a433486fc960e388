using UnityEngine;

/// <summary>
/// Present only in beta builds; while Global is set, leaderboard scores are dropped.
/// </summary>
public class SteamBetaManager : MonoBehaviour
{
	public static SteamBetaManager Global;

	public void Awake()
	{
		Global = GetComponent<SteamBetaManager>();
	}
}
