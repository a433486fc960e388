/*
 * Runs a burn-then-fade sequence on a particle object. Engulf shows it and schedules DouseFlames 5
 * to 8 seconds later, which stops emission, saves the rate and starts a second 5 to 8 second
 * timer. Update, turned on by DouseFlames after ssh exists, eases the emission rate to zero, then
 * schedules removal 0.7 seconds later.
 */
using System;
using UnityEngine;

public class GibOnFire : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public float origEmissionRate;
	public static Color charredColor = new Color(0.4706f, 0.4f, 0.4f, 1f);
	
	public GibOnFire(){}
	public void Engulf()
	{
		gameObject.SetActive(true);
		Invoke("DouseFlames", UnityEngine.Random.Range(5f, 8f));
		GetComponent<GibOnFire>().enabled = (false);
	}

	public void DouseFlames()
	{
		GetComponent<ParticleSystem>().enableEmission = (false);
		origEmissionRate = GetComponent<ParticleSystem>().emissionRate;

		ssh = SmoothStepHelper.CreateWithDuration(UnityEngine.Random.Range(5f, 8f));

		enabled = (true);
	}

	public void DestroyThis()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public void Update()
	{
		GetComponent<ParticleSystem>().emissionRate = Mathf.RoundToInt(Mathf.SmoothStep(origEmissionRate, 0f, ssh.GetPercentage()));

		if(Time.time >= ssh.endTime)
		{
			Invoke("DestroyThis", 0.7f);
			GetComponent<GibOnFire>().enabled = (false);
		}
	}
}
