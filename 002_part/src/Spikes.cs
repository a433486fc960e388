using UnityEngine;

/// <summary>
/// Spike trap on a block face. Touching it hurts heroes (halved when the shield blocks) and
/// monsters (at most once a second each), and throws them off the spikes: sideways for wall
/// spikes, otherwise away from the ceiling or floor.
/// </summary>
public class Spikes : MonoBehaviour
{
	public static string fontColor = "#b8b8b8";

	public int damage;
	public bool facingWest;
	public bool facingEast;
	public AudioSource hitSound;

	public void OnCollisionEnter2D(Collision2D coll)
	{
		ProcessCollision(coll.gameObject);
	}

	public void OnCollisionStay2D(Collision2D coll)
	{
		ProcessCollision(coll.gameObject);
	}

	public void ProcessCollision(GameObject other)
	{
		string spikeTrapName = CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Trap_SpikeTrap"), EntityType.SpikeTrap);
		switch (other.tag)
		{
		case "Hero":
			Hero hero = other.GetComponent<Hero>();
			if (hero.CanTakeDamage())
			{
				int damageTaken = hero.DealDamage(hero.CanBlockExplosion(transform.position) ? Mathf.CeilToInt(damage * 0.5f) : damage, ElementType.Physical);
				FloatingText.CreateFloatingText(hero.transform.position, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, hero);
				hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("A " + spikeTrapName + " pierced you for " + damageTaken + " damage."), hero.ui.combatLog.spikesTexture, null, null);
				hero.ui.EmitBloodSplashAtPosition(hero.transform.position);
				hero.ui.vm.PlaySoundEffect(hitSound);
				ThrowOff(other);
			}
			break;
		case "Monster":
			Monster monster = other.GetComponent<Monster>();
			// Creatures keep their own spike stamp, so a monster resting on spikes is hit once a
			// second; monsters take twice the trap damage.
			if (monster.isAlive && Time.time >= monster.timeLastHitBySpikes + 1f)
			{
				monster.timeLastHitBySpikes = Time.time;
				Hero logHero = monster.hero;
				logHero.ui.combatLog.AddEntryWithTextures("A " + spikeTrapName + " pierced " + CombatLog.FormatStringWithColorTag(monster.LocalisedNameForCombatLog, monster.GetEntityType()) + " for " + damage * 2 + " damage.", logHero.ui.combatLog.spikesTexture, null, null);
				FloatingText.CreateFloatingText(monster.transform.position, FloatingText.FormatDamageForText(damage * 2), Color.white, FloatingText.DamageDealtFontSize, logHero);
				ThrowOff(other);
				monster.DealDamage(damage * 2, DamageImpactType.Melee, gameObject, false, null);
			}
			break;
		}
	}

	/// <summary>
	/// West and east spikes throw sideways with a little lift; ceiling spikes (rotated 180) push down
	/// and floor spikes throw up.
	/// </summary>
	public void ThrowOff(GameObject other)
	{
		Rigidbody2D body = other.GetComponent<Rigidbody2D>();
		body.velocity = Vector2.zero;
		if (facingWest)
			body.AddForce(new Vector2(-250f, 100f));
		else if (facingEast)
			body.AddForce(new Vector2(250f, 100f));
		else if (transform.up.y < 0f)
			body.AddForce(new Vector2(0f, -150f));
		else
			body.AddForce(new Vector2(0f, 300f));
	}
}
