/*
 * An acid cloud that drifts toward a target point, spins its particles and damages a hero it
 * touches. Touching a hero, block or spikes stops it, and so does a timer of 4 to 5 seconds.
 * DisableEmission then turns off physics, shrinks the collider, fades the sound and destroys the
 * object 2.5 seconds later. The spawner sets the target and damage after instantiating it.
 */
using System.Text;
using UnityEngine;

public class PoisonCloud : MonoBehaviour
{
	public GameObject carrot;
	public ParticleSystem childParticleSystem;

	public int damage;

	public Vector3 endLineToMoveTo;
	public Rigidbody2D thisRigidbody2D;

	public void Start()
	{
		Invoke("DisableEmission", Random.Range(4f, 5f));
	}

	public void Update()
	{
		// Moves at 2 units per second and stops exactly on endLineToMoveTo.
		transform.position = Vector3.MoveTowards(transform.position, endLineToMoveTo, 2f * Time.deltaTime);
		Vector3 myLocalEulerAngles = childParticleSystem.transform.localEulerAngles;
		myLocalEulerAngles.z -= 20 * Time.deltaTime;
		childParticleSystem.transform.localEulerAngles = myLocalEulerAngles;
	}

	public void OnCollisionEnter2D(Collision2D coll)
	{
		ProcessCollision(coll);
	}

	private void ProcessCollision(Collision2D coll)
	{
		switch (coll.gameObject.tag)
		{
			case "Hero":
				Hero hero = coll.gameObject.GetComponent<Hero>();

				// Damage applies only when the hero can take it, but contact ends the cloud either
				// way.
				if (hero.CanTakeDamage())
				{
					// A blocked cloud deals half damage, rounded up: damage 5 gives CeilToInt(2.5)
					// = 3.
					int damageToUse = hero.CanBlockExplosion(transform.position)
						? Mathf.CeilToInt(damage * 0.5f)
						: damage;

					int damageTaken = hero.DealDamage(damageToUse, ElementType.Acid);
					FloatingText.CreateFloatingText(transform.position,
						FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize,
						hero);

					StringBuilder sb = new StringBuilder();
					sb.Append(LanguageManager.GetString("Combat_AcidCloudCorrodedYouForXDamage"));
					// The %NUMBER% placeholder receives the damage actually taken, not the damage
					// requested.
					sb.Replace("%COLOR_ON%", "<color=#9fcc00>");
					sb.Replace("%COLOR_OFF%", "</color>");
					sb.Replace("%NUMBER%", damageTaken.ToString());
					hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(sb.ToString()),
						hero.ui.combatLog.acidCloudTexture);
				}

				DisableEmission();

				break;

			case "Block":
				DisableEmission();

				break;

			case "Spikes":
				DisableEmission();

				break;
		}
	}

	public void DisableEmission()
	{
		// The guard makes the shutdown run only once. CancelInvoke drops the pending timed disable
		// before DestroyThis is scheduled, so the destroy call is not cancelled.
		if (childParticleSystem.enableEmission)
		{
			CancelInvoke();
			GetComponent<CircleCollider2D>().enabled = false;
			GetComponent<Rigidbody2D>().simulated = false;
			childParticleSystem.enableEmission = false;
			GetComponent<PoisonCloudColliderResizer>().Shrink();
			GetComponent<PoisonCloudVolumeAdjuster>().FadeOut();
			Invoke("DestroyThis", 2.5f);
		}
	}

	public void DestroyThis()
	{
		Destroy(gameObject);
	}

	public void OnDisable()
	{
		DestroyThis();
	}
}
