/*
 * Swings the parent's local rotation between two fixed z angles, easing each swing, while the
 * sprite is visible. Start captures both end rotations, then ChangeDirection and Update ping-pong,
 * flipping movingUp whenever the helper finishes.
 */
using UnityEngine;

public class RhinoCatTail : MonoBehaviour {

	public SmoothStepHelper ssh;
	public float duration;
	public bool movingUp;
	public Quaternion qUp;
	public Quaternion qDown;

	public void Start () {
		Vector3 localEuler = transform.parent.localEulerAngles;
		localEuler.z = 24.38f;
		transform.parent.localEulerAngles = localEuler;
		// The angle is set and read back as a quaternion so that Lerp can blend between the two
		// end rotations.
		qDown = transform.parent.localRotation;

		Vector3 localEuler1 = transform.parent.localEulerAngles;
		localEuler1.z = -17.7f;
		transform.parent.localEulerAngles = localEuler1;
		// The parent is left at the up angle when the first swing begins.
		qUp = transform.parent.localRotation;

		ChangeDirection();

		if (!GetComponent<SpriteRenderer>().isVisible) { GetComponent<RhinoCatTail>().enabled = false; return; }
	}

	public void ChangeDirection() {
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		movingUp = movingUp ? false : true;
	}

	public void Update () {
		if (movingUp) {
			transform.parent.localRotation = Quaternion.Lerp(qDown, qUp, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
		} else {
			transform.parent.localRotation = Quaternion.Lerp(qUp, qDown, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
		}
		if (ssh.IsDone()) { ChangeDirection(); }
	}

	public void OnBecameInvisible() {
		GetComponent<RhinoCatTail>().enabled = false;
	}

	public void OnBecameVisible() {
		// The boss is looked up on the grandparent, because the parent is the pivot that rotates.
		RhinoCatBoss bossScript = transform.parent.parent.GetComponent<RhinoCatBoss>();
		if (bossScript == null || bossScript.isAlive) { GetComponent<RhinoCatTail>().enabled = true; }
	}
}
