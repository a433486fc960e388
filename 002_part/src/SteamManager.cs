using UnityEngine;

/// <summary>
/// The scene object tagged "SteamManager". No Steam client runs here, so the API is never
/// initialised and nothing is ever submitted through it.
/// </summary>
public class SteamManager : MonoBehaviour
{
	public static bool Initialized
	{
		get { return false; }
	}
}
