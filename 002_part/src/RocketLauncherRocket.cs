/*
 * Rocket fired by a RocketLauncher: it homes on its carrot until it touches something it does not
 * pass through, then explodes once. The explosion spawns a RocketLauncherExplosion, damages and
 * pushes everything in range, hurts a boss it struck directly, spends or stops the double-damage,
 * cold and fire effects, then removes rocket and explosion.
 */
using System.Text;
using UnityEngine;

public class RocketLauncherRocket : MonoBehaviour
{
	public GameObject carrot;

	public ParticleSystem flame;

	public GameObject explosionPrefab;

	public GameObject explosion;

	/// <summary>
	/// Once set, Explode does nothing, Update stops moving the rocket, and the off-screen cleanup
	/// no longer applies.
	/// </summary>
	public bool hasExploded;

	public RocketLauncher rocketLauncher;

	/// <summary>
	/// Whether each effect object is active decides doubled damage, cold and fire in Explode.
	/// </summary>
	[Header("Double Damage and Cold and Fire")]
	public GameObject doubleDamageEffect;

	public GameObject coldEffect;

	[Header("Fire Effect")]
	public GameObject fireEffect;

	public ParticleSystem fireEffectParticles1;

	public ParticleSystem fireEffectParticles2;

	public RocketLauncherRocket()
	{
	}

	public void Awake()
	{
		this.hasExploded = false;
	}

