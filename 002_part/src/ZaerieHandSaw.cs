using UnityEngine;

/// <summary>
/// The spinning saw in a Zaerie's hand. Touching a hero cuts them for the Zaerie's damage, at most
/// once a second (the Zaerie's lastTimeHitHero), and knocks them away from the saw.
/// </summary>
public class ZaerieHandSaw : MonoBehaviour
{
	public Hero hero;
	public Zaerie zaerie;
	public AudioSource cutSound;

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
		if (!zaerie.monster.isAlive || zaerie.monster.monsterIsStunned.isStunned || !other.CompareTag("Hero"))
			return;

		Hero hitHero = other.GetComponent<Hero>();
		if (hitHero.CanTakeDamage() && Time.time >= zaerie.lastTimeHitHero + 1f)
		{
			zaerie.lastTimeHitHero = Time.time;
			int damage = zaerie.monster.baseDamage;
			int damageTaken = hitHero.DealDamage(hitHero.CanBlockExplosion(transform.position) ? Mathf.CeilToInt(damage * 0.5f) : damage, ElementType.Physical);
			FloatingText.CreateFloatingText(hitHero.transform.position, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, hitHero);
			hitHero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("<color=" + Zaerie.fontColor + ">" + zaerie.gameObject.name + "</color>'s saw cut you for " + damageTaken + " damage."), hitHero.ui.combatLog.zaerieTexture, null, null);
			hitHero.ui.EmitBloodSplashAtPosition((transform.position + hitHero.transform.position) * 0.5f);
			hitHero.ui.vm.PlaySoundEffect(cutSound);
			hitHero.GetComponent<Rigidbody2D>().AddForce(new Vector2((hitHero.transform.position.x >= transform.position.x) ? 200f : -200f, 120f));
		}
	}
}
