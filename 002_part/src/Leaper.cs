/*
 * Drives a leaping monster that stays idle until provoked, then leaps at the nearest living hero
 * again and again. Init copies stats and sets attackSpeed. Update decides when the monster becomes
 * angry and can pull a leap forward. LeapTowardsHero launches the body and schedules the next leap
 * through Invoke. OnBecameInvisible heals the monster and returns it to patrolling. attackSpeed
 * multiplies every delay, so a smaller value means faster attacks. The arm and blade components
 * read and are switched by this class.
 */
using UnityEngine;
using System.Text;

public class Leaper : MonoBehaviour
{
	public Monster monster;
	public Hero hero;
	
	public bool							isAngry;
	public AudioSource					jumpSound;
	public ParticleSystem				jumpSparks;
	public AudioSource					catchingBreathSound;
	
	public LeaperArm					leftArm;
	public LeaperArm					rightArm;
	public LeaperBlade					leftBlade;
	public LeaperBlade					rightBlade;

	public CircleCollider2D				heroCheckPoint;

	public MonsterIsWalkingToTarget		monsterIsWalkingToTarget;	

	public CutsceneController			cutsceneController;

	public float						attackSpeed;

	public bool							justGotHitByGrenade;

	public void Start ()
	{
		// attackSpeed multiplies every Invoke delay and the angry arm swing, so a value of 0 would
		// make all of them instant; 1 keeps normal timing.
		if (attackSpeed == 0)
		{
			attackSpeed = 1f;
		}
	}

	public void Init (Hero newHero)
	{
		gameObject.name = LanguageManager.GetString ("Character_Leaper");
		
		hero = newHero;

		if (!Game.Global.useMonsterLevels)
		{
			MonsterStats leaperStats = hero.levelCreator.leaperStats;
			monster.baseDamage = leaperStats.damage;
			// Health scales with hero count: for example, 40 base health with 2 heroes gives 80.
			monster.maxHealth = leaperStats.health * hero.ui.gameInfo.heroes.Count;
			monster.health = monster.maxHealth;
		}

		if (hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast ())
		{
			// A multiplier of 0.5 halves the wait before and between leaps and the angry arm swing
			// time.
			attackSpeed = 0.5f;
		} else
		{
			attackSpeed = 1f;
		}

	}

	public void BecomeAngry ()
	{
		isAngry = true;
		leftArm.BecomeAngry ();
		rightArm.BecomeAngry ();
		leftBlade.enabled = true;
		rightBlade.enabled = true;

		GetComponent<MonsterAlwaysFacesHero>().enabled = true;
		// Clears any pending leap so that only one chain of scheduled leaps runs.
		CancelInvoke ();
		Invoke ("LeapTowardsHero", Random.Range (0.25f, 0.5f) * attackSpeed);	
	}

