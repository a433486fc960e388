/*
 * Runs the fire mage's sight and attack cycle. While the mage is visible and not stunned, Update
 * picks the nearest visible living hero when there are several heroes. On first sight the mage
 * exclaims, stops patrolling, turns to face the hero and schedules an arm raise. The cycle is:
 * RaiseArmsInAMoment, then BeginRaisingArms (a raycast confirms line of sight and the raise
 * animation starts), then the raising component calls CastInAMoment, then CastFlameBall, then
 * BeginLoweringArms. The lowering component then calls RaiseArmsInAMoment again. Every delay is
 * multiplied by attackSpeed, and patrolling resumes once the hero has been out of sight for 2 ×
 * attackSpeed seconds.
 */
using UnityEngine;

public class FireMage : MonoBehaviour 
{
	public Monster monster;
	public FireMageFlameBall flameBallPrefab;
	public FireMageIsRaisingArms isRaisingArms;
	public FireMageIsLoweringArms isLoweringArms;
	public GameObject leftShoulder;
	public GameObject rightShoulder;
	public Vector3 rightShoulderDefaultLocalEulers;
	public Vector3 leftShoulderDefaultLocalEulers;
	public Vector3 rightShoulderRaisedLocalEulers;
	public Vector3 leftShoulderRaisedLocalEulers;
	public float timeLastExclaimed;
	public bool canSeeHero;
	public float timeLastSawHero;
	public SpriteRenderer spriteRenderer;
	public Hero hero;
	public float attackSpeed;
	public static string fontColor = "#f77e35";

	[Header("Monster Is Patrolling")]
	public MonsterIsPatrolling monsterIsPatrolling;
	
	public void Init (Hero newHero)
	{
		hero = newHero;
		gameObject.name = LanguageManager.GetString ("Character_FireMage");
		MonsterStats stats = hero.levelCreator.fireMageStats;
		monster.baseDamage = stats.damage;
		// Health scales with the number of heroes: 10 base health with 2 heroes gives 20.
		monster.maxHealth = stats.health * hero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
		// attackSpeed multiplies every delay, so 0.5 under the faster-attack punishment halves
		// them all.
		attackSpeed = !hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast () ? 1 : 0.5f;
	}

