/*
 * A fired bow arrow that flies toward a target point and stops on its first collision. StartFlying
 * activates the object and gives it a constant velocity toward carrot, with a small random tilt.
 * On the first OnCollisionEnter2D the arrow freezes, plays its hit sound and drops behind blocks.
 * If the arrow hit a monster, it also deals damage, heals on hit and writes a combat-log entry,
 * then destroys itself. An arrow that hits a block stays in place, frozen.
 */
using UnityEngine;

public class FriendlyArrow : MonoBehaviour
{
	// Friendly Arrow
	[Header("Friendly Arrow")]
	public Hero hero;
	public Bow bow;
	public Rigidbody2D thisRigidbody;
	public Transform carrot;
	public float movespeed;
	public Collider2D thisCollider;
	public bool hasHitSomething = false;
	public AudioSource collidedSound;
	public SpriteRenderer arrowRenderer;
	public SpriteRenderer shadowRenderer;

	public void StartFlying (Hero newHero)
	{
		hero = newHero;
		transform.Rotate (0.0f, 0.0f, Random.Range (-8f, 8f));
		gameObject.SetActive (true);
		// Normalizing makes the speed equal movespeed however far away the carrot is.
		thisRigidbody.velocity = ((Vector2)carrot.position - thisRigidbody.position).normalized * movespeed;
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		// Only the first contact counts, because DisableCollider sets the flag before anything
		// else runs.
		if (!hasHitSomething) {
			DisableCollider ();
			MakeSpriteRenderersAppearBehindBlocks ();
			if (collision.gameObject.CompareTag ("Block")) {
			} else if (collision.gameObject.CompareTag ("Monster")) {
				Monster monster = collision.gameObject.GetComponent<Monster> ();
				// Damage is adjusted twice, once on the summed base values and again on that
				// result. If the second pass exactly doubles the value, the hit is flagged
				// efficacious; for example, 10 adjusted to 10 and then to 20 sets isEfficacious to
				// true.
				int damage = hero.GetAdjustedDamage (hero.baseDamage + bow.baseDamage + hero.passives.gear_bowDamage + hero.passives.gear_baseDamage);
				int damageWithEfficaciousEmblem = hero.GetAdjustedDamage(damage);
				bool isEfficacious	= (damageWithEfficaciousEmblem == (damage * 2));
				hero.stats.damageDealt += damageWithEfficaciousEmblem;
				hero.passives.GiveHealthOnHit();
				monster.DealDamage (damageWithEfficaciousEmblem, DamageImpactType.Ranged, gameObject, isEfficacious, hero);
				string coloredMonsterName = CombatLog.FormatStringWithColorTag(monster.gameObject.name, EntityType.Null);
				hero.ui.combatLog.AddEntryWithTextures("Your <color=" + Bow.fontColor + ">Bow & Arrow</color> hit " + coloredMonsterName + " for " + damageWithEfficaciousEmblem + " damage.");
				Destroy (gameObject);
			}
		}
	}

	private void DisableCollider ()
	{
		thisCollider.enabled = false;
		hasHitSomething = true;
		enabled = false;
		thisRigidbody.velocity = Vector2.zero;
		thisRigidbody.isKinematic = true;
		// Volume is sfxLevel scaled by 0.1 and then by 0.25, so a level of 10 plays at 0.25.
		OneShotAudioPlayer.Global.PlayAudioClip (collidedSound.clip, hero.ui.vm.sfxLevel * 0.1f * 0.25f, hero);
	}

	private void MakeSpriteRenderersAppearBehindBlocks ()
	{
		// Both renderers move to the Ground layer, with the arrow above its shadow, so the spent
		// arrow is drawn beneath blocks.
		arrowRenderer.sortingLayerName = "Ground";
		arrowRenderer.sortingOrder = 1;

		shadowRenderer.sortingLayerName = "Ground";
		shadowRenderer.sortingOrder = 0;
	}
}
