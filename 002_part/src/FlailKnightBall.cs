/*
 * Handles the flail ball's contact with heroes and shields. Each frame it collects overlapping
 * colliders and either damages the hero, or shows a block when a shield or a successful block
 * check intervenes. It then knocks the hero away from the ball. A hero stays in a recently-hit
 * list for half a second, which stops the same swing from hitting every frame. Start also gives
 * the glow a random colour.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class FlailKnightBall : MonoBehaviour
{
	public void Start()
	{
		// Shuffles the values {1, random, 0} into r, g and b, so one channel is full, one is zero
		// and one is random. For example, index 2 gives r = 0, leaving {1, x}, and index 0 then
		// gives g = 1 and b = x.
		List<float> channelValues = new List<float>();
		channelValues.Add(1f);
		channelValues.Add(UnityEngine.Random.Range(0f, 1f));
		channelValues.Add(0f);
		int index = UnityEngine.Random.Range(0, 3);
		Color color = this.glow.color;
		color.r = channelValues[index];
		this.glow.color = color;
		channelValues.RemoveAt(index);
		index = UnityEngine.Random.Range(0, 2);
		Color color2 = this.glow.color;
		color2.g = channelValues[index];
		this.glow.color = color2;
		channelValues.RemoveAt(index);
		Color color3 = this.glow.color;
		color3.b = channelValues[0];
		this.glow.color = color3;
	}

	public void Update()
	{
		// The radius is the collider's half-width. Results go into a fixed buffer, so at most 20
		// colliders are handled per frame.
		int hitCount = Physics2D.OverlapCircleNonAlloc(base.transform.position, base.GetComponent<CircleCollider2D>().bounds.extents.x, this.colliders, 1056768);
		for (int i = 0; i < hitCount; i++)
		{
			Collider2D collider2D = this.colliders[i];
			if (collider2D)
			{
				Hero hero = collider2D.gameObject.GetComponent<Hero>();
				Shield shield = collider2D.gameObject.GetComponent<Shield>();
				Vector3 damageTextPosition = Vector3.zero;
				Vector3 position = (base.transform.position + collider2D.gameObject.transform.position) * 0.5f;
				if (hero != null)
				{
					// A recently hit hero is cleared to null, so no damage and no knockback apply.
					if (this.heroesRecentlyHit.Contains(hero))
					{
						hero = null;
					}
					else if (hero.CanTakeDamage())
					{
						// The block check uses the ball's position as the blast origin.
						if (hero.CanBlockExplosion(base.transform.position))
						{
							hero.stats.shieldBlocks++;
							hero.shield.HitShield(position);
							hero.shield.Vibrate();
							FloatingText.CreateFloatingText(position, LanguageManager.GetString("Combat_Blocked"), Color.white, FloatingText.BlockedFontSize, hero);
						}
						else
						{
							// Damage text appears at the hero's spawn point when there is one,
							// otherwise at the midpoint between the ball and the hero.
							if (hero.floatingTextSpawnPoint != null)
							{
								damageTextPosition = hero.floatingTextSpawnPoint.transform.position;
							}
							else
							{
								damageTextPosition = position;
							}
							int damageAmount = hero.DealDamage(this.flailKnight.monster.baseDamage, ElementType.Physical);
							FloatingText.CreateFloatingText(damageTextPosition, FloatingText.FormatDamageForText(damageAmount), Color.white, FloatingText.HeroTookDamageFontSize, hero);
							hero.ui.prefabMaster.CreateBloodSplat(position);
							hero.ui.EmitBloodSplashAtPosition(position);
							StringBuilder stringBuilder = new StringBuilder();
							stringBuilder.Append(LanguageManager.GetString("Combat_FlailKnightFlailSmashedYouForXDamage"));
							// Fills the localized template's colour and number placeholders before
							// logging.
							stringBuilder.Replace("%COLOR_ON%", "<color=" + FlailKnight.fontColor + ">");
							stringBuilder.Replace("%COLOR_OFF%", "</color>");
							stringBuilder.Replace("%NUMBER%", damageAmount.ToString());
							hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(stringBuilder.ToString()), hero.ui.combatLog.flailKnightTexture, null, null);
						}
					}
				}
				else if (shield != null)
				{
					hero = shield.hero;
					shield.HitShield(position);
					hero.shield.Vibrate();
					FloatingText.CreateFloatingText(position, LanguageManager.GetString("Combat_Blocked"), Color.white, FloatingText.BlockedFontSize, hero);
				}
				// A hero that cannot take damage still reaches this point, so it is still knocked
				// back.
				if (hero != null || shield != null)
				{
					if (hero == null)
					{
						hero = shield.hero;
					}
					float knockbackX;
					// Pushes 150 to 200 horizontally away from the ball's side, and 100 to 200
					// upward.
					if (base.transform.position.x < hero.transform.position.x)
					{
						knockbackX = UnityEngine.Random.Range(150f, 200f);
					}
					else
					{
						knockbackX = UnityEngine.Random.Range(-150f, -200f);
					}
					hero.GetComponent<Rigidbody2D>().AddForce(new Vector2(knockbackX, UnityEngine.Random.Range(100f, 200f)));
					this.heroesRecentlyHit.Add(hero);
					hero.ui.vm.PlaySoundEffect(this.hitSound);
					// Each hit schedules exactly one removal after the same delay, so removing
					// index 0 drops the oldest entry, in order.
					base.Invoke("RemoveHero", 0.5f);
				}
			}
		}
	}

	public void RemoveHero()
	{
		if (this.heroesRecentlyHit.Count > 0)
		{
			this.heroesRecentlyHit.RemoveAt(0);
		}
	}

	public FlailKnight flailKnight;

	public List<Hero> heroesRecentlyHit = new List<Hero>();

	public SpriteRenderer glow;

	public AudioSource hitSound;

	public AudioSource wooshSound;

	/// <summary>
	/// Reused buffer for the non-allocating overlap query, sized 20.
	/// </summary>
	private Collider2D[] colliders = new Collider2D[20];
}
