/*
 * Handles a thrown grenade weapon, where the same component acts as the hero's held grenade and,
 * in spawned copies, as the live projectile. While held, Update points a red arrow at the nearest
 * monster. On an attack press it spawns a copy from the prefab, disables that copy's script,
 * starts its fuse and launches it with a velocity from GetDesiredVelocity. The copy bounces with
 * throttled sounds, then Explode damages and pushes what is in range and destroys it, and
 * releasing the attack key calls Init to show the held grenade again.
 */
using UnityEngine;

[System.Serializable]
public class BaseballGrenade : WeaponWithAutoaim
{
	// prefab
	public GameObject baseballGrenadePrefab;
	
	// external
	public GameObject explosionPrefab; // assigned in prefab!
	public AudioSource bounceSound, throwSound;
	
	// internal
	public bool hasExploded;
	public BaseballGrenadeRotator rotator;
	/// <summary>
	/// Time of the last bounce sound; 0 means there has been no collision yet.
	/// </summary>
	public float lastTimeCollided;
	public SpriteRenderer spriteRenderer;
	/// <summary>
	/// Set on the throw frame and cleared on release, which then calls Init to restore the held
	/// pose.
	/// </summary>
	public bool handsAreEmpty;
	
	// strings
	public static string fontColor = "#9f998e";
	
	/// <summary>
	/// Hides this hero's aim arrow whenever the grenade is disabled, so it doesn't stay on screen.
	/// </summary>
	public void OnDisable()
	{
		if (redArrow != null)
		{
			redArrow.gameObject.SetActive(false);
		}
	}

	public override void Awake()
	{
		// sprite
		spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		
		// scale
		transform.localScale = new Vector3(0.35f, 0.35f, 1);
		
		// name
		gameObject.name = LanguageManager.GetString("Weapon_Grenades_10");
	}
	
	public void OnCollisionEnter2D(Collision2D coll)
	{
		// Any contact ends the spin started by BeginRotating.
		if (rotator.enabled)
		{
			rotator.enabled = false;
		}
		
		// Bounce sounds play at most once per 0.333 s: contacts at 2.0 s and 2.2 s give one sound,
		// and a contact at 2.4 s gives another.
		if (lastTimeCollided == 0 || Time.time >= (lastTimeCollided + 0.333f))
		{
			lastTimeCollided = Time.time;
			
			// bounce sound
			hero.ui.vm.PlaySoundEffect(bounceSound);
		}
		
		// check if it's colliding into a leaper that is NOT angry
		if (coll.gameObject.CompareTag("Monster"))
		{
			Leaper leaper = coll.gameObject.GetComponent<Leaper>();
			
			if (leaper != null && !leaper.isAngry)
			{
				// Sets the flag and runs the leaper's Update at once so that it reacts in this
				// same frame.
				leaper.justGotHitByGrenade = true;
				leaper.Update();
			}
		}
	}
	
	public override void Init(Hero newHero)
	{
    	hero = newHero;
    	
    	// redArrow
		redArrow = hero.ui.redArrows[hero.player.number - 1];


    	// position/rotation
    	transform.localPosition = localPosition;
		
		Vector3 localEulerAngles = hero.rightArm.transform.localEulerAngles;
		localEulerAngles.z = 398.3544f;
		hero.rightArm.transform.localEulerAngles = localEulerAngles;
		localEulerAngles = hero.leftArm.transform.localEulerAngles;
		localEulerAngles.z = 33.52821f;
		hero.leftArm.transform.localEulerAngles = localEulerAngles;
		
		Vector3 localScale = hero.leftArm.transform.localScale;
		localScale.y = 1;
		hero.leftArm.transform.localScale = localScale;
		transform.localScale = new Vector3(0.35f, 0.35f, 1);
		
		// visibility
		spriteRenderer.enabled = true;
		
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}
	
