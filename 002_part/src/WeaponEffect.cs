using UnityEngine;

/// <summary>
/// Keeps an effect at unit scale and no rotation while staying under its parent.
/// </summary>
public class WeaponEffect : MonoBehaviour {
	public Transform origParent;
	
	void Awake() {
		origParent = transform.parent;
	}
	
	void LateUpdate() {
		// Detaching first makes scale and rotation apply in world terms before reattaching.
		transform.parent = null;
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;
		transform.parent = origParent;
	}
}
