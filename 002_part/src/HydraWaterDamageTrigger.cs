using UnityEngine;

/// <summary>
/// The acid water of the hydra's lair. A hero in it is burned and thrown up out of it; a monster
/// in it is burned at most once a second.
/// </summary>
public class HydraWaterDamageTrigger : MonoBehaviour
{
	public int damage;
	public AudioSource sizzleSound;

	public void OnTriggerEnter2D(Collider2D coll)
	{
		ProcessTrigger(coll);
	}

	public void OnTriggerStay2D(Collider2D coll)
	{
		ProcessTrigger(coll);
	}

	public void ProcessTrigger(Collider2D coll)
	{
		string waterName = "<color=" + Hydra.fontColor + ">acid water</color>";
		switch (coll.gameObject.tag)
		{
		case "Hero":
			Hero hero = coll.gameObject.GetComponent<Hero>();
			if (hero.CanTakeDamage())
			{
				int damageTaken = hero.DealDamage(damage, ElementType.Acid);
				FloatingText.CreateFloatingText(hero.transform.position, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, hero);
				hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("The " + waterName + " burned you for " + damageTaken + " damage."), hero.ui.combatLog.hydraTexture, null, null);
				hero.ui.vm.PlaySoundEffect(sizzleSound);
				Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
				body.velocity = Vector2.zero;
				body.AddForce(new Vector2(0f, 350f));
			}
			break;
		case "Monster":
			Monster monster = coll.gameObject.GetComponent<Monster>();
			if (monster.isAlive && Time.time >= monster.timeLastHitByHydraWater + 1f)
			{
				monster.timeLastHitByHydraWater = Time.time;
				monster.DealDamage(damage, DamageImpactType.Melee, gameObject, false, null);
			}
			break;
		}
	}
}
