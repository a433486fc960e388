/*
 * Keeps its GameObject alive across scene loads from Awake on.
 */
using System;
using UnityEngine;

public class PersistentContainer : MonoBehaviour
{
	
	public PersistentContainer(){}
	public void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}
}
