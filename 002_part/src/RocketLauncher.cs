/*
 * Runs a rocket weapon that turns the hero's arms toward whatever GetClosestMonster or
 * GetClosestBossBody returns, keeps a rocket parked at the barrel tip and fires it on attack. Init
 * binds the hero and that player's red arrow marker, then loads the first rocket. LaunchRocket
 * hands the rocket to the level, starts its physics, plays feedback, spawns smoke and pushes the
 * hero back. A new rocket is loaded only after the attack input is released, or from LateUpdate
 * when no key is held and nothing is loaded.
 */
using System;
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

	/// <summary>
	/// Set by LaunchRocket and cleared in Update once attack is no longer held, which also reloads,
	/// so holding attack after a shot leaves the launcher empty.
	/// </summary>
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
		// A launcher shown inside a treasure chest is not wielded, so the component switches
		// itself off and leaves the hero's arms alone.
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
		// Player numbers start at 1, so player 1 uses marker index 0.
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
		// Input.anyKey stays true while attack is held, so this reload cannot fire in the same
		// frame as a launch.
		if (!Input.anyKey && this.loadedRocket == null)
		{
			this.LoadRocket();
		}
	}

	public void Update()
	{
		// While time is stopped there is no aiming, input handling or rocket repositioning.
		if (Time.timeScale <= 0f)
		{
			return;
		}
		if (this.hero.isAlive)
		{
			// Both targets are looked up every frame, and a monster takes precedence over a boss
			// body.
			Monster closestMonster = this.GetClosestMonster(this.hero.rightArm.transform.position, true);
			BossBody closestBossBody = this.GetClosestBossBody(this.hero.rightArm.transform.position, true);
			float aimPitch = 0f;
			if (closestMonster != null)
			{
				this.hero.rightArm.transform.LookAt(closestMonster.transform.position);
				// The pitch from LookAt becomes a Z rotation of 90 minus pitch, with X and Y
				// zeroed so the arm only turns in the 2D plane. For example, a pitch of 30 gives Z
				// 60.
				aimPitch = this.hero.rightArm.transform.localEulerAngles.x;
				Vector3 localEulerAngles = this.hero.rightArm.transform.localEulerAngles;
				localEulerAngles.x = 0f;
				localEulerAngles.y = 0f;
				localEulerAngles.z = 90f - aimPitch;
				this.hero.rightArm.transform.localEulerAngles = localEulerAngles;
				this.redArrow.transform.position = closestMonster.redArrowPosition.transform.position + new Vector3(0f, 0.2f, 0f);
				this.redArrow.gameObject.SetActive(true);
			}
			else if (closestBossBody != null)
			{
				this.hero.rightArm.transform.LookAt(closestBossBody.transform.position);
				aimPitch = this.hero.rightArm.transform.localEulerAngles.x;
				Vector3 localEulerAngles2 = this.hero.rightArm.transform.localEulerAngles;
				localEulerAngles2.x = 0f;
				localEulerAngles2.y = 0f;
				localEulerAngles2.z = 90f - aimPitch;
				this.hero.rightArm.transform.localEulerAngles = localEulerAngles2;
				this.redArrow.transform.position = closestBossBody.boss.healthBar.transform.position + new Vector3(0f, 0.2f, 0f);
				this.redArrow.gameObject.SetActive(true);
			}
			else
			{
				// With no target, the marker is hidden, the remembered monster is cleared and both
				// arms return to rest.
				this.redArrow.gameObject.SetActive(false);
				if (this.lastClosestMonster != null)
				{
					this.lastClosestMonster = null;
				}
				this.ResetHeroArmPositions();
			}
			// The left arm copies the right arm's Z so both hands hold the launcher at the same
			// angle.
			Vector3 localEulerAngles3 = this.hero.leftArm.transform.localEulerAngles;
			localEulerAngles3.z = this.hero.rightArm.transform.localEulerAngles.z;
			this.hero.leftArm.transform.localEulerAngles = localEulerAngles3;
			bool attackPressed = HeroInput.GetActionDown(MimAction.Attack, this.hero);
			bool shieldBlockHeld = HeroInput.GetAction(MimAction.ShieldBlock, this.hero);
			if (attackPressed && !shieldBlockHeld && this.hero.CanDoStuff() && !this.hero.ui.weaponWheel.IsActive())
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
		// This runs even when the hero is dead, so a loaded rocket stays at the tip.
		if (this.loadedRocket != null)
		{
			this.loadedRocket.transform.position = this.tip.transform.position;
		}
	}

	public void LoadRocket()
	{
		if (this.loadedRocket == null)
		{
			// Parented to the launcher so it follows the arm, at 0.5 x 0.6 of the launcher's
			// scale.
			this.loadedRocket = (GameObject)UnityEngine.Object.Instantiate(this.rocketPrefab, this.tip.transform.position, Quaternion.identity);
			this.loadedRocket.transform.parent = base.transform;
			Vector3 localEulerAngles = this.loadedRocket.transform.localEulerAngles;
			localEulerAngles.z = 0f;
			this.loadedRocket.transform.localEulerAngles = localEulerAngles;
			this.loadedRocket.transform.localScale = new Vector3(0.5f, 0.6f, 1f);
			RocketLauncherRocket rocket = this.loadedRocket.GetComponent<RocketLauncherRocket>();
			rocket.rocketLauncher = this;
			// Shrine effects are copied when the rocket is loaded, so a change made later does not
			// affect a rocket that is already loaded.
			if (ShrineEffectsManager.Global.doubleDamageEffectIsActive)
			{
				rocket.doubleDamageEffect.SetActive(true);
			}
			if (ShrineEffectsManager.Global.coldEffectIsActive)
			{
				rocket.coldEffect.SetActive(true);
			}
			if (ShrineEffectsManager.Global.fireEffectIsActive)
			{
				rocket.fireEffect.SetActive(true);
			}
		}
	}

	public void LaunchRocket()
	{
		if (this.loadedRocket != null)
		{
			this.triggerIsSqueezed = true;
			this.hero.stats.attacksPerformed++;
			this.hero.levelCreator.AddToCurrentLevel(this.loadedRocket);
			// 0.175 x 0.24 is the loaded scale 0.5 x 0.6 times the launcher's rest scale 0.35 x
			// 0.4.
			this.loadedRocket.transform.localScale = new Vector3(0.175f, 0.24f, 1f);
			// A hero facing left has a negative X scale, so the rocket is mirrored to match.
			if (this.hero.transform.localScale.x < 0f)
			{
				Vector3 localScale = this.loadedRocket.transform.localScale;
				localScale.x = localScale.x * -1f;
				this.loadedRocket.transform.localScale = localScale;
			}
			RocketLauncherRocket rocket = this.loadedRocket.GetComponent<RocketLauncherRocket>();
			if (rocket != null && rocket.flame != null)
			{
				rocket.flame.gameObject.SetActive(true);
			}
			rocket.GetComponent<Rigidbody2D>().isKinematic = false;
			rocket.enabled = true;
			this.loadedRocket.GetComponent<BoxCollider2D>().enabled = true;
			// Clearing the reference lets LoadRocket create the next rocket.
			this.loadedRocket = null;
			this.launchSound.pitch = UnityEngine.Random.Range(0.7f, 0.9f);
			this.hero.ui.vm.PlaySoundEffect(this.launchSound);
			this.hero.ShakeScreen();
			this.hero.vibrator.AddVibration(0.2f, 0.1f);
			GameObject frontSmoke = (GameObject)UnityEngine.Object.Instantiate(this.smokeFrontPrefab, this.smokeFront.transform.position, Quaternion.identity);
			frontSmoke.GetComponent<RocketLauncherSmoke>().Init(this.hero);
			GameObject backSmoke = (GameObject)UnityEngine.Object.Instantiate(this.smokeBackPrefab, this.smokeBack.transform.position, Quaternion.identity);
			backSmoke.GetComponent<RocketLauncherSmoke>().Init(this.hero);
			// Recoil is 150 against the facing direction plus 20 upward, plus fakeVelocity. A hero
			// facing right (X scale above 0) gets -150.
			this.hero.GetComponent<Rigidbody2D>().AddForce(new Vector2((float)((this.hero.transform.localScale.x <= 0f) ? 150 : -150), 20f) + new Vector2(this.hero.fakeVelocity.x, this.hero.fakeVelocity.y));
		}
	}

	/// <summary>
	/// Does nothing until Init has set the hero.
	/// </summary>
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
