/*
 * Spins the hero one full turn about z each time the component is enabled, then resets the angle
 * and disables itself. The spin lasts 0.3 seconds shortened by the movement-speed gear bonus; a
 * blurValue of 0.2 gives 0.24 seconds.
 */
using UnityEngine;

public class HeroIsSpinning : MonoBehaviour
{
	public Hero hero;
	public SmoothStepHelper ssh;
	
	public void OnEnable ()
	{
		if (hero == null)
		{
			hero = GetComponent<Hero>();
		}
		
		var blurValue = hero.passives.gear_movementSpeed * 1 / 100;
		
		ssh = SmoothStepHelper.CreateWithDuration(0.3f * (1 - blurValue));
	}

	public void Update ()
	{
		var euler4 = transform.localEulerAngles;
		// A non-negative x scale spins to -360 degrees, and a flipped scale spins to +360.
		euler4.z = Mathf.SmoothStep(0, transform.localScale.x >= 0 ? -360 : 360, ssh.GetPercentage());
		transform.localEulerAngles = euler4;

		
		if (Time.time >= ssh.endTime)
		{
			var euler3 = transform.localEulerAngles;
			euler3.z = 0;
			transform.localEulerAngles = euler3;
			
			GetComponent<HeroIsSpinning>().enabled = false;
		}
	}
}