	public void Update()
	{
		if (Time.timeScale > 0)
		{
			transform.localPosition = localPosition;
			
 			if (hero.isAlive)
			{
				// closest monster
				Monster closestMonster = GetClosestMonster(transform.position, false);
				
				// the closestMonster that we grab here is used for:
				
				// 1. red arrows
				if (closestMonster != null)
				{
					// The arrow sits 0.2 units above the target's arrow anchor.
					redArrow.transform.position = closestMonster.redArrowPosition.transform.position + new Vector3(0, 0.2f, 0);
					redArrow.gameObject.SetActive(true);
				}
				else
				{
					redArrow.gameObject.SetActive(false);
				
					if (lastClosestMonster != null)
					{
						lastClosestMonster = null;
					}
				}
				
				// attack if you are pressing the key
				bool attackWasPressed = HeroInput.GetActionDown(MimAction.Attack, hero);
				bool blockIsPressed = HeroInput.GetAction(MimAction.ShieldBlock, hero);
				
				if (attackWasPressed && !blockIsPressed && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
				{
					handsAreEmpty = true;
					
					// move arms
					Vector3 localEulerAngles = hero.rightArm.transform.localEulerAngles;
					localEulerAngles.z = 433.102f;
					hero.rightArm.transform.localEulerAngles = localEulerAngles;
					localEulerAngles = hero.leftArm.transform.localEulerAngles;
					localEulerAngles.z = 74.19073f;
					hero.leftArm.transform.localEulerAngles = localEulerAngles;
					
					// stats
					hero.stats.attacksPerformed++;
					
					// spawn a new grenade
					GameObject newGrenade = (GameObject)GameObject.Instantiate(baseballGrenadePrefab, transform.position, transform.rotation);
					
					hero.levelCreator.AddToCurrentLevel(newGrenade);

					newGrenade.GetComponent<SpriteRenderer>().enabled = true;
					// Disabling the copy's script keeps it from running the held-weapon Update; it
					// still gets the hero, which its bounce sounds and Explode use.
					newGrenade.GetComponent<BaseballGrenade>().enabled = false;
					newGrenade.GetComponent<BaseballGrenade>().hero = hero;
					newGrenade.GetComponent<BaseballGrenade>().PullPin();
					newGrenade.GetComponent<Rigidbody2D>().isKinematic = false;
					
					newGrenade.GetComponent<CircleCollider2D>().enabled = true;
					newGrenade.GetComponent<PolygonCollider2D>().enabled = true;

					newGrenade.GetComponent<BaseballGrenade>().baseDamage = baseDamage;			
					
					// Without a monster, the throw goes to the hero's fallback target, and a
					// random offset of up to one unit on each axis spreads the throws.
					Vector3 positionToFollow = (closestMonster != null) ? closestMonster.transform.position : hero.baseballGrenadeEmptyTarget.transform.position;
                    
					positionToFollow.x += UnityEngine.Random.Range(-1f, 1f);
					positionToFollow.y += UnityEngine.Random.Range(-1f, 1f);
					
					float timeToTarget = UnityEngine.Random.Range(0.75f, 1f);
					
					RaycastHit2D hit = Physics2D.Linecast(new Vector2(transform.position.x, transform.position.y), new Vector2(positionToFollow.x, positionToFollow.y), 1);
                    
					// When the straight line to the target is blocked, the flight time changes: a
					// lower target gets 50–75% of it and a higher one 150–175%, e.g. 0.8 s becomes
					// 0.4–0.6 s or 1.2–1.4 s.
					if (hit) { timeToTarget *= (positionToFollow.y < transform.position.y) ? UnityEngine.Random.Range(0.5f, 0.75f) : UnityEngine.Random.Range(1.5f, 1.75f); }
    
		       	    Vector3 finalAngle = GetDesiredVelocity(newGrenade.transform.position, positionToFollow, timeToTarget);
    
                    newGrenade.GetComponent<Rigidbody2D>().velocity = finalAngle;
                    
                    newGrenade.GetComponent<BaseballGrenadeRotator>().BeginRotating();
                    
                    hero.ui.vm.PlaySoundEffect(throwSound);
                    
                    // visibility
					spriteRenderer.enabled = false;
				}
				else if (handsAreEmpty && !HeroInput.GetAction(MimAction.Attack, hero))
				{
					handsAreEmpty = false;
        			Init(hero); // for that dopamine effect -- this is also done for the throwing knives
        		}
			}
 			else
			{
				if (redArrow.gameObject.activeSelf)
				{
					redArrow.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void PullPin()
	{
		// Fuse: Explode runs 1.5–1.75 s later unless a nearby blast triggers it first.
		Invoke("Explode", UnityEngine.Random.Range(1.5f, 1.75f));
	}
	
	public void Explode()
	{
		if (hasExploded == false)
		{
			hasExploded = true;
			
			GameObject explosion = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
			explosion.GetComponent<BaseballGrenadeExplosion>().Init(hero);	
			
			hero.levelCreator.AddToCurrentLevel(explosion);
			
			// vibration
			int num = 0;
			while (num < hero.ui.gameInfo.heroes.Count)
			{
				Hero heroToVibrate = hero.ui.gameInfo.heroes[num];
				heroToVibrate.vibrator.AddVibration(0.2f, 0.1f);
				num++;
			}
			
			hero.ui.prefabMaster.CreateScorchMark(transform.position);
			
			// damage monsters
			Collider2D[] hitCollider2Ds = Physics2D.OverlapCircleAll(transform.position, 1.75f, 4334336);
			int damageBeforeModifierEffects = hero.baseDamage + baseDamage + hero.passives.gear_grenadeDamage + hero.passives.gear_baseDamage + hero.passives.gear_explosionDamage;
			int damageDealt = hero.GetAdjustedDamage(damageBeforeModifierEffects);
			if (doubleDamageEffect.activeSelf) { damageDealt *= 2; }
			if (coldEffect.activeSelf)
			{
				hero.ui.icicleShattering.transform.position = transform.position;
				hero.ui.icicleShattering.Emit(20);
			}
			
			// determine if we will be doing a crit 
			bool isCrit = (damageDealt != damageBeforeModifierEffects * 2) ? false : true;
			PrefabMaster.PushRigidbodiesFromExplosion(hitCollider2Ds, this.gameObject, damageDealt, hero, isCrit, coldEffect.activeSelf, fireEffect.activeSelf);	
			
			// Boss bodies are checked with a separate single-collider query, so a blast damages at
			// most one boss body.
			Collider2D hit = Physics2D.OverlapCircle(transform.position, 1.75f, 1073741824);
			
			if (hit != null && hit.gameObject.CompareTag("BossBody"))
			{
				Vector3 finalHitPoint = (transform.position + hit.gameObject.transform.position) / 2;
				
				hero.stats.damageDealt += damageDealt;
				hit.gameObject.GetComponent<BossBody>().DealDamageAndStuff(damageDealt, finalHitPoint, true, isCrit);
				hero.passives.GiveHealthOnHit();
			}
			
			// The grenade is destroyed after one detonation, and the guard above makes any later
			// call do nothing.
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Horizontal speed is the x distance divided by t, and vertical speed is the height difference
	/// divided by t plus the 3D Physics.gravity magnitude times t. Example: from (0,0) to (3,1)
	/// with t = 1 gives x speed 3 and y speed 1 + g. Z is zeroed first, so a target straight above
	/// gives zero horizontal speed.
	/// </summary>
	public static Vector3 GetDesiredVelocity(Vector3 origin, Vector3 target, float timeToTarget)
    {
    	origin.z = 0;
    	target.z = 0;

        Vector3 toTarget = target - origin;
        Vector3 toTargetXZ = toTarget;
        toTargetXZ.y = 0;

        float y = toTarget.y;
        float xz = toTargetXZ.magnitude;

        float t = timeToTarget;
        float v1 = y / t;
        float v2 = v1 + 1 * Physics.gravity.magnitude * t;
        float v3 = xz / t;

        Vector3 finalVec = toTargetXZ.normalized;
        finalVec *= v3;
        finalVec.y = v2;

        return finalVec;
    }
}
