/*
 * Pins a shadow to a fixed world y on every late update. Once detached from its parent, it follows
 * the original parent's x. It destroys itself when that original parent is gone.
 */
using UnityEngine;

public class Shadow : MonoBehaviour 
{
	public float y;
	public bool detach;

	public Transform origParent;

	public void Awake () {
		origParent = transform.parent;
		if (detach == true) {
			transform.parent = null;
		}
	}

	public void LateUpdate () {
		Vector3 tempLoc = transform.position;
		tempLoc.y = y;
		transform.position = tempLoc;

		if (transform.parent == null) {
			if (origParent != null) {
				Vector3 betterLoc = transform.position;
				betterLoc.x = origParent.position.x;
				transform.position = betterLoc;
			}
			else {
				Destroy (gameObject);
			}
		}
	}
}
