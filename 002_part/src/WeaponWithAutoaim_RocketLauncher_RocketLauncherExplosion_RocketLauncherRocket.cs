using System;
using System.Text;
using UnityEngine;

[Serializable]
public class RocketLauncher : WeaponWithAutoaim
{
	public GameObject tip;

	public AudioSource launchSound;

	public GameObject rocketPrefab;

	public GameObject loadedRocket;

	public ParticleSystem smokeFront;

	public ParticleSystem smokeBack;

	public GameObject smokeFrontPrefab;

	public GameObject smokeBackPrefab;

	public bool triggerIsSqueezed;

	public RocketLauncher()
	{
	}

	public override void Awake()
	{
		base.gameObject.name = LanguageManager.GetString("Weapon_RocketLauncher_10");
	}

	public void OnEnable()
	{
		// Launchers shown inside a treasure chest stay inert and never touch the hero's arms.
		if (base.transform.parent.gameObject.CompareTag("TreasureChestContents"))
		{
			base.enabled = false;
		}
		else
		{
			this.ResetHeroArmPositions();
		}
	}

	public void OnDisable()
	{
		if (!base.transform.parent.gameObject.CompareTag("TreasureChestContents") && this.redArrow != null && this.redArrow.gameObject != null)
		{
			this.redArrow.gameObject.SetActive(false);
		}
	}

	public override void Init(Hero newHero)
	{
		this.hero = newHero;
		this.redArrow = this.hero.ui.redArrows[this.hero.player.number - 1];
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		if (!base.transform.parent.gameObject.CompareTag("TreasureChestContents"))
		{
			this.ResetHeroArmPositions();
		}
		this.LoadRocket();
	}

	public void LateUpdate()
	{
		// A new rocket is loaded only once no key is held at all, so holding any input delays
		// reloading.
		if (!Input.anyKey && this.loadedRocket == null)
		{
			this.LoadRocket();
		}
	}

	public void Update()
	{
		if (Time.timeScale <= 0f)
		{
			return;
		}
		if (this.hero.isAlive)
		{
			Monster closestMonster = this.GetClosestMonster(this.hero.rightArm.transform.position, true);
			BossBody closestBossBody = this.GetClosestBossBody(this.hero.rightArm.transform.position, true);
			float num = 0f;
			if (closestMonster != null)
			{
				this.hero.rightArm.transform.LookAt(closestMonster.transform.position);
				// After LookAt the arm's X Euler angle holds the aim pitch; it is moved into Z
				// because the arm rotates in the 2D plane. For example, a pitch of 30 gives Z =
				// 60.
				num = this.hero.rightArm.transform.localEulerAngles.x;
				Vector3 localEulerAngles = this.hero.rightArm.transform.localEulerAngles;
				localEulerAngles.x = 0f;
				localEulerAngles.y = 0f;
				localEulerAngles.z = 90f - num;
				this.hero.rightArm.transform.localEulerAngles = localEulerAngles;
				// The marker floats 0.2 units above the target's arrow anchor.
				this.redArrow.transform.position = closestMonster.redArrowPosition.transform.position + new Vector3(0f, 0.2f, 0f);
				this.redArrow.gameObject.SetActive(true);
			}
			else if (closestBossBody != null)
			{
				this.hero.rightArm.transform.LookAt(closestBossBody.transform.position);
				num = this.hero.rightArm.transform.localEulerAngles.x;
				Vector3 localEulerAngles2 = this.hero.rightArm.transform.localEulerAngles;
				localEulerAngles2.x = 0f;
				localEulerAngles2.y = 0f;
				localEulerAngles2.z = 90f - num;
				this.hero.rightArm.transform.localEulerAngles = localEulerAngles2;
				this.redArrow.transform.position = closestBossBody.boss.healthBar.transform.position + new Vector3(0f, 0.2f, 0f);
				this.redArrow.gameObject.SetActive(true);
			}
			else
			{
				this.redArrow.gameObject.SetActive(false);
				if (this.lastClosestMonster != null)
				{
					this.lastClosestMonster = null;
				}
				this.ResetHeroArmPositions();
			}
			Vector3 localEulerAngles3 = this.hero.leftArm.transform.localEulerAngles;
			// The left arm copies the right arm's Z rotation so both arms point at the same
			// target.
			localEulerAngles3.z = this.hero.rightArm.transform.localEulerAngles.z;
			this.hero.leftArm.transform.localEulerAngles = localEulerAngles3;
			bool actionDown = HeroInput.GetActionDown(MimAction.Attack, this.hero);
			bool action = HeroInput.GetAction(MimAction.ShieldBlock, this.hero);
			// Firing needs a fresh press, no shield block held, a hero able to act and the weapon
			// wheel closed.
			if (actionDown && !action && this.hero.CanDoStuff() && !this.hero.ui.weaponWheel.IsActive())
			{
				this.LaunchRocket();
			}
			else if (this.triggerIsSqueezed && !HeroInput.GetAction(MimAction.Attack, this.hero))
			{
				this.triggerIsSqueezed = false;
				this.LoadRocket();
			}
		}
		else if (this.redArrow.gameObject.activeSelf)
		{
			this.redArrow.gameObject.SetActive(false);
		}
		if (this.loadedRocket != null)
		{
			// While loaded, the rocket is pinned to the tip every frame, even when the hero is
			// dead.
			this.loadedRocket.transform.position = this.tip.transform.position;
		}
	}

