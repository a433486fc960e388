using UnityEngine;

/// <summary>
/// Acid spat by a hydra head. It flies in a straight line toward where the hero stood when it was
/// spat; a hero it hits is hurt (halved by a blocking shield) and left dripping, and a block stops
/// it.
/// </summary>
public class HydraVomit : MonoBehaviour
{
	public Hero hero;
	public int damage;
	public float speed = 9f;
	public Vector3 direction;
	public bool hasHitSomething;

	public void Init(Hero newHero)
	{
		hero = newHero;
		direction = (hero.transform.position - transform.position).normalized;
		hasHitSomething = false;
		// Vomit that hits nothing is cleared after ten seconds.
		Invoke("DestroyThis", 10f);
	}

	public void Update()
	{
		transform.position += direction * speed * Time.deltaTime;
	}

	public void OnTriggerEnter2D(Collider2D coll)
	{
		if (hasHitSomething)
			return;

		if (coll.gameObject.CompareTag("Hero"))
		{
			hasHitSomething = true;
			Hero hitHero = coll.gameObject.GetComponent<Hero>();
			if (hitHero.CanTakeDamage())
			{
				int damageTaken = hitHero.DealDamage(hitHero.CanBlockExplosion(transform.position) ? Mathf.CeilToInt(damage * 0.5f) : damage, ElementType.Acid);
				FloatingText.CreateFloatingText(hitHero.transform.position, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, hitHero);
				hitHero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("The <color=" + Hydra.fontColor + ">" + LanguageManager.GetString("Character_Hydra") + "</color>'s vomit hit you for " + damageTaken + " damage."), hitHero.ui.combatLog.hydraTexture, null, null);
				hitHero.GetComponentInChildren<HeroDrippingHydraVomit>().StartDripping();
			}
			DestroyThis();
		}
		else if (coll.gameObject.CompareTag("Block"))
		{
			hasHitSomething = true;
			DestroyThis();
		}
	}

	public void DestroyThis()
	{
		Destroy(gameObject);
	}
}
