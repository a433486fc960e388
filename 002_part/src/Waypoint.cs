/*
 * Gives a waypoint's pattern a random rotation and mirror on start and caches the waypoint manager
 * and level creator from the hero. While a Hero-tagged collider is inside its trigger, it records
 * itself as waypoint B in the shared WaypointManager, together with the currently loaded room,
 * unless it is already A or B.
 */
using UnityEngine;
using System;
 
[System.Serializable]
public class Waypoint : InteractiveObject {
	public static float swirlDuration = 1.3f;
	public GameObject pattern;
	
	public WaypointManager waypointManager;
	public LevelCreator levelCreator;
	
	public Vector2 heroSpawnVector;
	
	public AudioSource arrivalSound;
	public AudioSource departureSound;
	
	public void Start() {	
		Hero hero = Hero.GetHero();
		
		// Give the pattern a random rotation
		Vector3 newRotation = pattern.transform.localEulerAngles;
		newRotation.z = UnityEngine.Random.Range(0f, 360f);
		pattern.transform.localEulerAngles = newRotation;
		
		// Give the pattern a random horizontal scale
		Vector3 newScale = pattern.transform.localScale;
		// Range with ints excludes the upper bound, so this picks 0 or 1, giving an even chance of
		// mirroring.
		newScale.x = ((UnityEngine.Random.Range(0, 2) != 0) ? -1 : 1);
		pattern.transform.localScale = newScale;
		
		// Store these managers locally
		waypointManager = hero.ui.GetComponent<WaypointManager>();
		levelCreator = hero.levelCreator;
    }
    
	/// <summary>
	/// Stay as well as Enter lets a hero already standing here claim B once A or B changes.
	/// </summary>
	void OnTriggerStay2D(Collider2D coll) {
		ProcessTrigger(coll);
	}
	
	public void OnTriggerEnter2D(Collider2D coll) {
		ProcessTrigger(coll);
	}
	
	private void ProcessTrigger(Collider2D coll) {
		if (coll.gameObject.CompareTag("Hero")) {
			// If I'm listed as neither waypoint A nor waypoint B
			Waypoint myWaypoint = (Waypoint)GetComponent(typeof(Waypoint));
			if (waypointManager.waypointA != myWaypoint && waypointManager.waypointB != myWaypoint) {
				waypointManager.waypointB = myWaypoint;
				// The room is the level currently loaded in levelCreator.
				waypointManager.roomB = levelCreator.currentLevelContainer.GetComponent<LevelCreatorRoom>();
			}
		}
	}
}