	public void LoadRocket()
	{
		if (this.loadedRocket == null)
		{
			this.loadedRocket = (GameObject)UnityEngine.Object.Instantiate(this.rocketPrefab, this.tip.transform.position, Quaternion.identity);
			// The loaded rocket is parented to the launcher so it rotates with the aim until
			// fired.
			this.loadedRocket.transform.parent = base.transform;
			Vector3 localEulerAngles = this.loadedRocket.transform.localEulerAngles;
			localEulerAngles.z = 0f;
			this.loadedRocket.transform.localEulerAngles = localEulerAngles;
			// Loaded scale is relative to the launcher; on launch it becomes 0.175 by 0.24 in
			// level space.
			this.loadedRocket.transform.localScale = new Vector3(0.5f, 0.6f, 1f);
			RocketLauncherRocket component = this.loadedRocket.GetComponent<RocketLauncherRocket>();
			component.rocketLauncher = this;
			if (ShrineEffectsManager.Global.doubleDamageEffectIsActive)
			{
				component.doubleDamageEffect.SetActive(true);
			}
			if (ShrineEffectsManager.Global.coldEffectIsActive)
			{
				component.coldEffect.SetActive(true);
			}
			if (ShrineEffectsManager.Global.fireEffectIsActive)
			{
				component.fireEffect.SetActive(true);
			}
		}
	}

	public void LaunchRocket()
	{
		if (this.loadedRocket != null)
		{
			this.triggerIsSqueezed = true;
			this.hero.stats.attacksPerformed++;
			// The rocket is moved into the level before its physics is switched on, so it no
			// longer follows the launcher.
			this.hero.levelCreator.AddToCurrentLevel(this.loadedRocket);
			this.loadedRocket.transform.localScale = new Vector3(0.175f, 0.24f, 1f);
			if (this.hero.transform.localScale.x < 0f)
			{
				Vector3 localScale = this.loadedRocket.transform.localScale;
				// The rocket's X scale is flipped when the hero faces left.
				localScale.x = localScale.x * -1f;
				this.loadedRocket.transform.localScale = localScale;
			}
			RocketLauncherRocket component = this.loadedRocket.GetComponent<RocketLauncherRocket>();
			if (component != null && component.flame != null)
			{
				component.flame.gameObject.SetActive(true);
			}
			// The prefab is assumed to be kinematic with its collider off until launch, so it
			// cannot collide while loaded.
			component.GetComponent<Rigidbody2D>().isKinematic = false;
			component.enabled = true;
			this.loadedRocket.GetComponent<BoxCollider2D>().enabled = true;
			// The reference is cleared so LateUpdate or the trigger release can load a new rocket.
			this.loadedRocket = null;
			this.launchSound.pitch = UnityEngine.Random.Range(0.7f, 0.9f);
			this.hero.ui.vm.PlaySoundEffect(this.launchSound);
			this.hero.ShakeScreen();
			this.hero.vibrator.AddVibration(0.2f, 0.1f);
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(this.smokeFrontPrefab, this.smokeFront.transform.position, Quaternion.identity);
			go.GetComponent<RocketLauncherSmoke>().Init(this.hero);
			GameObject go2 = (GameObject)UnityEngine.Object.Instantiate(this.smokeBackPrefab, this.smokeBack.transform.position, Quaternion.identity);
			go2.GetComponent<RocketLauncherSmoke>().Init(this.hero);
			// Recoil pushes the hero 150 units opposite the facing direction and 20 upward, plus
			// the current fakeVelocity.
			this.hero.GetComponent<Rigidbody2D>().AddForce(new Vector2((float)((this.hero.transform.localScale.x <= 0f) ? 150 : -150), 20f) + new Vector2(this.hero.fakeVelocity.x, this.hero.fakeVelocity.y));
		}
	}

	public override void ResetHeroArmPositions()
	{
		if (this.hero != null)
		{
			Vector3 localEulerAngles = this.hero.rightArm.transform.localEulerAngles;
			localEulerAngles.z = 90f;
			this.hero.rightArm.transform.localEulerAngles = localEulerAngles;
			Vector3 localEulerAngles2 = this.hero.leftArm.transform.localEulerAngles;
			localEulerAngles2.z = 90f;
			this.hero.leftArm.transform.localEulerAngles = localEulerAngles2;
			Vector3 localScale = this.hero.leftArm.transform.localScale;
			localScale.y = 1f;
			this.hero.leftArm.transform.localScale = localScale;
			Vector3 localEulerAngles3 = base.transform.localEulerAngles;
			localEulerAngles3.z = 270f;
			base.transform.localEulerAngles = localEulerAngles3;
			base.transform.localScale = new Vector3(0.35f, 0.4f, 1f);
		}
	}

	public static string fontColor = "#c5c0a2";
}

public class RocketLauncherExplosion : MonoBehaviour
{
	public SpriteRenderer circleGradient;

	public float startTime;

	public float endTime;

	public float duration;

	public RocketLauncherExplosion()
	{
	}

	public void Init(Hero newHero)
	{
		newHero.levelCreator.AddToCurrentLevel(base.gameObject);
		this.duration = 1.1f;
		this.startTime = Time.time;
		this.endTime = this.startTime + this.duration;
		base.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1f);
		newHero.ui.vm.PlaySoundEffect(base.GetComponent<AudioSource>());
	}

	public void Update()
	{
		float num = (Time.time - this.startTime) / this.duration;
		Color color = this.circleGradient.color;
		// Alpha fades smoothly from 0.5608 to 0 over the duration; SmoothStep clamps it, so it
		// stays 0 once the duration has passed.
		color.a = Mathf.SmoothStep(0.5608f, 0f, num);
		this.circleGradient.color = color;
	}
}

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
