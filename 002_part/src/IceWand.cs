/*
 * Drives an auto-aiming ice wand held in the hero's right arm. In each LateUpdate, while the hero
 * stands still and can act, it finds the nearest clear monster in front of the hero, falling back
 * to boss bodies. It then points the red arrow and the arm at that target and fires a targeted
 * bolt on an Attack press. With no target, holding Attack raises the arm, and anything else
 * restores the rest pose. Init supplies the hero, the red arrow and the arm parenting that the
 * other methods read.
 */
using UnityEngine;

[System.Serializable]
public class IceWand : WeaponWithAutoaim
{
	public static string fontColor = "#80dbf2";
	
	public GameObject boltPrefab;
	public GameObject boltSpawnPoint;
	public ParticleSystem readyToFireShine;
	
	public SpriteRenderer circleGradient;
	public AudioSource boltSpawnSound;
	public AudioSource readyToFireSound;
	public ParticleSystem floatySparkles;
	public AudioSource noTargetSound;
	public ParticleSystem launchParticles;
	public bool armIsActive;
	
	/// <summary>
	/// Hides the aiming arrow and stops sparkle emission while the wand is off; OnEnable turns
	/// emission back on.
	/// </summary>
	public void OnDisable()
	{
		if ( this.redArrow != null )
			redArrow.gameObject.SetActive(false);
		
		if ( this.floatySparkles )
			this.floatySparkles.enableEmission = false;
	}
	
	public void OnEnable()
	{
		if ( this.floatySparkles )
			this.floatySparkles.enableEmission = true;
	}
	
	public override void Awake()
	{
		gameObject.name = LanguageManager.GetString("Weapon_IceWand_10");
		
		// ResetHeroArmPositions reads this.hero, so this branch depends on hero already being set
		// when Awake runs.
		if ( transform.parent.gameObject.name == "RightArm" )
		{
			ResetHeroArmPositions();
		}
	}
	
	/// <summary>
	/// Returns the nearest collider in front of the hero that has no solid layer-0 collider on the
	/// line to it. It returns null when the array is empty or nothing qualifies.
	/// </summary>
	public Collider2D GetClosestEnemyCollider(Collider2D[] colliders)
	{
		Collider2D closestTarget = null;
		float closestTargetDist = 0;
		if ( colliders.Length > 0 )
		{
			for( int i = 0; i < colliders.Length; i++ )
			{
				Collider2D monsterCollider = colliders[i];
				// Empty slots are skipped, since the arrays passed in are new and only partly
				// filled. Facing comes from the sign of the hero's x scale, with zero counting as
				// facing right.
				if ( monsterCollider != null )
				{
					// Filter out dead ones, if there are any
					if ( monsterCollider.gameObject.layer == 8 && monsterCollider.GetComponent(typeof(Monster)) == null )
						continue;
						
					// Filter out monsters not in front of us
					if ( ( this.hero.transform.localScale.x >= 0 && monsterCollider.transform.position.x < this.hero.transform.position.x ) ||
						 ( this.hero.transform.localScale.x < 0 && monsterCollider.transform.position.x > this.hero.transform.position.x ) )
						continue;
						
					float dist = Vector3.Distance(this.hero.transform.position, monsterCollider.transform.position);
					// The line check runs only for a candidate nearer than the current best; for
					// example, a blocked target at distance 5 is passed over and a clear one at 7
					// is kept.
					if ( closestTarget == null || dist < closestTargetDist )
					{
						// Check for terrain collisions
						Physics2D.queriesHitTriggers = false;
						// Triggers are excluded so that only solid colliders under mask 1 block
						// the line, and the setting is put back to true right afterward.
						RaycastHit2D hit = Physics2D.Linecast(this.hero.transform.position, monsterCollider.transform.position, 1);
						Physics2D.queriesHitTriggers = true;
						if ( !hit ) // No terrain collision, we're in the clear
						{
							closestTarget = monsterCollider;
							closestTargetDist = dist;
						}
						else // Failed, pick another closest target.
						{
							continue;
						}
					}
				}
			}
		}
		return closestTarget;
	}
	
