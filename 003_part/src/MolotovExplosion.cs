/*
 * Removes the explosion object two seconds after Start.
 */
using System;
using UnityEngine;

public class MolotovExplosion : MonoBehaviour
{
	public MolotovExplosion(){}
	public void Start()
	{
		Invoke("DestroyExplosion", 2f);
	}
	
	public void DestroyExplosion()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
