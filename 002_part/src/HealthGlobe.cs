using UnityEngine;

/// <summary>
/// A pooled health globe. A living hero who touches it while any hero is hurt bursts it, and every
/// living hero recovers a tenth of their max health. Burst globes return to the pool.
/// </summary>
public class HealthGlobe : MonoBehaviour
{
	public static string fontColor = "#e2353b";

	public Hero hero;
	public bool hasBeenPickedUp;
	public AudioSource pickupSound;

	public void Init(Hero newHero)
	{
		hero = newHero;
		hasBeenPickedUp = false;
		hero.levelCreator.AddToCurrentLevel(gameObject);
		gameObject.SetActive(true);
	}

	public void OnTriggerEnter2D(Collider2D coll)
	{
		ProcessTrigger(coll);
	}

	/// <summary>
	/// Stay rechecks, so a globe touched while everyone was at full health bursts once someone is
	/// hurt.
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
		if (!touchingHero.isAlive || !touchingHero.ui.gameInfo.SomeoneIsInjured())
			return;

		hasBeenPickedUp = true;
		hero = touchingHero;
		foreach (Hero h in hero.ui.gameInfo.heroes)
		{
			// A tenth of max health rounded up, never more than is missing: max 100 heals up to 10.
			int amount = Mathf.Min(Mathf.CeilToInt(h.maxHealth * 0.1f), h.maxHealth - h.health);
			if (h.isAlive && Heart.RestoreHealth(h, amount))
			{
				h.ui.combatLog.AddEntryWithTextures("A <color=" + fontColor + ">health globe</color> restored <color=" + Heart.healingFontColor + ">" + amount + " health</color>.", h.ui.combatLog.healthGlobeTexture, h.ui.combatLog.plusTexture, h.ui.combatLog.heartTexture);
			}
		}

		hero.ui.vm.PlaySoundEffect(pickupSound);
		GetComponent<PooledObject>().AddToPool();
	}
}
