/*
 * From one second after Start, spawns an unrotated boltPrefab at its position every second.
 */
using System;
using UnityEngine;

public class Lifeless : MonoBehaviour
{
	public GameObject boltPrefab;

	public Lifeless(){}
	public void Start()
	{
		Invoke("Attack", 1f);
	}

	public void Attack()
	{
		UnityEngine.Object.Instantiate(boltPrefab, base.transform.position, Quaternion.identity);

		Invoke("Attack", 1f);
	}
}
