/*
 * Component holding a list of rooms that together form one sequence.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelCreatorRoomSequence : MonoBehaviour
{
	public List<LevelCreatorRoom> rooms = new List<LevelCreatorRoom>();
}
