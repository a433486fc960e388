using System.Text;
using UnityEngine;

public class RocketLauncherRocket : MonoBehaviour
{
	public GameObject carrot;

	public ParticleSystem flame;

	public GameObject explosionPrefab;

	public GameObject explosion;

	public bool hasExploded;

	public RocketLauncher rocketLauncher;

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
			// The rocket flies toward its carrot child at 16 units per second; because the carrot
			// moves with the rocket, the flight keeps going.
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.carrot.transform.position, 16f * Time.deltaTime);
		}
	}

	public void OnBecameInvisible()
	{
		if (LevelCreator.Global && LevelCreator.Global.CurrentRoom)
		{
			// With hidden archers in the room, off-screen rockets are kept alive rather than
			// scheduled for removal.
			bool flag = LevelCreator.Global.CurrentRoom.hiddenArchers.Count > 0;
			if (!this.hasExploded && !flag)
			{
				// Half a second of grace lets a rocket that briefly leaves the view come back
				// before DestroyIfStillNotVisible checks again.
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
		// Exploded rockets are left alone here because DestroyRocketAndExplosion removes them
		// together with their explosion.
		if (!this.hasExploded && !base.GetComponent<SpriteRenderer>().isVisible)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void OnCollisionEnter2D(Collision2D coll)
	{
		if (!coll.gameObject.CompareTag("Hero") && !coll.gameObject.CompareTag("RocketLauncherRocket") && !coll.gameObject.CompareTag("Shield"))
		{
			this.Explode(coll);
		}
	}

	public void Explode(Collision2D coll = null)
	{
		if (!this.hasExploded)
		{
			// Explode relies on rocketLauncher having been set by LoadRocket; a rocket created any
			// other way has no hero to read here.
			Hero hero = this.rocketLauncher.hero;
			// Set before anything else so a second collision in the same frame cannot explode the
			// rocket twice.
			this.hasExploded = true;
			this.explosion = (GameObject)UnityEngine.Object.Instantiate(this.explosionPrefab, base.transform.position, Quaternion.identity);
			this.explosion.GetComponent<RocketLauncherExplosion>().Init(hero);
			UnityEngine.Object.Destroy(this.flame.gameObject);
			base.GetComponent<SpriteRenderer>().enabled = false;
			base.GetComponent<BoxCollider2D>().enabled = false;
			// Disabling this component stops Update from steering toward the carrot after the
			// blast.
			base.GetComponent<RocketLauncherRocket>().enabled = false;
			hero.ui.prefabMaster.CreateScorchMark(base.transform.position);
			for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
			{
				Hero hero2 = hero.ui.gameInfo.heroes[i];
				hero2.vibrator.AddVibration(0.2f, 0.1f);
			}
			int num = hero.baseDamage + this.rocketLauncher.baseDamage + hero.passives.gear_rocketLauncherDamage + hero.passives.gear_baseDamage + hero.passives.gear_explosionDamage;
			// Damage is adjusted once: the summed base goes through GetAdjustedDamage before any
			// doubling.
			int num2 = hero.GetAdjustedDamage(num);
			if (this.doubleDamageEffect.activeSelf)
			{
				num2 *= 2;
			}
			// The flag is true when this hit came out at exactly twice the summed base, by a crit
			// or by the double-damage shrine, as the grenade's isCrit.
			bool flag = num2 == num * 2;
			// Everything in the layer mask within a radius of 2 units is pushed and damaged,
			// including things not hit directly.
			Collider2D[] array = Physics2D.OverlapCircleAll(base.transform.position, 2f, 4334336);
			PrefabMaster.PushRigidbodiesFromExplosion(array, base.gameObject, num2, hero, flag, this.coldEffect.activeSelf, this.fireEffect.activeSelf, -1);
			Vector3 zero = Vector3.zero;
			if (coll != null && coll.gameObject.CompareTag("BossBody"))
			{
				// The hit point passed to the boss is the midpoint between the rocket and the body
				// it collided with.
				zero = (base.transform.position + coll.gameObject.transform.position) / 2f;
				BossBody component = coll.gameObject.GetComponent<BossBody>();
				hero.stats.damageDealt += num2;
				component.DealDamageAndStuff(num2, zero, true, flag);
				hero.passives.GiveHealthOnHit();
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(LanguageManager.GetString("RocketLauncher_PummeledBossForXDamage"));
				stringBuilder.Replace("%BOSS_NAME%", component.boss.LocalisedNameForCombatLog);
				stringBuilder.Replace("%NUMBER%", num2.ToString());
				hero.ui.combatLog.AddEntry(stringBuilder.ToString());
			}
			else if (coll != null && coll.gameObject.CompareTag("Boss") && coll.gameObject.GetComponent<RhinoCatBoss>() != null)
			{
				zero = (base.transform.position + coll.gameObject.transform.position) / 2f;
				RhinoCatBoss component2 = coll.gameObject.GetComponent<RhinoCatBoss>();
				hero.stats.damageDealt += num2;
				component2.body.GetComponent<RhinoCatBossBody>().DealDamageAndStuff(num2, zero, true, flag);
				hero.passives.GiveHealthOnHit();
				StringBuilder stringBuilder2 = new StringBuilder();
				stringBuilder2.Append(LanguageManager.GetString("RocketLauncher_PummeledBossForXDamage"));
				stringBuilder2.Replace("%BOSS_NAME%", LanguageManager.GetString("Character_MrBigguns"));
				stringBuilder2.Replace("%NUMBER%", num2.ToString());
				hero.ui.combatLog.AddEntry(stringBuilder2.ToString());
			}
			if (this.doubleDamageEffect.activeSelf)
			{
				this.doubleDamageEffect.SetActive(false);
			}
			if (this.coldEffect.activeSelf)
			{
				hero.ui.icicleShattering.transform.position = base.transform.position;
				hero.ui.icicleShattering.Emit(20);
				RocketColdEffect component3 = this.coldEffect.GetComponent<RocketColdEffect>();
				component3.particles.enableEmission = false;
				component3.circleGradient.SetActive(false);
			}
			if (this.fireEffect.activeSelf)
			{
				this.fireEffectParticles1.enableEmission = false;
				this.fireEffectParticles2.enableEmission = false;
				this.fireEffectParticles2.Clear();
			}
			// The 1.2 second delay outlasts the explosion's 1.1 second fade so the circle reaches
			// zero alpha before it is destroyed.
			base.Invoke("DestroyRocketAndExplosion", 1.2f);
		}
	}

	public void DestroyRocketAndExplosion()
	{
		UnityEngine.Object.Destroy(this.explosion.gameObject);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
