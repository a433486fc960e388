/*
 * Deals flamethrower damage once per entry of another collider into this trigger. It acts only on
 * objects tagged Monster or BossBody and ignores any other tag.
 */
using UnityEngine;

public class FlamethrowerTriggerCollider : MonoBehaviour
{
	public Hero hero;
	public Flamethrower flamethrower;

	public void OnTriggerEnter2D(Collider2D coll)
	{
		ApplyFire(coll);
	}
	
	void ApplyFire(Collider2D coll)
	{
		// The hero is taken from the flamethrower on first use and cached for later hits.
		if ( this.hero == null )
			this.hero = this.flamethrower.hero;
		
		if ( this.hero != null )
		{
			int dmg = this.hero.baseDamage + this.flamethrower.baseDamage + this.hero.passives.gear_flamethrowerDamage + this.hero.passives.gear_baseDamage;
			int adjustedDmg = this.hero.GetAdjustedDamage(dmg);
			if ( ShrineEffectsManager.Global.doubleDamageEffectIsActive )
				adjustedDmg *= 2;
			// isCrit is true only when adjustedDmg, after any shrine doubling, is exactly twice
			// dmg; for example, dmg 12 and adjustedDmg 24.
			bool isCrit = adjustedDmg == dmg*2 ? true : false;
			
			switch( coll.gameObject.tag )
			{
				case "Monster":
					Monster monsterScript = coll.gameObject.GetComponent<Monster>();
					// The hit stamp, damage, icicles, healing, text and damage over time all
					// happen only when CanTakeFireDamage allows it.
					if ( monsterScript.CanTakeFireDamage() )
					{
						monsterScript.timeLastHitByFire = Time.time;
						
						this.hero.stats.damageDealt += adjustedDmg;
						monsterScript.DealDamage(adjustedDmg, DamageImpactType.Ranged, this.gameObject, isCrit, hero);
						
						if ( this.flamethrower.coldEffect.activeSelf )
							monsterScript.ActivateIcicles();
						
						this.hero.passives.GiveHealthOnHit();
					
						// Text appears at the monster's floatingTextSpawnPoint if it has one,
						// otherwise at its position, and is 1.25 times larger on a crit.
						Vector3 pos = monsterScript.floatingTextSpawnPoint != null ? monsterScript.floatingTextSpawnPoint.transform.position : monsterScript.transform.position;
						FloatingText.CreateFloatingText( pos, FloatingText.FormatDamageForText(adjustedDmg), Color.white, (int)(isCrit ? FloatingText.DamageDealtFontSize*1.25f : FloatingText.DamageDealtFontSize), this.hero );
						monsterScript.ApplyFireDot(adjustedDmg, hero);
					}
					break;
				case "BossBody":
					BossBody bossBodyScript = coll.gameObject.GetComponent<BossBody>();
					
					if ( bossBodyScript.onFire != null )
					{
						if ( bossBodyScript.boss.CanTakeFireDamage() )
						{
							bossBodyScript.boss.timeLastHitByFire = Time.time;
							
							// Damage is reported at the midpoint between this trigger and the boss
							// body.
							Vector3 dmgDealtLocation = (this.transform.position + coll.gameObject.transform.position)/2;
							this.hero.stats.damageDealt += adjustedDmg;
							bossBodyScript.DealDamageAndStuff(adjustedDmg, dmgDealtLocation, true, isCrit);
							
							this.hero.passives.GiveHealthOnHit();
						}
						// The burn is updated and lit even when the boss cannot currently take
						// direct fire damage.
						bossBodyScript.onFire.damage = adjustedDmg;
						bossBodyScript.onFire.FlameOn(hero);
					}
					break;
			}
		}
	}
}
