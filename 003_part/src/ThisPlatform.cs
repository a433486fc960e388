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

	public static bool IsIOS {
		get {
			return false;
		}
	}

	public static bool IsTvOS {
		get {
			return Game.IsTvOS;
		}
	}

	/// <summary>
	/// Wii U and Xbox One keep their saves in a data class instead of on disk.
	/// </summary>
	public static bool StoresDataInDataClass {
		get {
			return IsWiiU || IsXboxOne;
		}
	}
}
