/*
 * A serializable interactive object holding a paired door and a room reference.
 */
using UnityEngine;
using System;

[Serializable]
public class Door : InteractiveObject
{
	public Door sisterDoor;
	public LevelCreatorRoom roomToCreate;
}
