/*
 * Spark effect that destroys its own game object 0.4 seconds after it wakes.
 */
using UnityEngine;

public class AxeSolidHitSparks : MonoBehaviour 
{
	public void Awake () {
		Invoke ("DestroyThis", 0.4f);
	}

	public void DestroyThis () {
		Destroy (gameObject);
	}
}
