/*
 * Blinks particle emission on and off every second, starting after a random 0 to 1 second delay so
 * several copies fall out of step.
 */
using System;
using UnityEngine;

public class HydraNostril : MonoBehaviour
{
	public HydraNostril(){}
	public void Awake()
	{
		Invoke("ToggleParticles", UnityEngine.Random.Range(0f, 1f));
	}

	public void ToggleParticles()
	{
		ParticleSystem particleSystem = GetComponent<ParticleSystem>();
		particleSystem.enableEmission = !particleSystem.enableEmission;

		Invoke("ToggleParticles", 1f);
	}
}
