/*
 * Tilts the smoke to -90 degrees about local X on Awake and destroys it 1.5 seconds later.
 */
using System;
using UnityEngine;

public class KatanaSmoke : MonoBehaviour
{
	public KatanaSmoke(){}
	public void Awake()
	{
		Vector3 localEulerAngles = base.transform.localEulerAngles;
		localEulerAngles.x = -90f;
		base.transform.localEulerAngles = localEulerAngles;

		Invoke("DestroyThis", 1.5f);
	}
	
	public void DestroyThis()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
