/*
 * Records the object's local position at start in origLocalPosition.
 */
using UnityEngine;

public class SoulGroupSoul : MonoBehaviour 
{
	public Vector3 origLocalPosition;

	public void Start () {
		origLocalPosition = transform.localPosition;
	}
}
