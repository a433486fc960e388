/*
 * Keeps a room's decal list limited to decals a camera can see: becoming visible adds this decal
 * once, and becoming invisible removes it. Neither happens once fading starts or while no room is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;

public class Decal : MonoBehaviour {

	public Decal thisDecal;
	public LevelCreatorRoom room;
	public bool isFadingOut;

	public void Init (LevelCreatorRoom newRoom) {
		this.room = newRoom;
		this.thisDecal.enabled = true;
	}

	public void FadeOut() {
		// Set before the fader is added, so later visibility callbacks leave the room list alone.
		isFadingOut = true;
		gameObject.AddComponent<DecalFader>();
	}

	public void OnBecameVisible() {
		if (!isFadingOut && (room != null)) {
			if (!room.decals.Contains (thisDecal)) {
				room.decals.Add(thisDecal);
			}
		}
	}

	public void OnBecameInvisible() {
		if (!isFadingOut && (room != null)) {
			if (room.decals.Contains (thisDecal)) {
				room.decals.Remove (thisDecal);
			}
		}
	}
}