	public void Update ()
	{
		if (monster.monsterIsStunned.isStunned)
		{
			return;
		}

		if (monster.spriteRenderer.isVisible)
		{
			if (hero.ui.gameInfo.heroes.Count > 1)
			{
				//Find nearest living hero:
				Hero nearestHero = null;
				float nearestHeroDistance = 0;

				for (int i = 0; i < hero.ui.gameInfo.heroes.Count; ++i)
				{
					Hero h = hero.ui.gameInfo.heroes[i];

					if (!h.isAlive) 
					{ 
						continue;
					}

					float distanceFromLeaperToHero = Vector2.Distance (h.transform.position, transform.position);
					if (nearestHero == null || distanceFromLeaperToHero < nearestHeroDistance)
					{
						nearestHero = h;
						nearestHeroDistance = distanceFromLeaperToHero;
					}
				}

				if (nearestHero != null && hero != nearestHero)
				{
					hero = nearestHero;
					monster.hero = hero;
				}
			}

			// The monster is provoked by a grenade hit, by any lost health, or by a hero that is
			// not stealthed overlapping the check circle on layer 13.
			if (justGotHitByGrenade ||
			    monster.health < monster.maxHealth ||
			  	
			    (!hero.isStealthed && Physics2D.OverlapCircle ((Vector2)heroCheckPoint.transform.position, heroCheckPoint.radius, 1 << 13) != null))
			{
				justGotHitByGrenade = false;
				
				if (!isAngry)
				{
					BecomeAngry ();
				}

				monster.Exclaim ();

				if (!GetComponent<MonsterAlwaysFacesHero>().enabled)
				{
					GetComponent<MonsterAlwaysFacesHero>().enabled = true;
				}
				
				if (GetComponent<MonsterIsPatrolling>().enabled)
				{
					GetComponent<MonsterIsPatrolling>().enabled = false;
				}
				
				GetComponent<MonsterIsPatrolling>().CancelInvoke ();
				
				bool playerHitAttackButton = HeroInput.GetActionUp (MimAction.Attack, hero) && !HeroInput.GetAction(MimAction.ShieldBlock, hero);
				bool playerHitShieldButton = HeroInput.GetActionDown (MimAction.ShieldBlock, hero);
				bool playerHitJumpButton = HeroInput.GetActionDown (MimAction.Jump, hero);
				
				// Random.Range(0, 2) returns 0 or 1, so a jump press triggers an early leap only
				// half the time.
				if (playerHitAttackButton || playerHitShieldButton || (playerHitJumpButton && Random.Range (0, 2) == 0))
				{
					if (hero.CanDoStuff ())
					{
						CancelInvoke ();
						// Replaces the scheduled leap with one 0 to 0.25 seconds away, scaled by
						// attackSpeed.
						Invoke ("LeapTowardsHero", Random.Range (0f, 0.25f) * attackSpeed);
					}
				}
			}
		}
	}
	
	public void OnBecameInvisible ()
	{
		// The reset is skipped for cutscene and finale monsters, so they keep their damage and
		// anger when off screen.
		if (cutsceneController == null && !monster.isForFinale)
		{
			monster.health = monster.maxHealth;
			monster.UpdateSpriteForBlood ();

			GetComponent<MonsterIsPatrolling>().enabled = true;
			GetComponent<MonsterAlwaysFacesHero>().enabled = false;
			CancelInvoke ();
			isAngry = false;
			leftArm.InitIdle ();
			rightArm.InitIdle ();
		}
	}
	
	public void LeapTowardsHero ()
	{
		leftBlade.enabled = true;
		rightBlade.enabled = true;
		float projectileTime = Random.Range (0.55f, 0.8f) * attackSpeed;
		
		Vector3 point;
		
		if (monster.iciclesAreActive)
		{
			// With icicles active the leap aims at the midpoint between monster and hero, so it
			// covers half the distance.
			point = (transform.position + hero.transform.position) * 0.5f;
		}
		else
		{
			point = hero.transform.position;
		}
		
		Vector3 desiredVelocity = BaseballGrenade.GetDesiredVelocity (transform.position, point, projectileTime);
		
		CancelInvoke ();
		GetComponent<Rigidbody2D>().velocity = desiredVelocity;
		jumpSound.pitch = Random.Range (0.9f, 1.1f);
		hero.ui.vm.PlaySoundEffect (jumpSound);
		jumpSparks.Emit (35);
		// The next leap comes after the flight time plus a pause. For example, with attackSpeed 1,
		// projectileTime 0.6 and a pause of 0.6, that is (0.6 + 0.6) × 1 = 1.2 seconds.
		Invoke ("LeapTowardsHero", (projectileTime + Random.Range (0.5f, 0.75f)) * attackSpeed);
	}

	/// <summary>
	/// Colour inserted into combat log text by LeaperBlade.
	/// </summary>
	public static string fontColor = "#cddde5";

	public void PlayCatchingBreathSound ()
	{
		catchingBreathSound.pitch = Random.Range (0.9f, 1.1f);
		catchingBreathSound.enabled = true;
		hero.ui.vm.PlaySoundEffect (catchingBreathSound);
	}

	public void OnCollisionEnter2D (Collision2D coll)
	{
		// Only an angry leaper plays the catching breath sound when it lands or collides.
		if (isAngry)
		{
			PlayCatchingBreathSound ();
		}
	}
}
