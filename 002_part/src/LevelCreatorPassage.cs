/*
 * Plain data component for one passage out of a room: its side, the room it leads to, its paired
 * passage and how the hero arrives.
 */
using UnityEngine;

public class LevelCreatorPassage : MonoBehaviour
{
	public LevelCreatorPassageSide side;

	public LevelCreatorRoom nextRoom;

	public LevelCreatorPassage sisterPassage;

	public GameObject nextLevelContainer;

	public bool createSisterPassageFromPreviousRoom;

	public bool startLocked;

	public Vector2 heroSpawnVector;

	public PassageFadeToBlack fadeToBlack;

	public bool createElevator;
}
