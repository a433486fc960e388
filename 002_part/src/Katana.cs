using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Katana weapon. While Attack is held it poses the arms and, on the press frame, teleports beside
/// a foe and damages what the blade line crosses.
/// </summary>
[Serializable]
public class Katana : Weapon2
{
	public override void Awake()
	{
		base.gameObject.name = LanguageManager.GetString("Weapon_Katana_10");
		this.katanaString = "<color=" + Katana.fontColor + ">" + base.gameObject.name + "</color>";
		this.ResetHeroArmPositions();
		this.xSide = ((UnityEngine.Random.Range(0, 2) != 0) ? 1 : -1);
	}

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
			base.transform.localPosition = this.localPosition;
			base.transform.localScale = new Vector3(0.12f, 0.12f, 0f);
		}
	}

	public override void Init(Hero newHero)
	{
		this.hero = newHero;
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		this.ResetHeroArmPositions();
	}

	public void CreateSmoke()
	{
		UnityEngine.Object.Instantiate<GameObject>(this.smokePrefab, this.hero.feetPosition.transform.position, Quaternion.identity);
	}

	public void LateUpdate()
	{
		BoxCollider2D boxCollider2D = null;
		if (UnityEngine.Time.timeScale > 0f)
		{
			// An item sitting in a treasure chest is not wielded, so it skips posing and
			// attacking.
			if (base.transform.parent.gameObject.CompareTag("TreasureChestContents"))
			{
				return;
			}
			base.transform.localPosition = this.localPosition;
			if (this.hero.isAlive)
			{
				bool action = HeroInput.GetAction(MimAction.Attack, this.hero);
				bool action2 = HeroInput.GetAction(MimAction.ShieldBlock, this.hero);
				// Holding Attack keeps the slash pose every frame. Teleport, damage and sound run
				// only on the press frame, inside the GetActionDown check below.
				if (action && !action2 && this.hero.CanDoStuff() && !this.hero.ui.weaponWheel.IsActive())
				{
					this.katanaIsSlashing = true;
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
						// Layer mask 256 is layer 8 only. One collider within 8 units is picked at
						// random, so a foe with several colliders is more likely to be chosen.
						Collider2D[] array = Physics2D.OverlapCircleAll(this.hero.transform.position, 8f, 256);
						if (array.Length > 0)
						{
							GameObject gameObject = array[UnityEngine.Random.Range(0, array.Length)].gameObject;
							Monster component = gameObject.GetComponent<Monster>();
							RhinoCatBoss rhinoCatBoss = null;
							// The RhinoCatBoss lookup runs only when no Monster component is
							// found. If a hit has neither, no teleport happens.
							if (component == null)
							{
								rhinoCatBoss = gameObject.GetComponent<RhinoCatBoss>();
							}
							if (rhinoCatBoss != null)
							{
								this.CreateSmoke();
								StringBuilder stringBuilder = new StringBuilder();
								stringBuilder.Append(LanguageManager.GetString("Combat_YourWeaponTeleportedYouBesideMonster"));
								stringBuilder.Replace("%WEAPON_NAME%", this.katanaString);
								stringBuilder.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Character_MrBigguns"), EntityType.MrBigguns));
								stringBuilder.ReplaceGermanYourForWeapon(this);
								this.hero.ui.combatLog.AddEntryWithTextures(stringBuilder.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
								Vector3 localScale2 = rhinoCatBoss.transform.localScale;
								// A boss with non-negative x scale gets the hero placed on its +x
								// side, facing -x. Otherwise the hero goes on the -x side, facing
								// +x. The gap is 1.5 box widths from the head.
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
								// Velocity is cleared so motion from before the teleport does not
								// carry the hero on from the new spot.
								this.hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
								this.CreateSmoke();
							}
							else if (component != null)
							{
								boxCollider2D = (BoxCollider2D)component.GetComponent(typeof(BoxCollider2D));
								// The offset is two monster box widths on the current side. The
								// side flips after each use, so repeated teleports to one foe
								// alternate sides. For example, a width of 0.5 with xSide -1 gives
								// -1.0.
								float num = boxCollider2D.size.x * 2f * (float)this.xSide;
								this.xSide = ((this.xSide != 1) ? 1 : -1);
								StringBuilder stringBuilder2 = new StringBuilder();
								stringBuilder2.Append(LanguageManager.GetString("Combat_YourWeaponTeleportedYouBesideMonster"));
								stringBuilder2.Replace("%WEAPON_NAME%", this.katanaString);
								stringBuilder2.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(component.gameObject.name, component.GetEntityType()));
								stringBuilder2.ReplaceGermanYourForWeapon(this);
								this.hero.ui.combatLog.AddEntryWithTextures(stringBuilder2.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
								if (component.monsterType == MonsterType.Zaerie)
								{
									// A Zaerie gets 2.8 times the offset. With width 0.5 that is
									// 2.8 units instead of 1.0.
									num *= 2.8f;
								}
								this.hero.transform.position = component.transform.position + new Vector3(num, 0f, 0f);
								this.hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
								Vector3 localScale5 = this.hero.transform.localScale;
								float x = this.hero.transform.position.x;
								Vector3 position = component.transform.position;
								// The hero faces the monster: scale -1 when on its right or level
								// with it, otherwise 1.
								localScale5.x = ((x >= position.x) ? -1f : 1f);
								this.hero.transform.localScale = localScale5;
								this.CreateSmoke();
							}
						}
						else if (Physics2D.OverlapCircle(this.hero.transform.position, 11f, 1073741824) != null)
						{
							GameObject gameObject2 = GameObject.FindGameObjectWithTag("HydraManager");
							if (gameObject2 != null)
							{
								HydraManager component2 = gameObject2.GetComponent<HydraManager>();
								Hydra hydra = null;
								// Picks the living hydra whose nose point has the smallest x. On a
								// tie the earlier one stays.
								for (int i = 0; i < component2.hydras.Length; i++)
								{
									Hydra hydra2 = component2.hydras[i];
									if (hydra2.isAlive)
									{
										if (!(hydra == null))
										{
											Vector3 position2 = hydra2.head.nosePoint.transform.position;
											float x2 = position2.x;
											Vector3 position3 = hydra.head.nosePoint.transform.position;
											if (x2 >= position3.x)
											{
												continue;
											}
										}
										hydra = hydra2;
									}
								}
								if (hydra != null)
								{
									this.CreateSmoke();
									StringBuilder stringBuilder3 = new StringBuilder();
									stringBuilder3.Append(LanguageManager.GetString("Combat_YourWeaponTeleportedYouBesideMonster"));
									stringBuilder3.Replace("%WEAPON_NAME%", this.katanaString);
									stringBuilder3.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Character_Hydra"), EntityType.Null));
									stringBuilder3.ReplaceGermanYourForWeapon(this);
									this.hero.ui.combatLog.AddEntryWithTextures(stringBuilder3.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
									Vector3 localScale6 = this.hero.transform.localScale;
									localScale6.x = 1f;
									this.hero.transform.localScale = localScale6;
									boxCollider2D = (BoxCollider2D)this.hero.GetComponent(typeof(BoxCollider2D));
									// The hero lands 2.5 of its own box widths left of the nose
									// and 0.5 lower, always facing +x.
									this.hero.transform.position = hydra.head.nosePoint.transform.position - new Vector3(boxCollider2D.size.x * 2.5f, 0.5f, 0f);
									this.hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
									this.CreateSmoke();
								}
							}
							else
							{
								GameObject gameObject3 = GameObject.FindGameObjectWithTag("Jazza");
								if (gameObject3 != null)
								{
									// The tagged object is a child. The Jazza component is on its
									// parent.
									Jazza component3 = gameObject3.transform.parent.gameObject.GetComponent<Jazza>();
									if (component3.isAlive)
									{
										this.CreateSmoke();
										StringBuilder stringBuilder4 = new StringBuilder();
										stringBuilder4.Append(LanguageManager.GetString("Combat_YourWeaponTeleportedYouBesideMonster"));
										stringBuilder4.Replace("%WEAPON_NAME%", this.katanaString);
										stringBuilder4.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Character_Jazza"), EntityType.Null));
										stringBuilder4.ReplaceGermanYourForWeapon(this);
										this.hero.ui.combatLog.AddEntryWithTextures(stringBuilder4.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
										this.hero.transform.position = component3.heroKatanaPosition.transform.position;
										float x3 = component3.transform.position.x;
										Vector3 position4 = this.hero.transform.position;
										if (x3 > position4.x)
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
						Vector2 vector = new Vector2(this.pointA.transform.position.x, this.pointA.transform.position.y);
						Vector2 vector2 = new Vector2(this.pointB.transform.position.x, this.pointB.transform.position.y);
						// Mask 1073742081 is layers 0, 8 and 30: default, monsters and the boss
						// layer.
						RaycastHit2D[] array2 = Physics2D.LinecastAll(vector, vector2, 1073742081);
						Boss boss = null;
						// Damage before adjustment is the sum of hero, weapon and gear bonuses.
						// GetAdjustedDamage may change it.
						int num2 = this.hero.baseDamage + this.baseDamage + this.hero.passives.gear_katanaDamage + this.hero.passives.gear_baseDamage + this.hero.passives.gear_meleeDamage;
						int adjustedDamage = this.hero.GetAdjustedDamage(num2);
						if (ShrineEffectsManager.Global.doubleDamageEffectIsActive)
						{
							adjustedDamage *= 2;
						}
						// A hit counts as crit only when the final value is exactly double the
						// base. If the shrine doubling adds to a raised value, the check fails.
						// With base 10 and shrine doubling of an unchanged 10, crit is true.
						bool crit = adjustedDamage == num2 * 2;
						bool flag = false;
						RaycastHit2D raycastHit2D = default(RaycastHit2D);
						for (int j = 0; j < array2.Length; j++)
						{
							RaycastHit2D raycastHit2D2 = array2[j];
							string tag = raycastHit2D2.collider.gameObject.tag;
							if (tag != null)
							{
								if (!(tag == "Monster"))
								{
									if (!(tag == "Spikes"))
									{
										if (tag == "Block" || tag == "Pinwheel")
										{
											// A solid hit is only noted here. Its feedback runs
											// after the loop, and only if no monster was struck.
											flag = true;
											raycastHit2D = raycastHit2D2;
										}
										else if (tag == "BossBody")
										{
											BossBody component5 = raycastHit2D2.collider.gameObject.GetComponent<BossBody>();
											if (component5 != null)
											{
												// Several BossBody colliders of one boss can lie on
												// the line. Comparing with the previous boss stops
												// repeat damage only when those hits come one after
												// another.
												if (component5.boss != boss)
												{
													boss = component5.boss;
													this.hero.passives.GiveHealthOnHit();
													this.hero.stats.damageDealt += adjustedDamage;
													component5.DealDamageAndStuff(adjustedDamage, raycastHit2D2.point, true, crit);
												}
											}
											else
											{
												Debug.LogWarning("BossBody does not appear to exist on " + raycastHit2D2.collider.gameObject.name);
											}
										}
									}
									else
									{
										this.MeleeWeaponHitSomethingSolid(this.hero);
										string text = CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Trap_SpikeTrap"), EntityType.SpikeTrap);
										StringBuilder stringBuilder9 = new StringBuilder();
										stringBuilder9.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffASpikeTrap"));
										stringBuilder9.Replace("%WEAPON_NAME%", this.katanaString);
										stringBuilder9.Replace("%SPIKE_TRAP%", text);
										stringBuilder9.ReplaceGermanYourForWeapon(this);
										this.hero.ui.combatLog.AddEntryWithTextures(stringBuilder9.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
									}
								}
								else
								{
									Monster component4 = raycastHit2D2.transform.gameObject.GetComponent<Monster>();
									// creaturesAttacked prevents striking the same monster twice
									// during one held attack. It is cleared when the button is
									// released.
									if (component4 != null && !this.creaturesAttacked.Contains(component4))
									{
										// Floating text shows only for monsters still alive.
										// Damage is still dealt to any listed monster.
										if (component4.health > 0)
										{
											Vector3 position5 = Vector3.zero;
											if (component4.floatingTextSpawnPoint != null)
											{
												position5 = component4.floatingTextSpawnPoint.transform.position;
											}
											else
											{
												position5 = raycastHit2D2.point;
											}
											FloatingText.CreateFloatingText(position5, FloatingText.FormatDamageForText(adjustedDamage), Color.white, (!crit) ? FloatingText.DamageDealtFontSize : ((int)((float)FloatingText.DamageDealtFontSize * 1.25f)), this.hero);
										}
										this.DealMeleeDamageToMonster(component4, this.hero, adjustedDamage, crit);
										if (this.coldEffect.activeSelf)
										{
											component4.ActivateIcicles();
										}
										if (this.fireEffect.activeSelf)
										{
											component4.ApplyFireDot(adjustedDamage, this.hero);
										}
										this.hero.passives.GiveHealthOnHit();
										StringBuilder stringBuilder5 = new StringBuilder();
										stringBuilder5.Append(LanguageManager.GetString("Combat_YourWeaponSlicedMonsterForXDamage"));
										stringBuilder5.Replace("%WEAPON_NAME%", this.katanaString);
										stringBuilder5.ReplaceGermanYourForWeapon(this);
										stringBuilder5.Replace("%MONSTER_NAME%", CombatLog.FormatStringWithColorTag(component4.LocalisedNameForCombatLog, component4.GetEntityType()));
										stringBuilder5.Replace("%NUMBER%", adjustedDamage.ToString());
										this.hero.ui.combatLog.AddEntryWithTextures(stringBuilder5.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
										this.creaturesAttacked.Add(component4);
									}
								}
							}
						}
						// Walls and cages count only when the swing hit no monster. The list is
						// empty at the start of each press, so this means nothing was sliced on
						// this press.
						if (flag && this.creaturesAttacked.Count == 0)
						{
							this.MeleeWeaponHitSomethingSolid(this.hero);
							if (raycastHit2D.collider.gameObject.name == "TheCage")
							{
								// The cage is knocked away from the hero. X force is 300–360
								// units, its sign set by the hero's facing, plus an upward force
								// of 200–220.
								float num3 = UnityEngine.Random.Range(100f, 120f);
								if (this.hero.transform.localScale.x < 0f)
								{
									num3 *= -1f;
								}
								raycastHit2D.collider.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(num3 * 3f, UnityEngine.Random.Range(200f, 220f)), raycastHit2D.point);
								StringBuilder stringBuilder6 = new StringBuilder();
								stringBuilder6.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffTheCage"));
								stringBuilder6.Replace("%WEAPON_NAME%", this.katanaString);
								stringBuilder6.ReplaceGermanYourForWeapon(this);
								this.hero.ui.combatLog.AddEntryWithTextures(stringBuilder6.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
							}
							else if (raycastHit2D.collider.gameObject.name == "WallBlock(Clone)")
							{
								StringBuilder stringBuilder7 = new StringBuilder();
								stringBuilder7.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffAWall"));
								stringBuilder7.Replace("%WEAPON_NAME%", this.katanaString);
								stringBuilder7.ReplaceGermanYourForWeapon(this);
								this.hero.ui.combatLog.AddEntryWithTextures(stringBuilder7.ToString(), this.hero.ui.combatLog.katanaTexture, null, null);
							}
						}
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

	public GameObject pointA;

	public GameObject pointB;

	public GameObject smokePrefab;

	public int xSide;

	public static string fontColor = "#efda9a";

	public bool katanaIsSlashing;

	public string katanaString;
}
