/*
 * Bobs chest contents between local y 1.7 and 1.8 in repeating 2-second smooth steps. Each time
 * the timer ends, it restarts the timer and swaps direction. SetMovement must run before Update,
 * because Update reads ssh.
 */
using UnityEngine;

public class TreasureChestContents : MonoBehaviour 
{
	public SmoothStepHelper ssh;
	public bool movingUp;
	public float yA;
	public float yB;

	public bool containsShield;
	public bool containsOutfit;
	public bool containsHeadgear;
	public float yOffset;

	public void SetMovement () {
		ssh = SmoothStepHelper.CreateWithDuration (2);
		if (movingUp == true) {
			yA = 1.7f;
			yB = 1.8f;
			movingUp = false;
		}
		else {
			yA = 1.8f;
			yB = 1.7f;
			movingUp = true;
		}
		if (GetComponent<TreasureChestContents>().enabled == false) {
			GetComponent<TreasureChestContents>().enabled = true;
		}
	}

	public void Update () {
		Vector3 tempLoc = transform.localPosition;
		tempLoc.y = Mathf.SmoothStep (yA, yB, ssh.GetPercentage());
		transform.localPosition = tempLoc;

		// Shields sit 2.3 lower and outfits 1.5 lower; a shield wins if both flags are set, and
		// yOffset is added for every item. For example, a shield at the midpoint sits at 1.75 −
		// 2.3 + yOffset.
		if (containsShield == true) {
			Vector3 tempLoc2 = transform.localPosition;
			tempLoc2.y -= 2.3f;
			transform.localPosition = tempLoc2;
		}
		else if (containsOutfit == true) {
			Vector3 tempLoc2 = transform.localPosition;
			tempLoc2.y -= 1.5f;
			transform.localPosition = tempLoc2;
		}
		Vector3 tempLoc3 = transform.localPosition;
		tempLoc3.y += yOffset;
		transform.localPosition = tempLoc3;

		if (ssh.IsDone() == true) {
			SetMovement ();
		}
	}
}