	public void LateUpdate()
	{
		if ( Time.timeScale > 0 )
		{
			if ( !this.hero.isAlive )
			{
				if ( this.redArrow.gameObject.activeSelf )
					this.redArrow.gameObject.SetActive(false);
			}
			
			Collider2D closestMonster = null;
			Collider2D closestBossBody = null;
			
			HeroIsWalking walking = (HeroIsWalking)hero.GetComponent(typeof(HeroIsWalking));
			HeroIsSpinning spinning = hero.GetComponent<HeroIsSpinning>();
			// Scanning happens only while the hero's body is at rest and the hero is not walking,
			// starting a jump, blocking, spinning, using the weapon wheel or otherwise unable to
			// act; otherwise both targets stay null.
			if ( this.hero.GetComponent<Rigidbody2D>().velocity == Vector2.zero && walking.enabled == false && HeroInput.GetActionDown(MimAction.Jump, this.hero) == false && this.hero.CanDoStuff() == true && this.hero.ui.weaponWheel.IsActive() == false && HeroInput.GetAction(MimAction.ShieldBlock, this.hero) == false && spinning.enabled == false )
			{
				// The scan considers at most 20 colliders on layer 8 within radius 11, and looks
				// at boss bodies on layer 30 only when no monster qualifies.
				monsterColliders = new Collider2D[20];
				Physics2D.OverlapCircleNonAlloc((Vector2)this.hero.transform.position, 11, monsterColliders, 1<<8);
				
				closestMonster = GetClosestEnemyCollider(monsterColliders);
				if ( closestMonster == null )
				{
					bossBodyColliders = new Collider2D[20];
					Physics2D.OverlapCircleNonAlloc((Vector2)this.hero.transform.position, 11, bossBodyColliders, 1<<30);
					
					closestBossBody = GetClosestEnemyCollider(bossBodyColliders);
				}
			}
			Monster closestMonsterScript = null;
			BossBody closestBossBodyScript = null;
			if ( closestMonster != null && hero.isAlive )
			{
				closestMonsterScript = closestMonster.gameObject.GetComponent<Monster>();
				this.redArrow.transform.position = closestMonsterScript.redArrowPosition.transform.position + new Vector3(0, 0.2f, 0);
				// The sound and the circle enlargement happen only when the arrow first appears,
				// not on every frame it stays visible.
				if ( this.redArrow.gameObject.activeSelf == false )
				{
					this.redArrow.gameObject.SetActive(true);
					this.hero.ui.vm.PlaySoundEffect(readyToFireSound);
					this.circleGradient.transform.localScale = new Vector3(2.3f, 2.3f, 1);
				}
			}
			else if ( closestBossBody != null && hero.isAlive)
			{
				closestBossBodyScript = closestBossBody.gameObject.GetComponent<BossBody>();
				// For a boss, the arrow sits above its health bar, while the aim below uses the
				// body's own position.
				this.redArrow.transform.position = closestBossBodyScript.boss.healthBar.transform.position + new Vector3(0, 0.2f, 0);
				if ( this.redArrow.gameObject.activeSelf == false )
				{
					this.redArrow.gameObject.SetActive(true);
					this.hero.ui.vm.PlaySoundEffect(readyToFireSound);
					this.circleGradient.transform.localScale = new Vector3(2.3f, 2.3f, 1);
				}
			}
			else if ( this.redArrow.gameObject.activeSelf == true )
			{
				this.redArrow.gameObject.SetActive(false);
				this.circleGradient.transform.localScale = new Vector3(1.1f, 1.1f, 1);
			}
			
			if ( closestMonsterScript != null || closestBossBodyScript != null )
			{
				Vector3 targetPosition = closestMonsterScript == null ? closestBossBodyScript.transform.position : closestMonsterScript.transform.position;
				
				// LookAt points the arm's forward axis at the target, and the resulting x angle
				// becomes a z rotation; for example, an x of 30 gives a z of 60.
				this.hero.rightArm.transform.LookAt(targetPosition);
				this.hero.rightArm.transform.localEulerAngles = new Vector3(0, 0, 90-this.hero.rightArm.transform.localEulerAngles.x);
				this.transform.localEulerAngles = new Vector3(0, 0, 180);
				
				this.transform.localPosition = new Vector3(0, -1.05f, 0);
				
				if ( readyToFireShine.isStopped )
					readyToFireShine.Play();
				
				if ( HeroInput.GetActionDown(MimAction.Attack, this.hero) )
				{
					armIsActive = true;
					
					this.hero.stats.attacksPerformed++;
					
					// Each press spawns one bolt, adds it to the current level and targets the
					// monster if there is one, otherwise the boss body.
					IceWandBolt bolt = ((GameObject)GameObject.Instantiate(this.boltPrefab, this.boltSpawnPoint.transform.position, Quaternion.identity)).GetComponent<IceWandBolt>();
					bolt.hero = this.hero;
					
					int dmg = this.hero.baseDamage + this.baseDamage + this.hero.passives.gear_iceWandDamage + this.hero.passives.gear_baseDamage;
					bolt.damage = this.hero.GetAdjustedDamage(dmg);
					// Crit is decided before the shrine doubling, so it reflects only
					// GetAdjustedDamage returning exactly twice dmg.
					bolt.damageIsCrit = bolt.damage == dmg*2 ? true : false;
					if ( ShrineEffectsManager.Global.doubleDamageEffectIsActive )
					{
						bolt.doubleDamageEffect.SetActive(true);
						bolt.damage *= 2;
					}
					if ( this.fireEffect.activeSelf )
						bolt.fireEffect.SetActive(true);
					
					this.hero.levelCreator.AddToCurrentLevel(bolt.gameObject);
					if ( closestMonsterScript != null )
						bolt.targetCreature = closestMonsterScript;
					else if ( closestBossBodyScript != null )
						bolt.targetBossBody = closestBossBodyScript;
					
					this.boltSpawnSound.pitch = Random.Range(0.9f, 1.1f);
					this.hero.ui.vm.PlaySoundEffect(this.boltSpawnSound);
					
					this.launchParticles.transform.position = this.boltSpawnPoint.transform.position;
					this.launchParticles.transform.LookAt(targetPosition);
					this.launchParticles.Emit(30);
				}
			}
			else if ( ( closestMonsterScript == null && closestBossBodyScript == null ) || ( armIsActive && !HeroInput.GetAction(MimAction.Attack, hero ) ) ) // No Monsters
			{
				// Holding Attack raises the arm to 45 degrees and a new press plays the no-target
				// sound; otherwise armIsActive is cleared and the rest pose is restored.
				if ( HeroInput.GetAction(MimAction.Attack, this.hero) && this.hero.CanDoStuff() && this.hero.ui.weaponWheel.IsActive() == false )
				{
					Vector3 rotation = this.hero.rightArm.transform.localEulerAngles;
					rotation.z = 45;
					this.hero.rightArm.transform.localEulerAngles = rotation;
					
					if ( HeroInput.GetActionDown(MimAction.Attack, hero) )
						this.hero.ui.vm.PlaySoundEffect(noTargetSound);
				}
				else
				{
					armIsActive = false;
					ResetHeroArmPositions();
				}
				
				if ( readyToFireShine.isPlaying )
					readyToFireShine.Stop();
			}
			
			// Init parents the sparkles to the hero, so they are moved to the spawn point here
			// every frame.
			floatySparkles.transform.position = this.boltSpawnPoint.transform.position;
		}
	}
	
