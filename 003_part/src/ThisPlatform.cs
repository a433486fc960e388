using UnityEngine;

public class ThisPlatform : MonoBehaviour
{
	/// <summary>
	/// Both checks always return false here.
	/// </summary>
	public static bool IsWiiU {
		get {
			return false;
		}
	}

	public static bool IsXboxOne {
		get {
			return false;
		}
	}
}
