/*
 * On any 2D trigger contact, spawns explosionPrefab at its position and destroys itself.
 */
using System;
using UnityEngine;

public class Molotov : MonoBehaviour
{
	public GameObject explosionPrefab;

	public Molotov(){}
	public void OnTriggerEnter2D()
	{
		UnityEngine.Object.Instantiate(explosionPrefab, base.transform.position, Quaternion.identity);
		UnityEngine.Object.Destroy(gameObject);
	}
}
