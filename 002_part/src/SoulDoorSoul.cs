/*
 * Links a door target to the old man whose keyhole, door and reactions SoulGroup drives.
 */
using UnityEngine;

[System.Serializable]
public class SoulDoorSoul : MonoBehaviour {
	public OldMan1 oldMan;
}
