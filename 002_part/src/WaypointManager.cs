/*
 * Holds two waypoint endpoints, A and B, each paired with a room.
 */
using UnityEngine;
 
public class WaypointManager : MonoBehaviour {
	public Waypoint waypointA;
	public LevelCreatorRoom roomA;
	
	public Waypoint waypointB;
	public LevelCreatorRoom roomB;
}
