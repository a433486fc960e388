/*
 * Copies the shield's world position every LateUpdate from a separate container found by the
 * SHIELD_COLLIDERS tag, mirroring x scale and rotation to match the hero's facing.
 */
using UnityEngine;

public class ShieldCollider : MonoBehaviour
{
	public Shield shield;

	public void Awake ()
	{
		transform.parent = GameObject.FindWithTag("SHIELD_COLLIDERS").transform;
	}
	
	public void LateUpdate ()
	{
		UpdatePosition();
	}
	
	public void UpdatePosition ()
	{
		// position
		transform.position = shield.transform.position;

		// flip
		Vector3 tempScale = transform.localScale;
		tempScale.x = (shield.hero.transform.localScale.x >= 0)? 1f : -1;
		transform.localScale = tempScale;

		// flip rotation
		transform.localEulerAngles = (shield.hero.transform.localScale.x >= 0)? shield.transform.localEulerAngles : -shield.transform.localEulerAngles;
	}
}
