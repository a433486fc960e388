/*
 * Runs a ranged enemy that watches for a hero, charges a glow and fires lightning on a repeating
 * timer. Each frame, Update checks that all visibility points are on screen, retargets to the
 * nearest alive hero in view when several play, and switches between patrolling and facing the
 * hero. PrepareToShoot schedules BeginLightingUp and IsSafeToShoot with Invoke, and both
 * IsSafeToShoot and ShootLightning schedule it again, so the loop continues until CancelInvoke.
 * ConductorGradient draws the glow and ConductorIsLoweringArms eases the arms back to rest. Init
 * sets the hero, stats and attack speed that the other methods read.
 */
using UnityEngine;
using System.Collections.Generic;

public class Conductor : MonoBehaviour 
{
    #region Properties
	
	public static string fontColor = "#7c97b1";
	public List<GameObject> visibilityPoints = new List<GameObject>();

	#endregion

	#region Members
	
	public Monster monster;
	public GameObject rightArm;
	public GameObject rightShoulder;
	public GameObject leftArm;
	public GameObject leftShoulder;
	public GameObject lightningSpawnPoint;
	public GameObject lightningBoltGroupPrefab;
	public Hero hero;
	public Vector3 rightShoulderDefaultLocalEulers;
	public Vector3 leftShoulderDefaultLocalEulers;
	public ParticleSystem sparksHit;
	public float timeLastExclaimed = 0.0f;
	public bool canSeeHero = false;
	public float timeLastSawHero = 0.0f;
	
	public SpriteRenderer 	spriteRenderer;
	
	public AudioSource chargingSound;
	public ParticleSystem earSparks;
	public bool allVisibilityPointsAreVisible = false;
	public float attackSpeed;

	public Conductor thisConductor;

	public MonsterIsPatrolling monsterIsPatrolling;

	public ConductorGradient conductorGradient;
	
	#endregion

	#region Init
	
	public void Init(Hero newHero)
	{
		this.hero = newHero;
		
		this.gameObject.name = LanguageManager.GetString("Character_Conductor");
		this.timeLastExclaimed = -2.0f;
		this.canSeeHero = false;
		this.timeLastSawHero = 0.0f;

		this.rightShoulderDefaultLocalEulers = new Vector3(84.91f, 270.0f, 180.0f);
		this.leftShoulderDefaultLocalEulers = new Vector3(85.82f, 90.0f, 0.0f);

		this.rightShoulder.transform.localEulerAngles = this.rightShoulderDefaultLocalEulers;
		this.leftShoulder.transform.localEulerAngles = this.leftShoulderDefaultLocalEulers;

		var stats = this.hero.levelCreator.conductorStats;
		this.monster.baseDamage = stats.damage;
		// Health scales with the hero count; for example, 40 base health with 2 heroes gives 80.
		this.monster.maxHealth = stats.health * (this.hero.ui.gameInfo.heroes.Count);
		this.monster.health = this.monster.maxHealth;
		// A value of 0.5 halves every shot delay in PrepareToShoot and the arm-lowering time.
		this.attackSpeed = (this.hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast()) ? 0.5f : 1.0f;
	}
	
	#endregion

	#region Conductor methods
	
	public void BeginLightingUp()
	{
		// Charges only when the object is active and its sprite is being rendered, so an
		// off-screen conductor makes no charging sound.
		if( (this.gameObject.activeInHierarchy) && (this.spriteRenderer.isVisible) )
		{
			this.chargingSound.pitch = Random.Range(0.9f, 1.1f);
			this.hero.ui.vm.PlaySoundEffect(this.chargingSound);
			this.conductorGradient.BeginLightingUp();
		}
	}
	
	#endregion
	
    #region MonoBehaviour methods
	
