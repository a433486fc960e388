/*
 * Destroys its own GameObject one second after Start by scheduling DestroyThis.
 */
using System;
using UnityEngine;

public class HeartPickup : MonoBehaviour
{
	public HeartPickup(){}
	public void Start()
	{
		Invoke("DestroyThis", 1f);
	}
	
	public void DestroyThis()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
