/*
 * Runs the Mr Bigguns weapon held by a Hero: a repeating Meow loop plays a sound and floating
 * text, the neck rises smoothly while the hero's shield is raised, and the hero's small keys stay
 * at 99 while it is active. Init must set the hero before Meow first fires, since Meow and
 * LateUpdate both read it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MrBiggunsWeapon : Weapon2
{
	public override void Awake()
	{
		base.gameObject.name = LanguageManager.GetString("Weapon_MrBigguns_10");
		// Starts the meow loop after a random 4 to 6 second delay.
		base.Invoke("Meow", UnityEngine.Random.Range(4f, 6f));
	}

	public void Meow()
	{
		this.equipSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		this.hero.ui.vm.PlaySoundEffect(this.equipSound);
		FloatingText.CreateFloatingText(this.biggunsNeck.transform.position, LanguageManager.GetString("MrBigguns_Meow"), Color.white, FloatingText.EnemySlainFontSize - 2, this.hero);
		// Cancelling every pending invoke before rescheduling leaves one queued Meow, so extra
		// calls from shield raising or attack presses restart the 4–6 second timer instead of
		// stacking.
		base.CancelInvoke();
		base.Invoke("Meow", UnityEngine.Random.Range(4f, 6f));
	}

	public void LateUpdate()
	{
		if (this.hero != null && Time.timeScale > 0f)
		{
			base.transform.localPosition = this.localPosition;
			if (this.hero.shield.IsRaised())
			{
				if (!this.shieldIsRaised)
				{
					this.shieldIsRaised = true;
					// On the first raised frame a smooth-step timer starts and a meow is queued at
					// 65% of neckUpDuration, e.g. 0.65 s for 1 s; afterwards the neck's y eases
					// from 0 to the raised height while x and z keep the raised position.
					this.sshNeck = SmoothStepHelper.CreateWithDuration(this.neckUpDuration);
					base.Invoke("Meow", this.neckUpDuration * 0.65f);
					this.biggunsNeck.transform.localPosition = this.biggunsNeckPositionUp;
				}
				Vector3 localPosition = this.biggunsNeck.transform.localPosition;
				localPosition.y = Mathf.SmoothStep(0f, this.biggunsNeckPositionUp.y, this.sshNeck.GetPercentage());
				this.biggunsNeck.transform.localPosition = localPosition;
			}
			else
			{
				this.shieldIsRaised = false;
				this.biggunsNeck.transform.localPosition = this.biggunsNeckPositionNormal;
			}
			// Written only when different, so the collectables text refreshes once instead of
			// every frame.
			if (this.hero.smallKeys != 99)
			{
				this.hero.smallKeys = 99;
				this.hero.UpdateCollectablesText();
			}
			if (this.hero.isAlive)
			{
				bool attackDown = HeroInput.GetActionDown(MimAction.Attack, this.hero);
				bool shieldBlockHeld = HeroInput.GetAction(MimAction.ShieldBlock, this.hero);
				if (attackDown)
				{
					this.beingSqueezed = true;
					this.Meow();
				}
				// Any frame without a fresh press reaches here; when a squeeze is active and
				// attack is no longer held, the hit list, solid flag and idle pose are reset.
				if (!attackDown || shieldBlockHeld || !this.hero.CanDoStuff() || this.hero.ui.weaponWheel.IsActive())
				{
					if (this.beingSqueezed && !HeroInput.GetAction(MimAction.Attack, this.hero))
					{
						this.beingSqueezed = false;
						this.creaturesAttacked.Clear();
						this.hasHitSomethingSolid = false;
						this.ResetHeroArmPositions();
					}
				}
			}
		}
	}

	public override void ResetHeroArmPositions()
	{
		Vector3 localEulerAngles = this.hero.rightArm.transform.localEulerAngles;
		localEulerAngles.z = 46.2798f;
		this.hero.rightArm.transform.localEulerAngles = localEulerAngles;
		Vector3 localEulerAngles2 = this.hero.leftArm.transform.localEulerAngles;
		localEulerAngles2.z = 56.14f;
		this.hero.leftArm.transform.localEulerAngles = localEulerAngles2;
		Vector3 localEulerAngles3 = base.transform.localEulerAngles;
		localEulerAngles3.z = -90f;
		base.transform.localEulerAngles = localEulerAngles3;
		Vector3 localScale = this.hero.leftArm.transform.localScale;
		localScale.y = 1f;
		this.hero.leftArm.transform.localScale = localScale;
		base.transform.localScale = new Vector3(0.2073303f, 0.2073303f, 1f);
	}

	public override void Init(Hero newHero)
	{
		this.hero = newHero;
		this.ResetHeroArmPositions();
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
	}

	public Hero hero;

	public GameObject point;

	public CircleCollider2D bigCircle;

	public CircleCollider2D smallCircle;

	public GameObject biggunsNeck;

	public Vector3 biggunsNeckPositionNormal;

	public Vector3 biggunsNeckPositionUp;

	public GameObject biggunsHead;

	public SmoothStepHelper sshNeck;

	public bool shieldIsRaised;

	public float neckUpDuration;

	public bool beingSqueezed;

	public List<CircleCollider2D> circles = new List<CircleCollider2D>();

	public static string fontColor = "#d5bdaf";
}
