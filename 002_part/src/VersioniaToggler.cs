using UnityEngine;

/// <summary>
/// Hides its object as soon as it loads.
/// </summary>
public class VersioniaToggler : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
		this.gameObject.SetActive(false);
	}
}
