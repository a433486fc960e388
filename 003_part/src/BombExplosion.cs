/*
 * Explosion effect that plays its sound once at its position and removes itself after 0.4 seconds.
 */
using UnityEngine;

public class BombExplosion : MonoBehaviour 
{
	public AudioClip explosionSound;

	public void Start () {
		AudioSource.PlayClipAtPoint (explosionSound, transform.position);
		Invoke ("DestroyExplosion" ,0.4f);
	}

	public void DestroyExplosion () {
		Destroy (gameObject);
	}
}
