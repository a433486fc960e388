using UnityEngine;

/// <summary>
/// A pooled heart pickup. A hero who touches it recovers a fifth of their max health; a super heart
/// restores every living hero to full. Picked-up hearts return to the pool.
/// </summary>
public class Heart : MonoBehaviour
{
	public static string fontColor = "#ff5a5a";
	public static string healingFontColor = "#24ec2e";

	public CircleCollider2D physicalCircleCollider;
	public bool isSuperHeart;
	public bool hasBeenPickedUp;
	public Hero hero;
	public AudioSource pickupSound;
	public GameObject pickupEffectPrefab;

	public void Init(Hero newHero)
	{
		hero = newHero;
		// A reused heart starts as a plain one; GiveSuperHeart sets the flag after Init.
		isSuperHeart = false;
		hasBeenPickedUp = false;
		physicalCircleCollider.enabled = true;
		hero.levelCreator.AddToCurrentLevel(gameObject);
		gameObject.SetActive(true);
	}

	public void OnTriggerEnter2D(Collider2D coll)
	{
		ProcessTrigger(coll);
	}

	/// <summary>
	/// Stay rechecks, so a hero who was at full health on entry picks the heart up once hurt.
	/// </summary>
	public void OnTriggerStay2D(Collider2D coll)
	{
		ProcessTrigger(coll);
	}

	public void ProcessTrigger(Collider2D coll)
	{
		if (hasBeenPickedUp || !coll.gameObject.CompareTag("Hero"))
			return;

		Hero touchingHero = coll.gameObject.GetComponent<Hero>();
		// A plain heart is left lying while the hero who touches it is dead or at full health.
		if (!isSuperHeart && (!touchingHero.isAlive || touchingHero.health >= touchingHero.maxHealth))
			return;

		hasBeenPickedUp = true;
		hero = touchingHero;
		if (isSuperHeart)
		{
			foreach (Hero h in hero.ui.gameInfo.heroes)
			{
				if (h.isAlive)
					HealHero(h, h.maxHealth - h.health);
			}
		}
		else
		{
			// A fifth of max health rounded up, never more than is missing: max 110 heals up to 22.
			HealHero(hero, Mathf.Min(Mathf.CeilToInt(hero.maxHealth * 0.2f), hero.maxHealth - hero.health));
		}

		hero.ui.vm.PlaySoundEffect(pickupSound);
		Instantiate(pickupEffectPrefab, transform.position, Quaternion.identity);
		GetComponent<PooledObject>().AddToPool();
	}

	public void HealHero(Hero h, int amount)
	{
		if (RestoreHealth(h, amount))
			h.ui.combatLog.AddEntryWithTextures("You picked up a <color=" + fontColor + ">heart</color> and recovered <color=" + healingFontColor + ">" + amount + " health</color>.", h.ui.combatLog.heartTexture, h.ui.combatLog.plusTexture, h.ui.combatLog.heartTexture);
	}

	/// <summary>
	/// Heals with the sparkles, the gradient and the floating text that hearts and health globes
	/// share; false, and nothing shown, when there is nothing to heal.
	/// </summary>
	public static bool RestoreHealth(Hero h, int amount)
	{
		if (amount <= 0)
			return false;

		h.health += amount;
		h.stats.healthRecovered += amount;
		h.heartSparkles.Emit(20);
		// Turning the gradient off and on restarts it.
		h.heartGradient.gameObject.SetActive(false);
		h.heartGradient.gameObject.SetActive(true);
		FloatingText.CreateFloatingText(h.transform.position, "+" + amount + " " + LanguageManager.GetString("Passive_Health"), FloatingText.HeartColor, FloatingText.HealthReceivedFontSize, h);
		return true;
	}
}
