/*
 * Drives a stabbing dagger from LateUpdate. On each attack press it may lunge the hero forward,
 * finds colliders in a circle around point and damages monsters and boss bodies. Blocks, spikes,
 * the cage and walls produce deflection effects and combat log entries instead. The inherited
 * creaturesAttacked list stops one press from hitting the same creature twice and is cleared when
 * the button is released. A stealthed hero striking a monster that faces the same way deals its
 * full max health, and a non-stealthed strike from behind deals double. Between attacks, the right
 * arm sways between two rotations that Start precomputes, and stealth is ended, faded or used for
 * a camera zoom.
 */
using UnityEngine;
using System.Text;

[System.Serializable]
public class EmeraldDagger : Weapon2
{
	public Hero hero;

	public GameObject point;

	public SmoothStepHelper sshArmIdle;
	public float armZ1, armZ2;
	public Quaternion armQ1, armQ2;
	public float armDuration;
	public bool armMovingTo2;

	public bool justBackstabbed;
	public AudioSource backstabSound;

	string daggerString;

	public bool daggerIsExtended;

	public static string fontColor = "#97d586";

	/// <summary>
	/// Buffers for the NonAlloc overlap queries. At most 40 hits are returned, and any extra
	/// colliders are ignored.
	/// </summary>
	Collider2D[] colliders = new Collider2D[20 * 2];
	Collider2D[] monsterColliders = new Collider2D[20 * 2];

	public override void Awake()
	{
		gameObject.name = LanguageManager.GetString("Weapon_EmeraldDagger_10");
		// Rich-text colored weapon name, built once and reused in every log message.
		daggerString = "<color=" + fontColor + ">" + gameObject.name + "</color>";
	}

	public void Start()
	{
		// Each target angle is written to the arm and read back as a quaternion, so armQ1 and
		// armQ2 keep the arm's current x and y. The arm is left at armZ2.
		Vector3 p = hero.rightArm.transform.localEulerAngles;
		p.z = armZ1;
		hero.rightArm.transform.localEulerAngles = p;
		armQ1 = hero.rightArm.transform.localRotation;
		
		p = hero.rightArm.transform.localEulerAngles;
		p.z = armZ2;
		hero.rightArm.transform.localEulerAngles = p;
		armQ2 = hero.rightArm.transform.localRotation;
		
		sshArmIdle = SmoothStepHelper.CreateWithDuration(armDuration);
		armMovingTo2 = true;
	}

	public void OnEnable()
	{
		ResetHeroArmPositions();
		// OnEnable dereferences hero, so hero must be set before the object is activated; Init
		// does this.
		hero.stealthComponent.Unstealth ();
	}

	public void OnDisable()
	{
		hero.stealthComponent.Unstealth ();
	}

