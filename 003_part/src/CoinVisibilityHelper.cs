/*
 * Keeps a sparkle particle object active only while this object's sprite is on screen. It checks
 * once at start, then follows the visibility callbacks.
 */
using UnityEngine;

public class CoinVisibilityHelper : MonoBehaviour 
{
	public ParticleSystem sparkles;

	public void Start () {
		if (GetComponent<SpriteRenderer>().isVisible == false) {
			sparkles.gameObject.SetActive (false);
		}
	}

	public void OnBecameVisible () {
		sparkles.gameObject.SetActive (true);
	}

	public void OnBecameInvisible () {
		sparkles.gameObject.SetActive (false);
	}
}