	public void Update() 
    {
		// A stunned conductor skips the whole frame, including visibility and target updates.
		if(this.monster.monsterIsStunned.isStunned)
		{
			return;
		}

		var canBeSeenByCurrentHero = false;

		// Counts as fully visible only when every visibility point projects inside the screen
		// rectangle. A single point outside clears both flags for this frame.
		if(this.spriteRenderer.isVisible)
		{
			canBeSeenByCurrentHero = true;
			for(var i = 0; i < this.visibilityPoints.Count; ++i)
			{
				var visibilityPoint = this.visibilityPoints[i];
				var screenPoint = Camera.main.WorldToScreenPoint(visibilityPoint.transform.position);
				
				if( (screenPoint.x >= 0) && (screenPoint.x <= Screen.width) && (screenPoint.y >= 0) && (screenPoint.y <= Screen.height) )
				{
					continue;
				}
				else
				{
					canBeSeenByCurrentHero = false;
					this.canSeeHero = false;
					break;
				}
			}
			
			if( (canBeSeenByCurrentHero) && (!this.allVisibilityPointsAreVisible) )
			{
				this.allVisibilityPointsAreVisible = true;
			}
		}
		else
		{
			// Once set, allVisibilityPointsAreVisible is cleared only here, when the sprite
			// renderer stops being visible.
			if(this.allVisibilityPointsAreVisible)
			{
				this.allVisibilityPointsAreVisible = false;
				this.canSeeHero = false;
			}
		}

		if(this.allVisibilityPointsAreVisible)
		{
			// With several heroes, this picks the nearest alive hero in view; a targetDistance of
			// 0 means no candidate has been found yet.
			if(this.hero.ui.gameInfo.heroes.Count > 1)
			{
				Hero newTarget = null;
				var targetDistance = 0.0f;
				for(var i = 0; i < this.hero.ui.gameInfo.heroes.Count; ++i)
				{
					var tempHero = this.hero.ui.gameInfo.heroes[i];
					
					if( (tempHero.isAlive) && (tempHero.IsInViewFromPosition(this.transform.position)) )
					{
						var tempDistance = Vector2.Distance(tempHero.transform.position, this.transform.position);

						if( (targetDistance == 0) || (tempDistance < targetDistance) )
						{
							newTarget = tempHero;
							targetDistance = tempDistance;
						}
					}
				}

				if((newTarget != null) && (this.hero != newTarget))
				{
					this.hero = newTarget;
					this.monster.hero = this.hero;
				}
			}

			var heroIsInView = this.hero.IsInViewFromPosition(this.transform.position);
	
			if(heroIsInView)
			{
				this.timeLastSawHero = Time.time;

				if(this.monsterIsPatrolling.enabled)
				{
					this.monsterIsPatrolling.enabled = false;
				}
			}
			else
			{
				this.canSeeHero = false;
				GetComponent<MonsterAlwaysFacesHero>().enabled = false;
				this.earSparks.enableEmission = false;
				CancelInvoke();
			}
	
			// On the first frame of sight it exclaims, schedules a shot 1.05 to 1.75 s away
			// (scaled by attackSpeed), stops patrolling and starts facing the hero. CancelInvoke
			// first clears any pending shot so it is not scheduled twice.
			if( (heroIsInView) && (!this.canSeeHero) )
			{
				this.canSeeHero = true;
				CancelInvoke();
				this.monster.Exclaim();
				this.PrepareToShoot(1.05f, 1.75f);
				this.monsterIsPatrolling.enabled = false;
				this.monsterIsPatrolling.isTurning = false;
				this.monsterIsPatrolling.CancelInvoke();
				GetComponent<MonsterAlwaysFacesHero>().enabled = true;
			}
			else if( (!heroIsInView) && (this.canSeeHero) )
			{
				this.canSeeHero = false;
				GetComponent<MonsterAlwaysFacesHero>().enabled = false;
			}
			else if( (!this.monsterIsPatrolling.enabled) && (!heroIsInView) && (!this.canSeeHero) && (this.timeLastSawHero > 0.0f) && (Time.time >= this.timeLastSawHero + 2.0f) && (!monsterIsPatrolling.isTurning))
			{
				// Patrol resumes only after 2 s without sight, only if a hero has been seen since
				// Init reset timeLastSawHero to 0, and only when the patrol is not mid-turn.
				this.CancelInvoke();
				this.GetComponent<ConductorIsLoweringArms>().BeginLowering();
				this.monsterIsPatrolling.enabled = true;
			}
		}

		// Disables this component while off screen; OnBecameVisible enables it again.
		if( (this.spriteRenderer.isVisible == false ) )
		{
			this.thisConductor.enabled = false;
		}
    }

	public void OnDisable()
	{
		this.canSeeHero = false;
	}

	public void LowerArmsInAMoment()
	{
		GetComponent<ConductorIsLoweringArms>().LowerArmsInAMoment();
	}

	public void EnableLoweringArms()
	{
		var ssc = GetComponent<ConductorIsLoweringArms>();
		ssc.BeginLowering();
	}
	
