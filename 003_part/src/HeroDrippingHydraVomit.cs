/*
 * Turns particle emission on for three seconds per StartDripping call; CancelInvoke first drops
 * any pending StopDripping, so a repeat call restarts the full window.
 */
using UnityEngine;

public class HeroDrippingHydraVomit : MonoBehaviour
{
	public HeroDrippingHydraVomit(){}
	public void StartDripping()
	{
		CancelInvoke();

		GetComponent<ParticleSystem>().enableEmission = (true);
		Invoke("StopDripping", 3f);
	}
	
	public void StopDripping()
	{
		GetComponent<ParticleSystem>().enableEmission = (false);
	}
}
