/*
 * Runs a held-fire flamethrower. Each frame, Update calls ActivateFlame while attack is held and
 * the hero can act, has no shield raised, has the weapon wheel closed and has a horizontal scale
 * of at least 0.7 in size. In every other case it calls DeactivateFlame. ActivateFlame swaps the
 * idle particle emission for the active one, enlarges the trigger and starts a throwing sound that
 * reschedules itself. DeactivateFlame reverses those steps and cancels the pending sound. The
 * active flame is parented to the hero, so its position is set again from the weapon every active
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class Flamethrower : Weapon2 
{
	public GameObject tip;
	public Hero hero;
	public Monster lastClosestMonster;

	public SpriteRenderer redArrow;
	
	public ParticleSystem flameInactive;
	public ParticleSystem flameActive;

	public static string fontColor = "#ff7d1d";
	
	public AudioClip throwingClip;
	public AudioSource throwingSound;
	
	public float clipTimeMin;
	public float clipTimeMax;

	/// <summary>
	/// The active flame's starting offset in weapon space, used to place it after it has been
	/// reparented.
	/// </summary>
	public Vector3 activeFlameOrigLocalPosition;

	public FlamethrowerTrigger trigger;
	public FlamethrowerTriggerCollider triggerCollider;

	[Header("Cold Flame Particles")]
	public ParticleSystem coldFlameParticles;
	
	public override void Awake()
	{
		gameObject.name = LanguageManager.GetString("Weapon_Flamethrower_10");
		activeFlameOrigLocalPosition = flameActive.transform.localPosition;
	}

	public void OnEnable()
	{
		ResetHeroArmPositions();
	}

	public void OnDisable()
	{
		DeactivateFlame();
	}

	public override void Init(Hero newHero)
	{
		hero = newHero;
		// hero is set before SetActive because OnEnable calls ResetHeroArmPositions, which uses
		// hero without a check.
		trigger.hero = hero;
		
		if(!gameObject.activeSelf)
		{
			trigger.hero = hero;
			triggerCollider.hero = hero;
			gameObject.SetActive(true);
		}
		
		ResetHeroArmPositions();
		
		// Starts from the idle state with only the inactive emission on.
		DeactivateFlame();
		
		Flamethrower flamethrower = (Flamethrower)GetComponent(typeof(Flamethrower));
		flamethrower.enabled = true;
	}
	
	public void PlayThrowingSound()
	{
		if(gameObject.activeSelf)
		{
			throwingSound.pitch = Random.Range(0.75f, 1.0f);
			hero.ui.vm.PlaySoundEffect(throwingSound);
			
			// Reschedules itself after a random delay between clipTimeMin and clipTimeMax. The
			// loop stops when the object is inactive or when DeactivateFlame calls CancelInvoke.
			Invoke("PlayThrowingSound", Random.Range(clipTimeMin, clipTimeMax));
		}
	}
	
	public void ActivateFlame()
	{
		if(flameInactive.enableEmission)
		{
			flameInactive.enableEmission = false;
		}
		
		// Runs only on the first frame of a burst, so holding the button counts as one attack and
		// starts one sound loop.
		if(!flameActive.enableEmission)
		{
			hero.stats.attacksPerformed += 1;

			if (flameActive.transform.parent != hero.transform)
			{
				// Once parented to the hero, the particles no longer follow the weapon's rotation.
				flameActive.transform.parent = hero.transform;
			}
			flameActive.enableEmission = true;

			if (coldEffect.activeSelf)
			{
				coldFlameParticles.enableEmission = true;
			}

			FlamethrowerTrigger flamethrowerTrigger = (FlamethrowerTrigger)GetComponent(typeof(FlamethrowerTrigger));
			flamethrowerTrigger.Enlarge();
			
			PlayThrowingSound();
		}

		// Runs every active frame, moving the flame to the weapon's original local offset
		// converted to world space.
		flameActive.transform.position = transform.TransformPoint(activeFlameOrigLocalPosition);
	}
	
	public void DeactivateFlame()
	{
		if(flameInactive && !flameInactive.enableEmission)
		{
			flameInactive.enableEmission = true;
		}
		
		if (flameActive && flameActive.enableEmission)
		{
			flameActive.enableEmission = false;
			
			if (coldEffect.activeSelf)
			{
				coldFlameParticles.enableEmission = false;
			}

			FlamethrowerTrigger flamethrowerTrigger = (FlamethrowerTrigger)GetComponent(typeof(FlamethrowerTrigger));
			flamethrowerTrigger.Shrink();
			
			// Cancels every pending Invoke on this component, which ends the PlayThrowingSound
			// loop.
			CancelInvoke();
		}
	}
	
	public void Update()
	{	
		if (hero.CanDoStuff() 
			&& !hero.shield.IsRaised()
			&& !hero.ui.weaponWheel.IsActive())
		{
			if(HeroInput.GetAction(MimAction.Attack, hero))
			{				
				// Compares the magnitude of localScale.x, so both 1 and -1 pass and 0.5 does not.
				if (Mathf.Abs(hero.transform.localScale.x) >= 0.7f)
				{
					ActivateFlame();
				}
				else
				{
					DeactivateFlame();
				}
			}
			else
			{
				DeactivateFlame();
			}
		}
		else
		{
			DeactivateFlame();
		}
	}
	
	public override void ResetHeroArmPositions()
	{
		// Right arm
		Vector3 rightArmEulerAngles = hero.rightArm.transform.localEulerAngles;
		rightArmEulerAngles.z = 68.36063f;
		hero.rightArm.transform.localEulerAngles = rightArmEulerAngles;
		
		// Left arm
		Vector3 leftArmEulerAngles = hero.leftArm.transform.localEulerAngles;
		leftArmEulerAngles.z = 76.62994f;
		hero.leftArm.transform.localEulerAngles = leftArmEulerAngles;
		Vector3 leftArmScale = hero.leftArm.transform.localScale;
		leftArmScale.y = 1;
		hero.leftArm.transform.localScale = leftArmScale;
		
		transform.localPosition = new Vector3(-0.1071884f, -0.4355906f, 0.0f);
		transform.localScale = new Vector3(0.4f, 0.4f, 0.0f);
		
		Vector3 euler = transform.localEulerAngles;
		// Sets the weapon's z angle to the negative of the left arm's angle.
		euler.z = -76.62994f;
		transform.localEulerAngles = euler;
	}
}
