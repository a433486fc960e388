using UnityEngine;

/// <summary>
/// Holds the hero in an arms-up pose with rays and a sunburst until ReturnToNormal is called.
/// </summary>
public class HeroItemGet : MonoBehaviour
{
	public Hero hero;

	public CreatureNeck neck;

	public GameObject rightArm;

	public GameObject leftArm;

	public AudioSource getSound;

	public ParticleSystem rays;

	public SpriteRenderer sunburst;

	public float sunburstRotatationSpeed;

	public SpriteRenderer circleGradient;

	public void DoGetPose()
	{
		// The neck is disabled first, so the fixed angle set below is not overridden by its own
		// driving.
		this.neck.enabled = false;

		this.hero.inventory.equippedItem.gameObject.SetActive(false);

		Vector3 localEulerAngles = this.neck.transform.localEulerAngles;
		localEulerAngles.z = 9.24f;
		this.neck.transform.localEulerAngles = localEulerAngles;
		Vector3 localEulerAngles2 = this.rightArm.transform.localEulerAngles;
		localEulerAngles2.z = 190.7f;
		this.rightArm.transform.localEulerAngles = localEulerAngles2;
		Vector3 localEulerAngles3 = this.leftArm.transform.localEulerAngles;
		localEulerAngles3.z = 165.1f;
		this.leftArm.transform.localEulerAngles = localEulerAngles3;
		Vector3 localScale = this.rightArm.transform.localScale;
		// The y scale is forced to 1, presumably clearing any flipped arm scale, so both arms
		// point the same way.
		localScale.y = 1f;
		this.rightArm.transform.localScale = localScale;
		Vector3 localScale2 = this.leftArm.transform.localScale;
		localScale2.y = 1f;
		this.leftArm.transform.localScale = localScale2;
		this.hero.ui.vm.PlaySoundEffect(this.getSound);
		this.rays.enableEmission = true;
		this.circleGradient.gameObject.SetActive(true);
		this.sunburst.gameObject.SetActive(true);
		// Enabling this component starts Update, which spins the sunburst.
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
		// Clear removes rays already emitted, not only future ones.
		this.rays.Clear();
		this.circleGradient.gameObject.SetActive(false);
		this.sunburst.gameObject.SetActive(false);
		base.GetComponent<HeroItemGet>().enabled = false;
	}
}
