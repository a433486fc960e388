/*
 * Plays the landing sound on the frame the hero's vertical velocity becomes exactly 0 after a
 * previous-frame fall speed of at least 2. It stays silent if HeroIsWalking is enabled or the
 * black overlay is active.
 */
using UnityEngine;

public class HeroFeetLandingSound : MonoBehaviour
{
	public Hero hero;
	
	public Vector2 previousVelocity;
	public AudioSource landingSound;

	public void Update()
	{
		if(this.hero.GetComponent<Rigidbody2D>().velocity.y == 0 && this.previousVelocity.y <= -2.0f && !this.hero.GetComponent<HeroIsWalking>().enabled && !this.hero.ui.bigBlackScreenOverlay.gameObject.activeSelf)
		{
			this.hero.ui.vm.PlaySoundEffect(this.landingSound);
		}
		
		this.previousVelocity = this.hero.GetComponent<Rigidbody2D>().velocity;
	}
}
