/*
 * Destroys its own game object six seconds after it starts.
 */
using UnityEngine;

public class BloodSpout : MonoBehaviour 
{
	public void Start () {
		Invoke ("DestroyThis", 6);
	}

	public void DestroyThis () {
		Destroy (gameObject);
	}
}