	/// <summary>
	/// Starts BeginLightingUp early by the glow's fade-in time, so the glow peaks as IsSafeToShoot
	/// runs. For example, a 1.4 s delay with attackSpeed 1 lights up at 0.9 s and checks at 1.4 s.
	/// With the shown arguments and speeds of 0.5 or 1, the shortest delay is 0.525 s, still longer
	/// than the 0.5 s glow. Nothing is scheduled while the object is inactive.
	/// </summary>
	public void PrepareToShoot(float minSecs, float maxSecs)
	{
		if(this.gameObject.activeSelf)
		{
			var randomDelay = Random.Range(minSecs,maxSecs) * this.attackSpeed;
			Invoke("BeginLightingUp",randomDelay - this.conductorGradient.duration);
			Invoke("IsSafeToShoot",randomDelay);
		}
	}
	
	public void IsSafeToShoot()
	{
		this.thisConductor.earSparks.enableEmission = false;
		
		if( (this.gameObject.activeSelf) && (this.GetComponent<SpriteRenderer>().isVisible) )
		{
			var lightningDirection = (this.hero.transform.position - this.lightningSpawnPoint.transform.position).normalized;
			// Casts toward the hero against layer mask 8449 and shoots only if the first hit is on
			// layer 13. A blocked ray, a miss or an off-screen sprite retries in 2 to 3 s.
			var raycastHit = Physics2D.Raycast(this.lightningSpawnPoint.transform.position, lightningDirection, float.PositiveInfinity, 8449);
			
			if(raycastHit)
			{
				const int heroLayer = 13;
				if(raycastHit.transform.gameObject.layer == heroLayer)
				{
					this.ShootLightning();
				}
				else
				{
					this.PrepareToShoot(2.0f, 3.0f);
				}
			}
			else
			{
				this.PrepareToShoot(2.0f, 3.0f);
			}
		}
		else
		{
			this.PrepareToShoot(2.0f, 3.0f);
		}
	}
	
	/// <summary>
	/// Resets sight state, hides the glow and resumes patrol, so a hero must be spotted again
	/// before any shot is scheduled.
	/// </summary>
	public void OnBecameVisible()
	{		
		if(!this.thisConductor.enabled)
		{
			this.thisConductor.enabled = true;
		}
		
		this.canSeeHero = false;
		GetComponent<MonsterAlwaysFacesHero>().enabled = false;

		var gradientColor = this.conductorGradient.circleGradient.color;
		gradientColor.a = 0.0f;
		this.conductorGradient.circleGradient.color = gradientColor;

		if(!monsterIsPatrolling.enabled)
		{
			monsterIsPatrolling.enabled = true;
		}
	}
	
	public void OnBecameInvisible()
	{		
		// Drops pending lighting-up and shot calls, then lowers the arms after a short random
		// delay.
		this.CancelInvoke();
		this.LowerArmsInAMoment();
		this.earSparks.enableEmission = false;
	}
	
	/// <summary>
	/// Marks the shot so ConductorGradient uses its stronger alpha, and aims both shoulders at the
	/// hero with their y angle pinned to 90. It then spawns a bolt group aimed at the hero's
	/// position and schedules the next shot 3 to 4 s away.
	/// </summary>
	public void ShootLightning()
	{
		this.conductorGradient.justShotLightning = true;

		this.rightShoulder.transform.LookAt(this.hero.transform.position);
		this.leftShoulder.transform.LookAt(this.hero.transform.position);
		
		var rightTempffb = this.rightShoulder.transform.localEulerAngles;
		rightTempffb.y = 90.0f;
		this.rightShoulder.transform.localEulerAngles = rightTempffb;
		
		var leftTempffb = this.leftShoulder.transform.localEulerAngles;
		leftTempffb.y = 90.0f;
		this.leftShoulder.transform.localEulerAngles = leftTempffb;
		
		var lboltGroupObj = Instantiate(this.lightningBoltGroupPrefab, this.lightningSpawnPoint.transform.position, Quaternion.identity) as GameObject;
		var lboltGroup = lboltGroupObj.GetComponent<LightningBoltGroup>();		
		lboltGroup.Init(this.hero);
		lboltGroup.damage = this.monster.baseDamage;
		lboltGroup.conductor = this.thisConductor;
		lboltGroup.carrot.transform.position = this.hero.transform.position;
		lboltGroup.LookAtCarrot();
		lboltGroup.carrot.transform.position = this.hero.transform.position;
		lboltGroup.startPosition = this.lightningSpawnPoint.transform.position;
		lboltGroup.CreateBolts();
		
		this.PrepareToShoot(3.0f, 4.0f);
	}
	
	#endregion
}
