using UnityEngine;
using Steamworks;

/// <summary>
/// The scene object tagged "SteamManager". It starts the Steam API on Awake, and Initialized answers
/// whether that worked.
/// </summary>
public class SteamManager : MonoBehaviour
{
	private static SteamManager instance;
	private bool initialized;

	public static bool Initialized
	{
		get { return instance != null && instance.initialized; }
	}

	public void Awake()
	{
		instance = this;
		initialized = SteamAPI.Init();
	}
}
