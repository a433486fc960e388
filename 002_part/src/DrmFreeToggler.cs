/*
 * Deactivates its own GameObject as soon as the component awakes.
 */
using UnityEngine;

public class DrmFreeToggler : MonoBehaviour
{
	void Awake()
	{
		this.gameObject.SetActive(false);
	}
}
