/*
 * Tilts the hero's neck during a flinch and eases it back afterwards. Flinch sets the tilt and
 * schedules StopFlinching after a passives-reduced 0.3 seconds. StopFlinching re-enables the
 * component, whose LateUpdate smooths the neck from 16.4 to 0 degrees over 0.3 seconds and then
 * disables it again.
 */
using UnityEngine;

public class HeroIsFlinching : MonoBehaviour
{
	public Hero hero;
	public GameObject neck;
	public bool isFlinching;
	public float healthyStartTime;
	public float healthyEndTime;

	public void Flinch ()
	{
		hero.isFlinching = true;
		
		GetComponent<HeroIsFlinching>().enabled = false;
		
		var euler = neck.transform.localEulerAngles;
		euler.z = 16.4f;
		neck.transform.localEulerAngles = euler;
		
		// Clears a pending StopFlinching so a repeated flinch restarts the timer instead of ending
		// early.
		CancelInvoke();
		Invoke("StopFlinching", hero.passives.GetReducedStunDuration(0.3f));

		hero.interactionText.gameObject.SetActive(false);
	}

	public void StopFlinching ()
	{
		hero.isFlinching = false;
		
		healthyStartTime = Time.time;
		healthyEndTime = healthyStartTime + 0.3f;
		
		GetComponent<HeroIsFlinching>().enabled = true;
	}

	public void LateUpdate ()
	{
		var percent = (Time.time - healthyStartTime) / 0.3f;

		var euler = neck.transform.localEulerAngles;
		// Half way, 0.15 seconds in, SmoothStep gives 8.2 degrees; Mathf.SmoothStep clamps the
		// percent to the range 0–1.
		euler.z = Mathf.SmoothStep(16.4f, 0, percent);
		neck.transform.localEulerAngles = euler;
		
		if (Time.time >= healthyEndTime)
		{
			var euler2 = neck.transform.localEulerAngles;
			euler2.z = 0;
			neck.transform.localEulerAngles = euler2;
			
			GetComponent<HeroIsFlinching>().enabled = false;
		}
	}
}
