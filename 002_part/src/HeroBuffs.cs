/*
 * Ends the anti-stun potion buff once Time.time reaches its end time, clearing the flag and
 * stopping both ring particle emitters.
 */
using UnityEngine;

public class HeroBuffs : MonoBehaviour
{
	public Hero hero;
	
	public bool antiStunPotionEnabled;
	public float antiStunPotionEndTime;

	// Update is called once per frame
	public void Update()
	{
		if(Time.time >= this.antiStunPotionEndTime && this.antiStunPotionEnabled )
		{
			this.antiStunPotionEnabled = false;
			
			this.hero.antiStunRings.enableEmission = false;
			this.hero.antiStunRingFlakes.enableEmission = false;
		}
	}
}
