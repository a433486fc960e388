using UnityEngine;

/// <summary>
/// Hides its object as soon as it loads.
/// </summary>
public class iOSToggler : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		this.gameObject.SetActive(false);
	}
}
