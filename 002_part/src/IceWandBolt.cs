/*
 * Each frame Update looks for a live target, checking the monster before the boss body, and moves
 * the bolt toward it. Once the bolt is within 0.3 units, HitTarget runs. Every path ends in Burst,
 * which moves the hero's explosion emitter to the bolt and destroys it. HitTarget logs the hit,
 * grants health on hit and adds to damage dealt before it damages the monster or the boss body.
 */
using UnityEngine;

/// <summary>
/// Homing bolt fired by the ice wand at one target, a monster or a boss body. On reaching it the
/// bolt freezes and damages it (and burns it when the fire effect is on), then bursts; a bolt whose
/// target is gone bursts where it is.
/// </summary>
public class IceWandBolt : MonoBehaviour
{
	public Hero hero;
	public int damage;
	public bool damageIsCrit;
	public GameObject doubleDamageEffect;
	public GameObject fireEffect;
	public Monster targetCreature;
	public BossBody targetBossBody;
	public float speed = 14f;

	public void Update()
	{
		// A monster that is set but dead falls through to the boss check. If neither is alive,
		// target stays null.
		Transform target = null;
		if (targetCreature != null && targetCreature.isAlive)
			target = targetCreature.transform;
		else if (targetBossBody != null && targetBossBody.boss.isAlive)
			target = targetBossBody.transform;

		if (target == null)
		{
			// Destroy is deferred to the end of the frame, so this return is what keeps Update
			// from using the null target.
			Burst();
			return;
		}

		// MoveTowards never overshoots. At 14 units per second and 60 fps the bolt steps about
		// 0.23 units, less than the 0.3 reach.
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
		if (Vector2.Distance(transform.position, target.position) <= 0.3f)
			HitTarget();
	}

	public void HitTarget()
	{
		string weaponName = "<color=" + IceWand.fontColor + ">" + LanguageManager.GetString("Weapon_IceWand_10") + "</color>";
		if (targetCreature != null)
		{
			Monster monster = targetCreature;
			// A crit shows at 1.25 times the normal font size, truncated to an int.
			FloatingText.CreateFloatingText(monster.floatingTextSpawnPoint != null ? monster.floatingTextSpawnPoint.transform.position : transform.position, FloatingText.FormatDamageForText(damage), Color.white, (int)(damageIsCrit ? FloatingText.DamageDealtFontSize * 1.25f : FloatingText.DamageDealtFontSize), hero);
			string victimName = CombatLog.FormatStringWithColorTag(monster.LocalisedNameForCombatLog, monster.GetEntityType());
			hero.ui.combatLog.AddEntryWithTextures("Your " + weaponName + " froze " + victimName + " for " + damage + " damage.", hero.ui.combatLog.iceWandTexture, hero.ui.combatLog.iceWandTexture, hero.ui.combatLog.GetTextureFromEntityType(monster.GetEntityType(), CombatLog.TextureType_Left));
			hero.passives.GiveHealthOnHit();
			hero.stats.damageDealt += damage;
			monster.ActivateIcicles();
			// The burn uses the same damage amount and is applied before the hit itself.
			if (fireEffect.activeSelf)
				monster.ApplyFireDot(damage, hero);
			monster.DealDamage(damage, DamageImpactType.Ranged, gameObject, damageIsCrit, hero);
		}
		else
		{
			// Unlike the monster branch, this one makes no floating text and logs with no
			// right-hand texture.
			string bossName = CombatLog.FormatStringWithColorTag(targetBossBody.boss.LocalisedNameForCombatLog, EntityType.Null);
			hero.ui.combatLog.AddEntryWithTextures("Your " + weaponName + " froze " + bossName + " for " + damage + " damage.", hero.ui.combatLog.iceWandTexture, hero.ui.combatLog.iceWandTexture, null);
			hero.passives.GiveHealthOnHit();
			hero.stats.damageDealt += damage;
			targetBossBody.DealDamageAndStuff(damage, transform.position, true, damageIsCrit);
		}
		Burst();
	}

	public void Burst()
	{
		hero.ui.iceWandBoltExplosion.transform.position = transform.position;
		hero.ui.iceWandBoltExplosion.Emit(30);
		Destroy(gameObject);
	}
}
