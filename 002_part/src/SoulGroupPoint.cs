/*
 * Keeps this point at its starting offset from the hero every frame. When the hero's x scale is
 * negative, the x offset is made positive and z is set to zero.
 */
using UnityEngine;

public class SoulGroupPoint : MonoBehaviour {
	public Hero hero;
	public Vector3 origLocalPos;
	public AudioSource goingToDoorSound;

	public void Start() {
		origLocalPos = transform.localPosition;
	}

	public void Update() {
		if (hero.transform.localScale.x >= 0f) {
			transform.position = hero.transform.position + origLocalPos;
		} else {
			transform.position = hero.transform.position + new Vector3(Mathf.Abs(origLocalPos.x), origLocalPos.y, 0f);
		}
	}
}