	public void LateUpdate()
	{
		// Cleared every frame, so it is true only during the frame a backstab happened.
		justBackstabbed = false;

		StringBuilder sb;

		Monster monster = null;
		if (Time.timeScale > 0)
		{
			transform.localPosition = localPosition;

			if (hero.isAlive)
			{
				CombatLog combatLog = hero.ui.combatLog;
				
				bool attack = 	HeroInput.GetActionDown (MimAction.Attack, hero);
				bool blocking =	HeroInput.GetAction (MimAction.ShieldBlock, hero);
					
				// Stealth ends when the hero is shielding, or cannot act for some reason other
				// than the massive GUI or a room being created.
				if( 	(!hero.CanDoStuff() && !hero.ui.massiveGui.gameObject.activeSelf && !hero.ui.loadingBar.roomCreator) 
						|| hero.shield.IsRaised() )
				{
					hero.stealthComponent.Unstealth ();
				}

				if (attack && !blocking && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
				{
					daggerIsExtended = true;

					hero.stats.attacksPerformed += 1;
					
					Vector3 euler = hero.rightArm.transform.localEulerAngles;
					euler.z = -2096.024f;
					hero.rightArm.transform.localEulerAngles = euler;
					
					AudioSource slashSounds = (AudioSource)GetComponent(typeof(AudioSource));
					slashSounds.pitch = Random.Range(0.8f, 1.0f);
					hero.ui.vm.PlaySoundEffect(slashSounds);
					
					if (!hero.isStealthed)
					{
						Rigidbody2D rb = hero.GetComponent<Rigidbody2D>();
						Vector3 newPos = hero.transform.position;
						// Moves the hero 0.25 units in the facing direction. For example,
						// localScale.x -1 gives x -0.25 and a recoil of -200 to -220.
						newPos.x += hero.transform.localScale.x < 0 ? -0.25f : 0.25f;
						hero.transform.position = newPos;
						float recoilX = Random.Range(200f, 220f);
						if (hero.transform.localScale.x < 0) recoilX *= -1;
						float recoilY = Random.Range(80f, 105f);
						Vector2 curV = rb.velocity;
						// Halving the current horizontal speed keeps the added lunge force from
						// stacking fully on existing motion.
						curV.x = curV.x * 0.5f;
						rb.velocity = curV;
						rb.AddForce(new Vector2(recoilX, recoilY));
					}

					bool attackedSomethingSolid = false;
					GameObject solidObject = null;

					string slashHitDescription = null;
					
					// The mask combines layers 0, 8 and 30.
					int num = Physics2D.OverlapCircleNonAlloc(new Vector2(point.transform.position.x, point.transform.position.y), point.GetComponent<CircleCollider2D>().radius, colliders, 1 << 0 | 1 << 8 | 1 << 30);

					int damageDone = hero.baseDamage + baseDamage + hero.passives.gear_emeraldDaggerDamage + hero.passives.gear_baseDamage + hero.passives.gear_meleeDamage;
					float recoilXFinal = 0;
					Vector3 attackPos = Vector3.zero;

					for (int i = 0; i < num; i++)
					{
						Collider2D hit = colliders[i];

						if (hit != null)
						{
							// The hit point is the midpoint between point and the hit object.
							// recoilXFinal is rerolled for each hit, so the cage push below uses
							// the last one.
							attackPos = ((point.transform.position + hit.gameObject.transform.position) * 0.5f);
							recoilXFinal = Random.Range(80f, 100f);
							
							if (hero.transform.localScale.x < 0) recoilXFinal *= -1;
							
							// Reset for every hit. Only the Spikes case fills it, and the Length
							// check below relies on it not being null.
							slashHitDescription = string.Empty;
							
							switch (hit.gameObject.tag)
							{
								case "Monster":
									
									monster = hit.gameObject.GetComponent<Monster>();
									
									if (!creaturesAttacked.Contains(monster))
									{
										string monsterString = CombatLog.FormatStringWithColorTag(monster.LocalisedNameForCombatLog, monster.GetEntityType());
										// True when hero and monster have localScale.x of the same
										// sign, so the monster faces away from the hero. For
										// example, both at 1 gives true; 1 and -1 gives false.
										bool facingAway = ((hero.transform.localScale.x >= 0 && monster.transform.localScale.x >= 0) || (hero.transform.localScale.x < 0 && monster.transform.localScale.x < 0));
										bool gotBackstab = false;
										int damage = 0;
										if (hero.isStealthed && facingAway)
										{
											justBackstabbed = true;
											hero.ui.vm.PlaySoundEffect(backstabSound);
											
											// A stealth backstab deals the monster's full max
											// health. Elites take half, rounded up, so a max
											// health of 75 gives 38.
											damage = monster.maxHealth;
											
											if (monster.isElite)
											{
												damage = Mathf.CeilToInt(damage * 0.5f);
											}
											
											gotBackstab = true;
											
											hero.vibrator.AddVibration(0.5f, 0.15f);
											
											if ((hero.ui.steamManager != null) || Game.IsSignedIntoGameCenter || LocalAchievementManager.Get() != null || ThisPlatform.IsXboxOne)
											{
												if (!hero.ui.devConsole.cheatLines.gameObject.activeSelf)
												{
													// Health is checked before DealDamage below, so an
													// elite counts only if it was already at or below
													// half health.
													if (monster.isElite && monster.health <= monster.maxHealth * 0.5f || !monster.isElite)
													{
														hero.ui.achievementHelper.SendMessage("EmeraldDaggerBackstab");
													}
												}
											}
										}
										else if (facingAway)
										{
											// A strike from behind without stealth doubles the raw
											// damage and skips GetAdjustedDamage.
											damage = (int)(damageDone * 2);
											gotBackstab = true;
										}
										else
										{
											damage = hero.GetAdjustedDamage(damageDone);
										}

										if (monster.health > 0)
										{
											Vector3 floatingLocation = monster.floatingTextSpawnPoint == null ? attackPos : monster.floatingTextSpawnPoint.transform.position;
											FloatingText.CreateFloatingText(floatingLocation, FloatingText.FormatDamageForText(damage), Color.white, (int)(!gotBackstab ? FloatingText.DamageDealtFontSize : FloatingText.DamageDealtFontSize * 1.25f), hero);
										}

										var lastEvent = hero.ui.combatLog.GetLastEvent();
										// Consecutive hits by this weapon on a victim with the
										// same object name are merged into one entry. For example,
										// 10 followed by 12 shows a single entry with 22.
										if (lastEvent.weaponName == gameObject.name && lastEvent.victimName == monster.gameObject.name)
										{
											lastEvent.damageDealt += damage;

											sb = new StringBuilder();
											sb.Append(LanguageManager.GetString("Combat_YourWeaponShankedMonsterForXDamage"));
											sb.Replace("%WEAPON_NAME%", daggerString);
											sb.Replace("%MONSTER_NAME%", monsterString);
											sb.Replace("%NUMBER%", lastEvent.damageDealt.ToString());
											sb.ReplaceGermanYourForWeapon(this);

											combatLog.EditLastEntry(sb.ToString());
										}
										else
										{
											sb = new StringBuilder();
											sb.Append(LanguageManager.GetString("Combat_YourWeaponShankedMonsterForXDamage"));
											sb.Replace("%WEAPON_NAME%", daggerString);
											sb.Replace("%MONSTER_NAME%", monsterString);
											sb.Replace("%NUMBER%", damage.ToString());
											sb.ReplaceGermanYourForWeapon(this);

											combatLog.AddEntryWithTextures(sb.ToString(), combatLog.emeraldDaggerTexture, null, null);
											var lastEvent2 = combatLog.GetLastEvent();
											lastEvent2.weaponName = gameObject.name;
											lastEvent2.victimName = monster.gameObject.name;
											lastEvent2.damageDealt = damage;
										}

										hero.stats.damageDealt += damage;
										monster.DealDamage(damage, DamageImpactType.Melee, gameObject, gotBackstab, hero);
										
										if (coldEffect.activeSelf)
										{
											monster.ActivateIcicles();
										}

										if (fireEffect.activeSelf)
										{
											monster.ApplyFireDot(damage, hero);
										}
										
										hero.passives.GiveHealthOnHit();
										
										// The monster keeps 10% of its velocity, then gets knocked
										// back toward the hero's facing and pushed upward.
										monster.gameObject.GetComponent<Rigidbody2D>().velocity = monster.gameObject.GetComponent<Rigidbody2D>().velocity * 0.1f;
										monster.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(recoilXFinal, Random.Range(125f, 145f)));
										
										creaturesAttacked.Add(monster);
									}
									
									break;

								case "Block":

									// Only the last block found is remembered. It is handled after
									// the loop, and only if no creature was hit during this press.
									attackedSomethingSolid = true;

									solidObject = hit.gameObject;
									
									break;
								case "Spikes":

									string spikeTrap = CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Trap_SpikeTrap"), EntityType.SpikeTrap);

									sb = new StringBuilder();
									sb.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffASpikeTrap"));
									sb.Replace("%WEAPON_NAME%", daggerString);
									sb.Replace("%SPIKE_TRAP%", spikeTrap);
									sb.ReplaceGermanYourForWeapon(this);
									slashHitDescription = sb.ToString();

									MeleeWeaponHitSomethingSolid(hero);

									break;
								
								case "BossBody":
									
									var boss = hit.gameObject.GetComponent<BossBody>();

									// A boss can have several body colliders, so the list is keyed
									// on the shared boss to avoid several hits from one stab.
									if (!creaturesAttacked.Contains(boss.boss))
									{
										creaturesAttacked.Add(boss.boss);

										string name = LanguageManager.Global.currentLanguage == Language.Russian && boss.boss.HasRussianAccuastiveStringID? 
														LanguageManager.GetString(boss.boss.russianAccusativeStringID) : boss.boss.gameObject.name;

										string bossString = CombatLog.FormatStringWithColorTag(name, EntityType.Null);
										
										// damageDone is overwritten here and restored after this
										// hit. The log text uses the adjusted value.
										int dealtDamage = damageDone;

										damageDone = hero.GetAdjustedDamage(damageDone);

										sb = new StringBuilder();
										sb.Append(LanguageManager.GetString("Combat_YourWeaponShankedMonsterForXDamage"));
										sb.Replace("%WEAPON_NAME%", daggerString);
										sb.Replace("%MONSTER_NAME%", bossString);
										sb.Replace("%NUMBER%", damageDone.ToString());
										sb.ReplaceGermanYourForWeapon(this);
										
										// Counts as a backstab only when the adjusted damage is
										// exactly double the raw damage. For example, raw 10
										// adjusted to 20 gives true.
										bool backstab = damageDone == dealtDamage * 2;

										combatLog.AddEntryWithTextures(sb.ToString(), combatLog.emeraldDaggerTexture, null, null);

										hero.stats.damageDealt += (int)(damageDone);

										boss.DealDamageAndStuff(damageDone, attackPos, true, backstab);

										damageDone = dealtDamage;
										
										hero.passives.GiveHealthOnHit();
									}
									
									break;
							}

							// Skips adding a line that is identical to the last log entry, so
							// repeated spike deflections do not pile up.
							if (slashHitDescription.Length > 0 && (hero.ui.combatLog.GetLastEntry() != slashHitDescription))
							{
								combatLog.AddEntryWithTextures(slashHitDescription, combatLog.emeraldDaggerTexture, null, null);
							}
						}
					}

					if (attackedSomethingSolid && creaturesAttacked.Count == 0)
					{
						MeleeWeaponHitSomethingSolid(hero);
						
						if (solidObject.name == "TheCage")
						{
							// The cage is pushed at the hit point with three times the last
							// horizontal recoil.
							solidObject.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(recoilXFinal * 3, Random.Range(200f, 220f)), attackPos);

							sb = new StringBuilder();
							sb.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffTheCage"));
							sb.Replace("%WEAPON_NAME%", daggerString);
							sb.ReplaceGermanYourForWeapon(this);
							slashHitDescription = sb.ToString();

							hero.ui.combatLog.AddEntryWithTextures(slashHitDescription, hero.ui.combatLog.emeraldDaggerTexture, null, null);
						}
						else if (solidObject.name == "WallBlock(Clone)")
						{

							sb = new StringBuilder();
							sb.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffAWall"));
							sb.Replace("%WEAPON_NAME%", daggerString);
							sb.ReplaceGermanYourForWeapon(this);
							slashHitDescription = sb.ToString();
							
							hero.ui.combatLog.AddEntryWithTextures(slashHitDescription, hero.ui.combatLog.emeraldDaggerTexture, null, null);
						}
					}
					
					// Any attack ends stealth, whether or not something was hit.
					hero.stealthComponent.Unstealth ();
				}
				else if (daggerIsExtended && !HeroInput.GetAction (MimAction.Attack, hero))
				{
					daggerIsExtended = false;
					// Releasing the button lets the next press hit the same creatures again.
					creaturesAttacked.Clear();
					hasHitSomethingSolid = false;
				}
				else if (hero.CanDoStuff() && hero.isStealthed && hero.ui.gameInfo.heroes.Count == 1)
				{
					int numNearbyTargets = Physics2D.OverlapCircleNonAlloc(hero.transform.position, 6, monsterColliders, 1 << 8); // Layer 8 is monster
					if (numNearbyTargets > 0)
					{
						if (!hero.ui.cameraContainer.stealthKillZoom.zoomingIn)
						{
							hero.ui.cameraContainer.stealthKillZoom.Zoom(true);
						}
					}
					else
					{
						if (hero.ui.cameraContainer.stealthKillZoom.zoomingIn)
						{
							hero.ui.cameraContainer.stealthKillZoom.Zoom(false);
						}
					}
				}

				if (hero.CanDoStuff())
				{
					if (!blocking && HeroInput.GetAction (MimAction.Attack, hero))
					{
						Vector3 euler = hero.leftArm.transform.localEulerAngles;
						euler.z = 19.59555f;
						hero.leftArm.transform.localEulerAngles = euler;
						
						Vector3 s = hero.leftArm.transform.localScale;
						s.y = 0.6572524f;
						hero.leftArm.transform.localScale = s;
					}
					else
					{
						Vector3 euler2 = hero.leftArm.transform.localEulerAngles;
						euler2.z = 11.17754f;
						hero.leftArm.transform.localEulerAngles = euler2;
						
						Vector3 s = hero.leftArm.transform.localScale;
						s.y = 1;
						hero.leftArm.transform.localScale = s;
						
						if (armMovingTo2)
						{
							// While the attack is not held, the right arm sways. SmoothStep(1, 0,
							// t) runs the same curve backwards, so the two branches ping-pong
							// between armQ1 and armQ2.
							hero.rightArm.transform.localRotation = Quaternion.Lerp(armQ1, armQ2, Mathf.SmoothStep(0, 1, sshArmIdle.GetPercentage()));
						}
						else
						{
							hero.rightArm.transform.localRotation = Quaternion.Lerp(armQ1, armQ2, Mathf.SmoothStep(1, 0, sshArmIdle.GetPercentage()));
						}
					}

					if (!hero.isStealthed && Time.time - hero.stealthComponent.timeCheck >= 2.0f && !hero.stealthComponent.enabled)
					{
						hero.stealthComponent.FadeOut ();
					}
				}
				
				// When a leg of the sway finishes, the timer restarts and the direction flips. For
				// example, with armDuration 1 the arm moves toward armQ2 over one second, then
				// back.
				if (sshArmIdle.IsDone())
				{
					sshArmIdle = SmoothStepHelper.CreateWithDuration(armDuration);
					armMovingTo2 = armMovingTo2 ? false : true;
				}
			}
		}
	}
	
	public override void ResetHeroArmPositions()
	{
		// The hero is taken from the root object, so this works even before Init, but only when
		// the root is tagged Hero.
		if (transform.root.gameObject.CompareTag("Hero"))
		{
			hero = transform.root.gameObject.GetComponent<Hero>();

			// Right arm
			Vector3 rightArmEulerAngles = hero.rightArm.transform.localEulerAngles;
			rightArmEulerAngles.z = 123.6473f;
			hero.rightArm.transform.localEulerAngles = rightArmEulerAngles;
			
			// Left arm
			Vector3 leftArmEulerAngles = hero.leftArm.transform.localEulerAngles;
			leftArmEulerAngles.z = 8.91033f;
			hero.leftArm.transform.localEulerAngles = leftArmEulerAngles;
			
			// The weapon itself
			Vector3 eulerAngles = transform.localEulerAngles;
			eulerAngles.z = 233.788f;
			transform.localEulerAngles = eulerAngles;
			
			Vector3 vScale = hero.leftArm.transform.localScale;
			vScale.y = 1;
			hero.leftArm.transform.localScale = vScale;
			
			transform.localScale = new Vector2(0.15f, 0.15f);
		}
	}
	
	public override void Init(Hero newHero)
	{
		hero = newHero;
		
		// hero is assigned before activation because OnEnable uses it.
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		
		ResetHeroArmPositions();
	}
}