	/// <summary>
	/// Sets a fixed rest pose for both arms and for the wand. Init parents the wand to the right
	/// arm before calling this, so the wand's local values are relative to that arm.
	/// </summary>
	public override void ResetHeroArmPositions()
	{
		Vector3 rotation = this.hero.rightArm.transform.localEulerAngles;
		rotation.z = 60;
		this.hero.rightArm.transform.localEulerAngles = rotation;
		rotation = this.hero.leftArm.transform.localEulerAngles;
		rotation.z = 6.146149f+1;
		this.hero.leftArm.transform.localEulerAngles = rotation;
		
		this.transform.localEulerAngles = new Vector3(0, 0, -90);
		Vector3 scale = this.hero.leftArm.transform.localScale;
		scale.y = 1;
		this.hero.leftArm.transform.localScale = scale;
		
		this.transform.localPosition = this.localPosition;
		this.transform.localScale = new Vector3(0.15f, 0.15f, 1);
	}
	
	public override void Init(Hero newHero)
	{
		this.hero = newHero;
		// The index is player.number minus 1; for example, player 1 uses redArrows[0].
		this.redArrow = this.hero.ui.redArrows[this.hero.player.number-1];
		
		if ( this.gameObject.activeSelf == false )
			this.gameObject.SetActive(true);
		
		this.transform.parent = this.hero.rightArm.transform;
		ResetHeroArmPositions();
		
		// Both particle objects move under the hero so that they don't turn with the arm;
		// LateUpdate and firing place them where needed.
		this.floatySparkles.transform.parent = this.hero.transform;
		this.hero.iceWandFloatySparkles = this.floatySparkles;
		
		this.launchParticles.transform.parent = this.hero.transform;
		
		this.enabled = true;
	}
}
