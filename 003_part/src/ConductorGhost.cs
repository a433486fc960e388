/*
 * Removes its own game object three seconds after it starts.
 */
using UnityEngine;

public class ConductorGhost : MonoBehaviour 
{
	public void Start () {
		Invoke ("DestroyGameObject", 3);
	}


	public void DestroyGameObject () {
		Destroy (gameObject);
	}

}