	public void Update ()
	{
		// A stunned mage makes no sight or state changes this frame.
		if (monster.monsterIsStunned.isStunned)
		{
			return;
		}
		if (spriteRenderer.isVisible)
		{
			if (hero.ui.gameInfo.heroes.Count > 1)
			{
				Hero closestHero = null;
				// Zero means no hero has been found yet, so the first visible hero is always
				// taken.
				float closestDistance = 0;

				for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i ++)
				{
					Hero loopingHero = hero.ui.gameInfo.heroes [i];
					if (loopingHero.isAlive)
					{
						if (loopingHero.IsInViewFromPosition (transform.position))
						{
							float distanceToThisHero = Vector2.Distance (loopingHero.transform.position, transform.position);
							if (closestDistance == 0 || distanceToThisHero < closestDistance)
							{
								closestHero = loopingHero;
								closestDistance = distanceToThisHero;
							}
						}
					}
				}
				if (closestHero != null && this.hero != closestHero)
				{
					hero = closestHero;
					// monster.hero is kept in step so that the other monster components target the
					// same hero.
					monster.hero = hero;
				}
			}

			bool canNowSeeHero = hero.IsInViewFromPosition (transform.position);
			if (canNowSeeHero)
			{
				timeLastSawHero = Time.time;
				if (monsterIsPatrolling.enabled)
				{
					monsterIsPatrolling.enabled = false;
				}
			}
			if (canNowSeeHero && ! canSeeHero)
			{
				canSeeHero = true;
				// Drops any pending raise, cast or lower, so each new sighting starts the cycle
				// from a fresh raise.
				CancelInvoke ();
				monster.Exclaim ();
				RaiseArmsInAMoment ();
				monsterIsPatrolling.enabled = false;
				monsterIsPatrolling.isTurning = false;
				monsterIsPatrolling.CancelInvoke ();
				GetComponent <MonsterAlwaysFacesHero> ().enabled = true;
			}
			else if (! canNowSeeHero && canSeeHero)
			{
				canSeeHero = false;
				GetComponent <MonsterAlwaysFacesHero> ().enabled = false;
			}
			else if (!monsterIsPatrolling.enabled &&  !canNowSeeHero && !canSeeHero && timeLastSawHero > 0 && (Time.time >= timeLastSawHero + 2 * attackSpeed))
			{
				// Patrol is not restarted while a patrol turn is still in progress.
				if (! monsterIsPatrolling.isTurning)
				{
					CancelInvoke ();
					BeginLoweringArms ();
					monsterIsPatrolling.enabled = true;
				}
			}
		}
	}

	public void BeginRaisingArms ()
	{
		if (gameObject.activeSelf && spriteRenderer.isVisible)
		{
			// Casts toward the hero with a fixed layer mask; the attack starts only if the first
			// hit is tagged Hero and the hero is not stealthed, otherwise another raise is
			// scheduled.
			RaycastHit2D hit = Physics2D.Raycast (transform.position, (hero.transform.position - transform.position).normalized, Mathf.Infinity, 8193);
			if (hit && hit.transform.gameObject.CompareTag ("Hero") && ! hero.isStealthed)
			{
				if (! isRaisingArms.enabled)
				{
					isRaisingArms.RaiseArms ();
					isRaisingArms.enabled = true;
					// Disabling this component fires OnDisable, which resets the shoulders to the
					// defaults that RaiseArms has just used as its start pose.
					enabled = false;
				}
			}
			else
			{
				RaiseArmsInAMoment ();
			}
		}
	}

	public void BeginLoweringArms ()
	{
		if (gameObject.activeSelf)
		{
			isLoweringArms.LowerArms ();
			isLoweringArms.enabled = true;
			enabled = true;
		}
	}

	public void CastFlameBall ()
	{
		monsterIsPatrolling.CancelInvoke ();
		if (gameObject.activeSelf && gameObject.activeInHierarchy)
		{
			leftShoulder.transform.LookAt (hero.transform.position);
			rightShoulder.transform.LookAt (hero.transform.position);

			Vector3 localScale = transform.localScale;
			// When the mage is mirrored (negative x scale), both shoulders' local y angle is
			// forced to 90 after LookAt.
			if (localScale.x < 0)
			{
				Vector3 leftRotation = leftShoulder.transform.localEulerAngles;
				leftRotation.y = 90;
				leftShoulder.transform.localEulerAngles = leftRotation;

				Vector3 rightRotation = rightShoulder.transform.localEulerAngles;
				rightRotation.y = 90;
				rightShoulder.transform.localEulerAngles = rightRotation;
			}
			
			GameObject flameBallObject = (GameObject)Instantiate (flameBallPrefab.gameObject, transform.position, Quaternion.identity);
			FireMageFlameBall flameBall = flameBallObject.GetComponent <FireMageFlameBall> ();
			flameBall.damage = monster.baseDamage;
			// The ball's target point is set to the hero's position at cast time.
			flameBall.carrot.transform.position = hero.transform.position;
			flameBall.Init (hero);
		}
		// Scheduled outside the active check, so the lowering step is queued even when no ball was
		// cast.
		Invoke ("BeginLoweringArms", 0.35f * attackSpeed);
	}
	
	public void CastInAMoment ()
	{
		// At attackSpeed 1 the ball leaves 0.2 seconds after the raise finishes.
		Invoke ("CastFlameBall", 0.2f * attackSpeed);
	}

	public void RaiseArmsInAMoment ()
	{
		// A random wait keeps mages out of step: 0.35–0.8 seconds, or 0.175–0.4 seconds at
		// attackSpeed 0.5.
		Invoke ("BeginRaisingArms", UnityEngine.Random.Range (0.35f, 0.8f) * attackSpeed);
	}

	/// <summary>
	/// Runs whenever this component or its object is disabled: it cancels the pending cycle steps,
	/// snaps the arms down and sets the component enabled again.
	/// </summary>
	public void OnDisable ()
	{
		CancelInvoke ();
		SetArmsAsLowered ();
		enabled = true;
	}

	public void SetArmsAsLowered ()
	{
		rightShoulder.transform.localEulerAngles = rightShoulderDefaultLocalEulers;
		leftShoulder.transform.localEulerAngles = leftShoulderDefaultLocalEulers;
	}
}
