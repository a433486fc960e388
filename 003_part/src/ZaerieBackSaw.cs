/*
 * Spins the sprite around z at spinSpeed degrees per second, but only while it is visible.
 */
using UnityEngine;

public class ZaerieBackSaw : MonoBehaviour 
{
	public SpriteRenderer sr;
	public float spinSpeed;

	public void Update () {
		if (sr.isVisible == true) {
			sr.transform.Rotate (new Vector3 (0, 0, spinSpeed * Time.deltaTime));
		}
	}
}
