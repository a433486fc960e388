/*
 * Keeps the object this is attached to alive across scene loads.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

}
