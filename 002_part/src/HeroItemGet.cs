/*
 * Puts the hero into an item-get pose and back again. DoGetPose turns off the neck component,
 * hides the equipped item, sets fixed neck and arm angles, plays the sound, starts the rays and
 * shows the gradient and sunburst. It then enables this component, so Update spins the sunburst.
 * ReturnToNormal undoes each of those steps and disables the component, which stops the spin.
 */
using UnityEngine;

public class HeroItemGet : MonoBehaviour
{
	public Hero hero;

	public CreatureNeck neck;

	public GameObject rightArm;

	public GameObject leftArm;

	public AudioSource getSound;

	public ParticleSystem rays;

	public SpriteRenderer sunburst;

	/// <summary>
	/// Degrees per second about z; Update multiplies it by deltaTime.
	/// </summary>
	public float sunburstRotatationSpeed;

	public SpriteRenderer circleGradient;

	public void DoGetPose()
	{
		this.neck.enabled = false;

		this.hero.inventory.equippedItem.gameObject.SetActive(false);

		Vector3 neckAngles = this.neck.transform.localEulerAngles;
		neckAngles.z = 9.24f;
		this.neck.transform.localEulerAngles = neckAngles;
		Vector3 rightArmAngles = this.rightArm.transform.localEulerAngles;
		rightArmAngles.z = 190.7f;
		this.rightArm.transform.localEulerAngles = rightArmAngles;
		Vector3 leftArmAngles = this.leftArm.transform.localEulerAngles;
		leftArmAngles.z = 165.1f;
		this.leftArm.transform.localEulerAngles = leftArmAngles;
		// The y scale is forced to 1 whatever it was before, so an arm scaled to -1 is restored to
		// 1 while posed.
		Vector3 rightArmScale = this.rightArm.transform.localScale;
		rightArmScale.y = 1f;
		this.rightArm.transform.localScale = rightArmScale;
		Vector3 leftArmScale = this.leftArm.transform.localScale;
		leftArmScale.y = 1f;
		this.leftArm.transform.localScale = leftArmScale;
		this.hero.ui.vm.PlaySoundEffect(this.getSound);
		this.rays.enableEmission = true;
		this.circleGradient.gameObject.SetActive(true);
		this.sunburst.gameObject.SetActive(true);
		// Enabling the component is what lets Update start turning the sunburst.
		base.GetComponent<HeroItemGet>().enabled = true;
	}

	public void Update()
	{
		this.sunburst.transform.Rotate(0f, 0f, this.sunburstRotatationSpeed * Time.deltaTime);
	}

	public void ReturnToNormal()
	{
		this.neck.enabled = true;

		this.hero.inventory.equippedItem.gameObject.SetActive(true);

		this.rays.enableEmission = false;
		// Clear removes the rays already emitted, so they vanish at once instead of living out
		// their lifetimes.
		this.rays.Clear();
		this.circleGradient.gameObject.SetActive(false);
		this.sunburst.gameObject.SetActive(false);
		base.GetComponent<HeroItemGet>().enabled = false;
	}
}
