using UnityEngine;

public class ShieldBlockSpark : MonoBehaviour 
{

	/// <summary>
	/// The spark removes itself after 0.3 seconds.
	/// </summary>
	public void Start () {
		Invoke ("DestroySpark", 0.3f);
	}

	public void DestroySpark () {
		Destroy (gameObject);
	}
}