	public void Update()
	{
		if (!this.hasExploded)
		{
			// Moves 16 units per second toward wherever the carrot is now, so a moving carrot
			// steers the rocket.
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.carrot.transform.position, 16f * Time.deltaTime);
		}
	}

	public void OnBecameInvisible()
	{
		if (LevelCreator.Global && LevelCreator.Global.CurrentRoom)
		{
			// Off-screen cleanup is skipped in rooms with hidden archers; otherwise the rocket
			// gets half a second to come back into view before DestroyIfStillNotVisible removes
			// it.
			bool roomHasHiddenArchers = LevelCreator.Global.CurrentRoom.hiddenArchers.Count > 0;
			if (!this.hasExploded && !roomHasHiddenArchers)
			{
				base.Invoke("DestroyIfStillNotVisible", 0.5f);
			}
		}
	}

	private void OnDisable()
	{
		this.DestroyIfStillNotVisible();
	}

	public void DestroyIfStillNotVisible()
	{
		if (!this.hasExploded && !base.GetComponent<SpriteRenderer>().isVisible)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void OnCollisionEnter2D(Collision2D coll)
	{
		// Heroes, other rockets and shields are passed through; touching anything else explodes
		// the rocket.
		if (!coll.gameObject.CompareTag("Hero") && !coll.gameObject.CompareTag("RocketLauncherRocket") && !coll.gameObject.CompareTag("Shield"))
		{
			this.Explode(coll);
		}
	}

	/// <summary>
	/// With coll null, as on a call without a collision, the area blast still happens but the
	/// direct boss damage below is skipped.
	/// </summary>
	public void Explode(Collision2D coll = null)
	{
		if (!this.hasExploded)
		{
			Hero hero = this.rocketLauncher.hero;
			this.hasExploded = true;
			this.explosion = (GameObject)UnityEngine.Object.Instantiate(this.explosionPrefab, base.transform.position, Quaternion.identity);
			this.explosion.GetComponent<RocketLauncherExplosion>().Init(hero);
			UnityEngine.Object.Destroy(this.flame.gameObject);
			base.GetComponent<SpriteRenderer>().enabled = false;
			base.GetComponent<BoxCollider2D>().enabled = false;
			base.GetComponent<RocketLauncherRocket>().enabled = false;
			hero.ui.prefabMaster.CreateScorchMark(base.transform.position);
			for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
			{
				Hero heroToVibrate = hero.ui.gameInfo.heroes[i];
				heroToVibrate.vibrator.AddVibration(0.2f, 0.1f);
			}
			// All five values are summed before adjustment, e.g. 5 + 10 + 2 + 0 + 3 gives 20.
			int unadjustedDamage = hero.baseDamage + this.rocketLauncher.baseDamage + hero.passives.gear_rocketLauncherDamage + hero.passives.gear_baseDamage + hero.passives.gear_explosionDamage;
			// Damage is adjusted once: the summed base goes through GetAdjustedDamage before any
			// doubling.
			int damage = hero.GetAdjustedDamage(unadjustedDamage);
			// Doubling comes after adjustment, so an adjusted 20 becomes 40.
			if (this.doubleDamageEffect.activeSelf)
			{
				damage *= 2;
			}
			// isCrit is true when this hit came out at exactly twice the summed base, by a crit
			// or by the double-damage shrine, as the grenade's isCrit.
			bool isCrit = damage == unadjustedDamage * 2;
			// Everything within 2 units on the masked layers takes the blast's damage and push.
			Collider2D[] blastColliders = Physics2D.OverlapCircleAll(base.transform.position, 2f, 4334336);
			PrefabMaster.PushRigidbodiesFromExplosion(blastColliders, base.gameObject, damage, hero, isCrit, this.coldEffect.activeSelf, this.fireEffect.activeSelf, -1);
			Vector3 bossHitPoint = Vector3.zero;
			// A boss body struck directly also takes the damage at the midpoint between rocket and
			// boss, counts toward the hero's damage dealt and gets a combat log line.
			if (coll != null && coll.gameObject.CompareTag("BossBody"))
			{
				bossHitPoint = (base.transform.position + coll.gameObject.transform.position) / 2f;
				BossBody bossBody = coll.gameObject.GetComponent<BossBody>();
				hero.stats.damageDealt += damage;
				bossBody.DealDamageAndStuff(damage, bossHitPoint, true, isCrit);
				hero.passives.GiveHealthOnHit();
				StringBuilder bossDamageText = new StringBuilder();
				bossDamageText.Append(LanguageManager.GetString("RocketLauncher_PummeledBossForXDamage"));
				bossDamageText.Replace("%BOSS_NAME%", bossBody.boss.LocalisedNameForCombatLog);
				bossDamageText.Replace("%NUMBER%", damage.ToString());
				hero.ui.combatLog.AddEntry(bossDamageText.ToString());
			}
			else if (coll != null && coll.gameObject.CompareTag("Boss") && coll.gameObject.GetComponent<RhinoCatBoss>() != null)
			{
				// Mr Bigguns is hurt through its RhinoCatBossBody, and its log line uses the
				// localised name directly.
				bossHitPoint = (base.transform.position + coll.gameObject.transform.position) / 2f;
				RhinoCatBoss rhinoCatBoss = coll.gameObject.GetComponent<RhinoCatBoss>();
				hero.stats.damageDealt += damage;
				rhinoCatBoss.body.GetComponent<RhinoCatBossBody>().DealDamageAndStuff(damage, bossHitPoint, true, isCrit);
				hero.passives.GiveHealthOnHit();
				StringBuilder rhinoCatDamageText = new StringBuilder();
				rhinoCatDamageText.Append(LanguageManager.GetString("RocketLauncher_PummeledBossForXDamage"));
				rhinoCatDamageText.Replace("%BOSS_NAME%", LanguageManager.GetString("Character_MrBigguns"));
				rhinoCatDamageText.Replace("%NUMBER%", damage.ToString());
				hero.ui.combatLog.AddEntry(rhinoCatDamageText.ToString());
			}
			if (this.doubleDamageEffect.activeSelf)
			{
				// The double-damage effect is spent by this one explosion.
				this.doubleDamageEffect.SetActive(false);
			}
			if (this.coldEffect.activeSelf)
			{
				// The cold effect bursts 20 icicle particles at the blast point and switches off
				// its own particles and glow.
				hero.ui.icicleShattering.transform.position = base.transform.position;
				hero.ui.icicleShattering.Emit(20);
				RocketColdEffect rocketColdEffect = this.coldEffect.GetComponent<RocketColdEffect>();
				rocketColdEffect.particles.enableEmission = false;
				rocketColdEffect.circleGradient.SetActive(false);
			}
			if (this.fireEffect.activeSelf)
			{
				this.fireEffectParticles1.enableEmission = false;
				this.fireEffectParticles2.enableEmission = false;
				this.fireEffectParticles2.Clear();
			}
			// The 1.2 second delay outlasts the explosion's 1.1 second fade set in its Init.
			base.Invoke("DestroyRocketAndExplosion", 1.2f);
		}
	}

	public void DestroyRocketAndExplosion()
	{
		UnityEngine.Object.Destroy(this.explosion.gameObject);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
