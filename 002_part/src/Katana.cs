/*
 * Drives a melee katana held by a Hero. Each LateUpdate either holds a slash pose while attack is
 * held, or restores the idle pose after release. On the frame the press begins it may teleport the
 * hero beside a nearby monster, the boss, the leftmost living hydra or a living Jazza. It then
 * sweeps a line between two blade points, damaging monsters and bosses and reacting to spikes,
 * walls and a cage. Each outcome is logged with the colored weapon name built in Awake, and Init
 * must set the hero before any pose code runs.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

[Serializable]
public class Katana : Weapon2
{
	/// <summary>
	/// Sets the localized name first, because katanaString wraps that name in a rich-text color tag
	/// for combat log entries. xSide starts randomly at 1 or -1 and picks which side of a monster
	/// the first teleport lands on.
	/// </summary>
	public override void Awake()
	{
		base.gameObject.name = LanguageManager.GetString("Weapon_Katana_10");
		this.katanaString = "<color=" + Katana.fontColor + ">" + base.gameObject.name + "</color>";
		this.ResetHeroArmPositions();
		this.xSide = ((UnityEngine.Random.Range(0, 2) != 0) ? 1 : -1);
	}

	/// <summary>
	/// Puts the hero's arms and the blade into the idle holding pose with fixed angles and scales.
	/// Does nothing when the katana has no parent or sits under an object tagged
	/// TreasureChestContents, so a katana shown in a chest keeps its own placement.
	/// </summary>
	public override void ResetHeroArmPositions()
	{
		if (base.transform.parent != null && !base.transform.parent.gameObject.CompareTag("TreasureChestContents"))
		{
			Vector3 localEulerAngles = this.hero.rightArm.transform.localEulerAngles;
			localEulerAngles.z = 113.1344f;
			this.hero.rightArm.transform.localEulerAngles = localEulerAngles;
			Vector3 localEulerAngles2 = this.hero.leftArm.transform.localEulerAngles;
			localEulerAngles2.z = 122.4269f;
			this.hero.leftArm.transform.localEulerAngles = localEulerAngles2;
			Vector3 localScale = this.hero.leftArm.transform.localScale;
			localScale.y = 0.52f;
			this.hero.leftArm.transform.localScale = localScale;
			Vector3 localEulerAngles3 = base.transform.localEulerAngles;
			localEulerAngles3.z = -90f;
			base.transform.localEulerAngles = localEulerAngles3;
			// Restores the blade to its stored resting offset, which the slash pose in LateUpdate
			// replaces.
			base.transform.localPosition = this.localPosition;
			base.transform.localScale = new Vector3(0.12f, 0.12f, 0f);
		}
	}

	/// <summary>
	/// Binds the katana to a hero, activates it if hidden, then applies the idle pose; the hero has
	/// to be set first because ResetHeroArmPositions reads the hero's arms.
	/// </summary>
	public override void Init(Hero newHero)
	{
		this.hero = newHero;
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		this.ResetHeroArmPositions();
	}

	/// <summary>
	/// Spawns one smoke effect at the hero's feet; teleports call it before and after moving, so
	/// smoke appears at both the old and the new spot.
	/// </summary>
	public void CreateSmoke()
	{
		UnityEngine.Object.Instantiate<GameObject>(this.smokePrefab, this.hero.feetPosition.transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Runs after the frame's Update calls, and only while time is running (timeScale above zero).
	/// Holding attack keeps the slash pose every frame, but teleport, damage and sound happen only
	/// on the frame the press begins, so holding does not repeat hits.
	/// </summary>
	public void LateUpdate()
	{
		BoxCollider2D boxCollider2D = null;
		if (UnityEngine.Time.timeScale > 0f)
		{
			// A katana lying in a treasure chest skips all pose and combat logic.
			if (base.transform.parent.gameObject.CompareTag("TreasureChestContents"))
			{
				return;
			}
			base.transform.localPosition = this.localPosition;
			if (this.hero.isAlive)
			{
				bool attackHeld = HeroInput.GetAction(MimAction.Attack, this.hero);
				bool shieldBlockHeld = HeroInput.GetAction(MimAction.ShieldBlock, this.hero);
				// A slash needs attack held without shield block, a hero able to act and a closed
				// weapon wheel.
				if (attackHeld && !shieldBlockHeld && this.hero.CanDoStuff() && !this.hero.ui.weaponWheel.IsActive())
				{
					this.katanaIsSlashing = true;
					// Counted on every frame the slash pose is held, not only on the press frame.
					this.hero.stats.attacksPerformed += 1;
					base.transform.localPosition = new Vector3(-0.1787136f, -0.4721171f, 0f);
					Vector3 localEulerAngles = this.hero.rightArm.transform.localEulerAngles;
					localEulerAngles.z = 47.90646f;
					this.hero.rightArm.transform.localEulerAngles = localEulerAngles;
					Vector3 localEulerAngles2 = base.transform.localEulerAngles;
					localEulerAngles2.z = -115.6472f;
					base.transform.localEulerAngles = localEulerAngles2;
					Vector3 localEulerAngles3 = this.hero.leftArm.transform.localEulerAngles;
					localEulerAngles3.z = 17.58525f;
					this.hero.leftArm.transform.localEulerAngles = localEulerAngles3;
					Vector3 localScale = this.hero.leftArm.transform.localScale;
					localScale.y = 0.75f;
					this.hero.leftArm.transform.localScale = localScale;
					if (HeroInput.GetActionDown(MimAction.Attack, this.hero))
					{
						// Gathers colliders within 8 units of the hero on layer mask 256 and picks
						// one at random, so the teleport target can vary between presses when
						// several are near.
						Collider2D[] nearbyColliders = Physics2D.OverlapCircleAll(this.hero.transform.position, 8f, 256);
						if (nearbyColliders.Length > 0)
						{
							GameObject targetObject = nearbyColliders[UnityEngine.Random.Range(0, nearbyColliders.Length)].gameObject;
							Monster targetMonster = targetObject.GetComponent<Monster>();
							RhinoCatBoss rhinoCatBoss = null;
							// The RhinoCatBoss lookup runs only when no Monster component is
							// found. If a hit has neither, no teleport happens.
							if (targetMonster == null)
							{
								rhinoCatBoss = targetObject.GetComponent<RhinoCatBoss>();
							}
							if (rhinoCatBoss != null)
							{
								this.CreateSmoke();
								StringBuilder bossTeleportText = new StringBuilder();
								bossTeleportText.Append(LanguageManager.GetString("Combat_YourWeaponTeleportedYouBesideMonster"));
								bossTeleportText.Replace("%WEAPON_NAME%", this.katanaString);
								bossTeleportText.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Character_MrBigguns"), EntityType.MrBigguns));
								bossTeleportText.ReplaceGermanYourForWeapon(this);
								this.hero.ui.combatLog.AddEntryWithTextures(bossTeleportText.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
								Vector3 localScale2 = rhinoCatBoss.transform.localScale;
								// The hero lands 1.5 of its own collider widths beside the boss
								// head: with boss scale x zero or more it goes to the right facing
								// left (scale -1), otherwise to the left facing right. For a width
								// of 2 the offset is 3 units.
								if (localScale2.x >= 0f)
								{
									Vector3 localScale3 = this.hero.transform.localScale;
									localScale3.x = -1f;
									this.hero.transform.localScale = localScale3;
									boxCollider2D = (BoxCollider2D)this.hero.GetComponent(typeof(BoxCollider2D));
									this.hero.transform.position = rhinoCatBoss.head.transform.position + new Vector3(boxCollider2D.size.x * 1.5f, 0f, 0f);
								}
								else
								{
									Vector3 localScale4 = this.hero.transform.localScale;
									localScale4.x = 1f;
									this.hero.transform.localScale = localScale4;
									boxCollider2D = (BoxCollider2D)this.hero.GetComponent(typeof(BoxCollider2D));
									this.hero.transform.position = rhinoCatBoss.head.transform.position - new Vector3(boxCollider2D.size.x * 1.5f, 0f, 0f);
								}
								this.hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
								this.CreateSmoke();
							}
							else if (targetMonster != null)
							{
								boxCollider2D = (BoxCollider2D)targetMonster.GetComponent(typeof(BoxCollider2D));
								// The offset is two monster collider widths toward xSide, and
								// xSide flips after each use so successive teleports alternate
								// sides. Example: width 1, xSide 1 gives +2 and xSide becomes -1;
								// for a Zaerie the offset is then multiplied by 2.8, giving 5.6.
								float teleportOffsetX = boxCollider2D.size.x * 2f * (float)this.xSide;
								this.xSide = ((this.xSide != 1) ? 1 : -1);
								StringBuilder monsterTeleportText = new StringBuilder();
								monsterTeleportText.Append(LanguageManager.GetString("Combat_YourWeaponTeleportedYouBesideMonster"));
								monsterTeleportText.Replace("%WEAPON_NAME%", this.katanaString);
								monsterTeleportText.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(targetMonster.gameObject.name, targetMonster.GetEntityType()));
								monsterTeleportText.ReplaceGermanYourForWeapon(this);
								this.hero.ui.combatLog.AddEntryWithTextures(monsterTeleportText.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
								if (targetMonster.monsterType == MonsterType.Zaerie)
								{
									teleportOffsetX *= 2.8f;
								}
								this.hero.transform.position = targetMonster.transform.position + new Vector3(teleportOffsetX, 0f, 0f);
								this.hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
								Vector3 localScale5 = this.hero.transform.localScale;
								float heroX = this.hero.transform.position.x;
								Vector3 monsterPosition = targetMonster.transform.position;
								// Turns the hero toward the monster: facing left (scale -1) when
								// standing at or right of it, right otherwise.
								localScale5.x = ((heroX >= monsterPosition.x) ? -1f : 1f);
								this.hero.transform.localScale = localScale5;
								this.CreateSmoke();
							}
						}
						else if (Physics2D.OverlapCircle(this.hero.transform.position, 11f, 1073741824) != null)
						{
							// When a HydraManager exists, Jazza is not considered at all.
							GameObject hydraManagerObject = GameObject.FindGameObjectWithTag("HydraManager");
							if (hydraManagerObject != null)
							{
								HydraManager hydraManager = hydraManagerObject.GetComponent<HydraManager>();
								Hydra leftmostHydra = null;
								// Keeps the living hydra whose nose point has the smallest x; dead
								// hydras are skipped, and if none is alive no teleport happens.
								for (int i = 0; i < hydraManager.hydras.Length; i++)
								{
									Hydra candidateHydra = hydraManager.hydras[i];
									if (candidateHydra.isAlive)
									{
										if (!(leftmostHydra == null))
										{
											Vector3 candidateNosePosition = candidateHydra.head.nosePoint.transform.position;
											float candidateNoseX = candidateNosePosition.x;
											Vector3 leftmostNosePosition = leftmostHydra.head.nosePoint.transform.position;
											if (candidateNoseX >= leftmostNosePosition.x)
											{
												continue;
											}
										}
										leftmostHydra = candidateHydra;
									}
								}
								if (leftmostHydra != null)
								{
									this.CreateSmoke();
									StringBuilder hydraTeleportText = new StringBuilder();
									hydraTeleportText.Append(LanguageManager.GetString("Combat_YourWeaponTeleportedYouBesideMonster"));
									hydraTeleportText.Replace("%WEAPON_NAME%", this.katanaString);
									hydraTeleportText.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Character_Hydra"), EntityType.Null));
									hydraTeleportText.ReplaceGermanYourForWeapon(this);
									this.hero.ui.combatLog.AddEntryWithTextures(hydraTeleportText.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
									Vector3 localScale6 = this.hero.transform.localScale;
									localScale6.x = 1f;
									this.hero.transform.localScale = localScale6;
									boxCollider2D = (BoxCollider2D)this.hero.GetComponent(typeof(BoxCollider2D));
									// Places the hero 2.5 of its own collider widths left of and
									// 0.5 units below the chosen nose, facing right toward it.
									this.hero.transform.position = leftmostHydra.head.nosePoint.transform.position - new Vector3(boxCollider2D.size.x * 2.5f, 0.5f, 0f);
									this.hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
									this.CreateSmoke();
								}
							}
							else
							{
								GameObject jazzaTagObject = GameObject.FindGameObjectWithTag("Jazza");
								if (jazzaTagObject != null)
								{
									// The Jazza component sits on the parent of the tagged object;
									// a dead Jazza gives no teleport.
									Jazza jazza = jazzaTagObject.transform.parent.gameObject.GetComponent<Jazza>();
									if (jazza.isAlive)
									{
										this.CreateSmoke();
										StringBuilder jazzaTeleportText = new StringBuilder();
										jazzaTeleportText.Append(LanguageManager.GetString("Combat_YourWeaponTeleportedYouBesideMonster"));
										jazzaTeleportText.Replace("%WEAPON_NAME%", this.katanaString);
										jazzaTeleportText.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Character_Jazza"), EntityType.Null));
										jazzaTeleportText.ReplaceGermanYourForWeapon(this);
										this.hero.ui.combatLog.AddEntryWithTextures(jazzaTeleportText.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
										// The hero moves to a marker on Jazza, then faces right
										// when Jazza's x is greater than the hero's and left
										// otherwise.
										this.hero.transform.position = jazza.heroKatanaPosition.transform.position;
										float jazzaX = jazza.transform.position.x;
										Vector3 heroPosition = this.hero.transform.position;
										if (jazzaX > heroPosition.x)
										{
											Vector3 localScale7 = this.hero.transform.localScale;
											localScale7.x = 1f;
											this.hero.transform.localScale = localScale7;
										}
										else
										{
											Vector3 localScale8 = this.hero.transform.localScale;
											localScale8.x = -1f;
											this.hero.transform.localScale = localScale8;
										}
										this.hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
										this.CreateSmoke();
									}
								}
							}
						}
						// The blade is the segment from pointA to pointB; LinecastAll returns
						// every collider on it for the combined mask, not just the first, so one
						// swing can strike several targets.
						Vector2 bladeStart = new Vector2(this.pointA.transform.position.x, this.pointA.transform.position.y);
						Vector2 bladeEnd = new Vector2(this.pointB.transform.position.x, this.pointB.transform.position.y);
						RaycastHit2D[] bladeHits = Physics2D.LinecastAll(bladeStart, bladeEnd, 1073742081);
						Boss boss = null;
						// Damage adds five terms, e.g. hero 3 + katana 5 + katana gear 1 + base
						// gear 0 + melee gear 2 = 11, then passes through GetAdjustedDamage and is
						// doubled again while the shrine double-damage effect is on.
						int unadjustedDamage = this.hero.baseDamage + this.baseDamage + this.hero.passives.gear_katanaDamage + this.hero.passives.gear_baseDamage + this.hero.passives.gear_meleeDamage;
						int adjustedDamage = this.hero.GetAdjustedDamage(unadjustedDamage);
						if (ShrineEffectsManager.Global.doubleDamageEffectIsActive)
						{
							adjustedDamage *= 2;
						}
						// A hit is critical exactly when the final damage equals twice the
						// unadjusted sum, so 11 becoming 22 counts as a crit whichever step
						// produced the doubling.
						bool crit = adjustedDamage == unadjustedDamage * 2;
						bool bladeHitSolid = false;
						RaycastHit2D solidHit = default(RaycastHit2D);
						for (int j = 0; j < bladeHits.Length; j++)
						{
							RaycastHit2D bladeHit = bladeHits[j];
							string tag = bladeHit.collider.gameObject.tag;
							if (tag != null)
							{
								if (!(tag == "Monster"))
								{
									if (!(tag == "Spikes"))
									{
										// Blocks and pinwheels only record the hit; the reaction
										// waits until after the loop, when it is known whether any
										// monster was struck, and solidHit keeps the last one met.
										if (tag == "Block" || tag == "Pinwheel")
										{
											bladeHitSolid = true;
											solidHit = bladeHit;
										}
										else if (tag == "BossBody")
										{
											BossBody bossBody = bladeHit.collider.gameObject.GetComponent<BossBody>();
											if (bossBody != null)
											{
												// boss holds the last boss damaged in this sweep, so
												// several BossBody colliders of one boss met in a
												// row give damage, lifesteal and stats once.
												if (bossBody.boss != boss)
												{
													boss = bossBody.boss;
													this.hero.passives.GiveHealthOnHit();
													this.hero.stats.damageDealt += adjustedDamage;
													bossBody.DealDamageAndStuff(adjustedDamage, bladeHit.point, true, crit);
												}
											}
											else
											{
												Debug.LogWarning("BossBody does not appear to exist on " + bladeHit.collider.gameObject.name);
											}
										}
									}
									else
									{
										// Spikes trigger the solid-hit reaction at once and log a
										// deflection, without stopping damage to other colliders
										// on the line.
										this.MeleeWeaponHitSomethingSolid(this.hero);
										string spikeTrapName = CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Trap_SpikeTrap"), EntityType.SpikeTrap);
										StringBuilder spikeDeflectText = new StringBuilder();
										spikeDeflectText.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffASpikeTrap"));
										spikeDeflectText.Replace("%WEAPON_NAME%", this.katanaString);
										spikeDeflectText.Replace("%SPIKE_TRAP%", spikeTrapName);
										spikeDeflectText.ReplaceGermanYourForWeapon(this);
										this.hero.ui.combatLog.AddEntryWithTextures(spikeDeflectText.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
									}
								}
								else
								{
									Monster monster = bladeHit.transform.gameObject.GetComponent<Monster>();
									// creaturesAttacked is cleared only on release, so each
									// monster takes at most one hit per slash even when several of
									// its colliders lie on the blade.
									if (monster != null && !this.creaturesAttacked.Contains(monster))
									{
										// The floating number appears only for a monster still
										// above zero health, but damage, effects and the log entry
										// below apply regardless. A crit scales the font by 1.25,
										// e.g. size 20 becomes 25.
										if (monster.health > 0)
										{
											Vector3 floatingTextPosition = Vector3.zero;
											if (monster.floatingTextSpawnPoint != null)
											{
												floatingTextPosition = monster.floatingTextSpawnPoint.transform.position;
											}
											else
											{
												floatingTextPosition = bladeHit.point;
											}
											FloatingText.CreateFloatingText(floatingTextPosition, FloatingText.FormatDamageForText(adjustedDamage), Color.white, (!crit) ? FloatingText.DamageDealtFontSize : ((int)((float)FloatingText.DamageDealtFontSize * 1.25f)), this.hero);
										}
										this.DealMeleeDamageToMonster(monster, this.hero, adjustedDamage, crit);
										// Active cold or fire effect objects on the katana add
										// icicles or a fire damage-over-time seeded with the same
										// damage.
										if (this.coldEffect.activeSelf)
										{
											monster.ActivateIcicles();
										}
										if (this.fireEffect.activeSelf)
										{
											monster.ApplyFireDot(adjustedDamage, this.hero);
										}
										this.hero.passives.GiveHealthOnHit();
										StringBuilder sliceText = new StringBuilder();
										sliceText.Append(LanguageManager.GetString("Combat_YourWeaponSlicedMonsterForXDamage"));
										sliceText.Replace("%WEAPON_NAME%", this.katanaString);
										sliceText.ReplaceGermanYourForWeapon(this);
										sliceText.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(monster.LocalisedNameForCombatLog, monster.GetEntityType()));
										sliceText.Replace("%NUMBER%", adjustedDamage.ToString());
										this.hero.ui.combatLog.AddEntryWithTextures(sliceText.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
										this.creaturesAttacked.Add(monster);
									}
								}
							}
						}
						// Runs only when no monster has been struck during this slash, so a swing
						// that hits both a wall and a monster counts as a hit, not a deflection.
						if (bladeHitSolid && this.creaturesAttacked.Count == 0)
						{
							this.MeleeWeaponHitSomethingSolid(this.hero);
							if (solidHit.collider.gameObject.name == "TheCage")
							{
								// The cage is pushed away from the hero: an x force of 100–120 is
								// negated when the hero faces left, then tripled (300–360), with
								// an upward push of 200–220, applied at the hit point.
								float cageForceX = UnityEngine.Random.Range(100f, 120f);
								if (this.hero.transform.localScale.x < 0f)
								{
									cageForceX *= -1f;
								}
								solidHit.collider.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(cageForceX * 3f, UnityEngine.Random.Range(200f, 220f)), solidHit.point);
								StringBuilder cageDeflectText = new StringBuilder();
								cageDeflectText.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffTheCage"));
								cageDeflectText.Replace("%WEAPON_NAME%", this.katanaString);
								cageDeflectText.ReplaceGermanYourForWeapon(this);
								this.hero.ui.combatLog.AddEntryWithTextures(cageDeflectText.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
							}
							else if (solidHit.collider.gameObject.name == "WallBlock(Clone)")
							{
								StringBuilder wallDeflectText = new StringBuilder();
								wallDeflectText.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffAWall"));
								wallDeflectText.Replace("%WEAPON_NAME%", this.katanaString);
								wallDeflectText.ReplaceGermanYourForWeapon(this);
								this.hero.ui.combatLog.AddEntryWithTextures(wallDeflectText.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
							}
						}
						// Every press plays the swing sound with a random pitch between 0.8 and 1,
						// hit or miss.
						AudioSource audioSource = (AudioSource)base.GetComponent(typeof(AudioSource));
						float pitch = UnityEngine.Random.Range(0.8f, 1f);
						audioSource.pitch = pitch;
						this.hero.ui.vm.PlaySoundEffect(audioSource);
					}
				}
				else if (this.katanaIsSlashing && !HeroInput.GetAction(MimAction.Attack, this.hero))
				{
					this.creaturesAttacked.Clear();
					this.ResetHeroArmPositions();
					this.hasHitSomethingSolid = false;
				}
			}
		}
	}

	public Hero hero;

	/// <summary>
	/// pointA and pointB are the two ends of the blade segment swept on each press.
	/// </summary>
	public GameObject pointA;

	public GameObject pointB;

	public GameObject smokePrefab;

	/// <summary>
	/// Either 1 or -1; picks the side of the next monster teleport and flips after each one.
	/// </summary>
	public int xSide;

	/// <summary>
	/// Color code placed inside the rich-text tag around the weapon name.
	/// </summary>
	public static string fontColor = "#efda9a";

	/// <summary>
	/// Set when a slash starts; enables the release branch in LateUpdate.
	/// </summary>
	public bool katanaIsSlashing;

	/// <summary>
	/// Weapon name wrapped in a color tag, substituted for %WEAPON_NAME% in every log line.
	/// </summary>
	public string katanaString;
}
