/*
 * Holds a scene singleton of shared game settings and platform flags. Awake keeps the first
 * instance as Global and destroys the GameObject of any later one. The platform properties return
 * a fixed false, and CurrentRoom forwards to LevelCreator.Global.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	public static Game Global;


	[Header("Simplified Chinese Font")]
	public Font simplifiedChineseFont;



	// CloudKit (iCloud)
	[Header("iCloud")]
	public string iCloudDataVersion;

	#region Properties
	public string iCloudDataContainerName
	{
		// The container name changes with iCloudDataVersion, so each data version uses a separate
		// container.
		get { return "TallowmereData_" + iCloudDataVersion; }
	}

	public static bool IsSignedIntoGameCenter
	{
		get {
			return false;
		}
	}

	public static bool IsTvOS
	{
		get { return false; }
	}

	public static bool IsJump
	{
		get { return false; }
	}

	public LevelCreatorRoom CurrentRoom {
        get { return LevelCreator.Global.CurrentRoom; }
    }
	#endregion

	[Header("T2")]
	public bool useItemLevels;
	public bool useMonsterLevels;

	[Header("Non-allocs")]
	public Collider2D[] nonAllocColliders = new Collider2D[50]; // this will auto-fill with null's of course, you can't initialize it with values

	void Awake ()
	{
		if (Global == null) {																			// First time?
			Global = this;
		} else {																					// Not first time? Self-destruct.
			// Destroying the whole GameObject also removes every other component on the duplicate.
			Destroy (gameObject);
		}
	}

	public static KeyCode GetReturnKeyCode ()
	{
		return KeyCode.Return;
	}


    public static int MaxDecalNotches
    {
        get { return 10; }
    }
}
