/*
 * Drives a melee axe held by a hero: Init links the hero and sets the arm pose, and LateUpdate
 * then pins the axe in place each unpaused frame and swings it on a fresh attack press. A swing
 * runs one overlap query per entry in circles. Each hit is sorted by tag into monster damage, boss
 * damage, spike deflection or solid-object flags, and combat log lines are written along the way.
 * Solid-object hits are resolved after the loops. creaturesAttacked stops one swing from striking
 * the same target twice, and it is cleared only when the attack key is released, which also
 * returns the arm to its rest angle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class Axe : Weapon2
{
	// external
	public Hero hero;
	public GameObject point;
	
	// internal
	public List<CircleCollider2D> circles = new List<CircleCollider2D>();
	/// <summary>
	/// Only hits from smallCircle count for the Block, Pinwheel and Spikes tags; any circle in the
	/// list can still reach monsters and bosses.
	/// </summary>
	public CircleCollider2D bigCircle, smallCircle;
	/// <summary>
	/// True from the swing frame until the attack key is released; it gates the reset branch so the
	/// arm and the hit stamps reset once per press.
	/// </summary>
	public bool axeIsDown;
	
	// strings
	public static string fontColor = "#d5bdaf";
	public string axeString;
	
	public override void Awake ()
	{
		// names
		gameObject.name = LanguageManager.GetString("Weapon_Axe_10");
		// gameObject.name also serves as the weapon key that the combat log merge compares, while
		// axeString is the colour-tagged form put into %WEAPON_NAME%.
		axeString = "<color=" + fontColor + ">" + gameObject.name + "</color>";
	}
	
	public void LateUpdate()
	{
		// Nothing runs until Init has set hero, and nothing runs while time is stopped.
		if (hero != null && Time.timeScale > 0)
		{
			transform.localPosition = localPosition;
			
			if (hero.isAlive)
			{
				StringBuilder riff;
				
				// attack if you are pressing the key
				bool attackWasPressed = HeroInput.GetActionDown(MimAction.Attack, hero);
				bool blockIsPressed = HeroInput.GetAction(MimAction.ShieldBlock, hero);
				
				// GetActionDown is true only on the press frame, so the hit tests below run once
				// per press, not while the key is held.
				if (attackWasPressed && !blockIsPressed && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
				{
					// flag
					axeIsDown = true;
					
					// move arms
					Vector3 localEulerAngles = hero.rightArm.transform.localEulerAngles;
					localEulerAngles.z = 46.2798f;
					hero.rightArm.transform.localEulerAngles = localEulerAngles;
					
					// sound
					AudioSource audioSource = (AudioSource)GetComponent(typeof(AudioSource));
					audioSource.pitch = UnityEngine.Random.Range(0.8f, 1f);
					hero.ui.vm.PlaySoundEffect(audioSource);
					
					// stats
					hero.stats.attacksPerformed++;
					
					// collision things
					bool hitSomethingSolidThisFrame = false;
					GameObject objectWeHitIfWeAreHitting = null;
					// Example: hero base 5, axe 3 and gear bonuses 0, 1 and 1 sum to 10 before
					// GetAdjustedDamage applies its modifiers.
					int damageBeforeModifierEffects = hero.baseDamage + baseDamage + hero.passives.gear_baseDamage + hero.passives.gear_axeDamage + hero.passives.gear_meleeDamage;
					int damageDealt = hero.GetAdjustedDamage(damageBeforeModifierEffects);
					if (ShrineEffectsManager.Global.doubleDamageEffectIsActive) { damageDealt *= 2; }
					// A hit counts as critical only when the final value is exactly twice the
					// pre-modifier sum: 10 becoming 20 is critical, while 10 becoming 15 or 30 is
					// not.
					bool criticalHit = (damageDealt != damageBeforeModifierEffects * 2) ? false : true;					
					// x and finalHitPoint keep the values from the last collider processed, and
					// the cage push after the loops reuses them.
					float x = 0;
					Vector3 finalHitPoint = Vector3.zero;
					string coolText = null; Texture coolTexture = null;
					foreach (CircleCollider2D circle in circles)
					{
						// A monster with several colliders, or one overlapped by more than one
						// circle, turns up here more than once; creaturesAttacked filters out the
						// repeats.
						Collider2D[] hitCollider2Ds = Physics2D.OverlapCircleAll(new Vector2(circle.transform.position.x, circle.transform.position.y), circle.radius, 1073742081);
						foreach (Collider2D hit in hitCollider2Ds)
						{
							finalHitPoint = (point.transform.position + hit.gameObject.transform.position) * 0.5f;
							x = UnityEngine.Random.Range(100f, 120f);
							
							// Knockback follows facing: a negative x scale turns the 100–120 push
							// into -120 to -100.
							if (hero.transform.localScale.x < 0)
							{
								x *= -1;
							}
							
							// format useful strings
							coolText = string.Empty;
							coolTexture = null;
							
							switch (hit.gameObject.tag)
							{
								case "Monster":
									Monster bogeyman = hit.gameObject.GetComponent<Monster>();
									
									if (creaturesAttacked.Contains(bogeyman))
									{
										break;
									}
									
									if (bogeyman.health > 0)
									{
										// Falls back to the midpoint between the axe's point and
										// the hit object when the monster has no text spawn point.
										Vector3 position = bogeyman.floatingTextSpawnPoint != null ? bogeyman.floatingTextSpawnPoint.transform.position : finalHitPoint;
										FloatingText.CreateFloatingText(position, FloatingText.FormatDamageForText(damageDealt), Color.white, (int)(criticalHit ? FloatingText.DamageDealtFontSize * 1.25f : FloatingText.DamageDealtFontSize), hero);
									}
									
									// combat log -- for continuous damage weapons like the flame thrower, this can make a crazy long list, but there isn't really a better way to do it
									string victimName = CombatLog.FormatStringWithColorTag(bogeyman.LocalisedNameForCombatLog, bogeyman.GetEntityType());
									
									CombatLogEvent lastHit = hero.ui.combatLog.GetLastEvent();
									
									// Consecutive hits by this weapon on the same object name fold
									// into one log line with a growing total, e.g. hits of 10 and
									// then 12 show 22.
									if (lastHit.weaponName == gameObject.name && lastHit.victimName == hit.gameObject.name) // BUG WARNING -- right hand and left hand axes will not show up well in the combat log with this method
									{
										lastHit.damageDealt += damageDealt;
										riff = new StringBuilder();
										riff.Append(LanguageManager.GetString("Combat_YourWeaponAssaultedMonsterForXDamage"));
										riff.Replace("%WEAPON_NAME%", axeString);
										riff.Replace("%MONSTER_NAME%", victimName);
										riff.Replace("%NUMBER%", lastHit.damageDealt.ToString());
										riff.ReplaceGermanYourForWeapon(this);
    									
										hero.ui.combatLog.EditLastEntry(riff.ToString());
    								}
    								else
    								{
    									riff = new StringBuilder();
										riff.Append(LanguageManager.GetString("Combat_YourWeaponAssaultedMonsterForXDamage"));
										riff.Replace("%WEAPON_NAME%", axeString);
										riff.Replace("%MONSTER_NAME%", victimName);
										riff.Replace("%NUMBER%", damageDealt.ToString());
										riff.ReplaceGermanYourForWeapon(this);
    									
										// After a new entry is added, the event is stamped so the
										// next hit on the same victim can merge into it.
										hero.ui.combatLog.AddEntryWithTextures(riff.ToString(), hero.ui.combatLog.axeTexture, hero.ui.combatLog.axeTexture, hero.ui.combatLog.GetTextureFromEntityType(bogeyman.GetEntityType(), CombatLog.TextureType_Left));
										
										lastHit = hero.ui.combatLog.GetLastEvent();
										lastHit.weaponName = gameObject.name;
										lastHit.victimName = hit.gameObject.name;
										lastHit.damageDealt = damageDealt;
									}
									
									hero.passives.GiveHealthOnHit();
									hero.stats.damageDealt += damageDealt;
									if (coldEffect.activeSelf)
									{
										bogeyman.ActivateIcicles();
									}
									if (fireEffect.activeSelf)
									{
										// burn
										bogeyman.ApplyFireDot(damageDealt, hero); // this deals damage too
									}
									
									// deal to monster
									bogeyman.DealDamage(damageDealt, DamageImpactType.Melee, gameObject, criticalHit, hero);
						
									// knock monster back
									Rigidbody2D monsterBody = hit.gameObject.GetComponent<Rigidbody2D>();
									// Current velocity is cut to 10% first, so the push doesn't
									// stack on top of existing motion.
									monsterBody.velocity *= 0.1f;
									monsterBody.AddForce(new Vector2(x, UnityEngine.Random.Range(100f, 120f)));
									
									// stamp
									creaturesAttacked.Add(bogeyman);
									break;
									
								case "Block":
									// Only flags are set here; the reaction waits until both loops
									// finish.
									if (circle == smallCircle)
									{
										// set flags
										hitSomethingSolidThisFrame = true;
										objectWeHitIfWeAreHitting = hit.gameObject;
									}
									
									break;
									
								case "Pinwheel":
									if (circle == smallCircle)
									{
										// set flags
										hitSomethingSolidThisFrame = true;
										objectWeHitIfWeAreHitting = hit.gameObject;
									}
									
									break;
									
								case "Spikes": // this is for spike traps AND THE SPIKES INSIDE THE SPIKE BALL TRAP!!!
									// Unlike blocks, spikes trigger the solid-hit reaction right
									// away and prepare a deflection message for the log step
									// below.
									if (circle == smallCircle)
									{
										string spikeTrapName = CombatLog.FormatStringWithColorTag(LanguageManager.GetString("Trap_SpikeTrap"), EntityType.SpikeTrap);
										riff = new StringBuilder();
										riff.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffASpikeTrap"));
										riff.Replace("%WEAPON_NAME%", axeString);
										riff.Replace("%SPIKE_TRAP%", spikeTrapName);
										riff.ReplaceGermanYourForWeapon(this);
										coolText = riff.ToString();
										
										MeleeWeaponHitSomethingSolid(hero);
									}
									
									break;
									
								case "BossBody":
									BossBody bossBody = hit.gameObject.GetComponent<BossBody>();
									
									// The boss is stamped rather than the body part, so a boss
									// with several body colliders takes damage once per swing.
									if (!creaturesAttacked.Contains(bossBody.boss))
									{
										creaturesAttacked.Add(bossBody.boss);
										
										string victimName2 = CombatLog.FormatStringWithColorTag(bossBody.boss.LocalisedNameForCombatLog, EntityType.Null);
										riff = new StringBuilder();
										riff.Append(LanguageManager.GetString("Combat_YourWeaponAssaultedMonsterForXDamage"));
										riff.Replace("%WEAPON_NAME%", axeString);
										riff.Replace("%MONSTER_NAME%", victimName2);
										riff.Replace("%NUMBER%", damageDealt.ToString());
										riff.ReplaceGermanYourForWeapon(this);
    									
										hero.ui.combatLog.AddEntryWithTextures(riff.ToString(), hero.ui.combatLog.axeTexture, hero.ui.combatLog.axeTexture, null);
										
										hero.passives.GiveHealthOnHit();
										hero.stats.damageDealt += damageDealt;
										bossBody.DealDamageAndStuff(damageDealt, finalHitPoint, true, criticalHit);
									}
									
									break;
							}
							
							// display the message from above -- we don't want to display a message for every single collider that your hit - that's silly and spammy!						
							if (coolText.Length > 0)
							{
								// The line is skipped when it matches the newest log entry, so
								// several spike colliders in one swing give a single message.
								if (hero.ui.combatLog.GetLastEntry() != coolText)
								{
									hero.ui.combatLog.AddEntryWithTextures(coolText, hero.ui.combatLog.axeTexture, hero.ui.combatLog.axeTexture, coolTexture);
								}
							}
						}
					}
					
					// break a massive object (the cage) - this has to happen after the foreach loop to avoid "collection modified" errors!!
					if (hitSomethingSolidThisFrame && creaturesAttacked.Count == 0)
					{
						MeleeWeaponHitSomethingSolid(hero);
						
						if (objectWeHitIfWeAreHitting.name == "TheCage")
						{
							// Pushes the cage at the last hit point with three times the sideways
							// knockback and a 200–220 upward force.
							objectWeHitIfWeAreHitting.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(x * 3, UnityEngine.Random.Range(200f, 220f)), finalHitPoint);
							
							riff = new StringBuilder();
							riff.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffTheCage"));
							riff.Replace("%WEAPON_NAME%", axeString);
							riff.ReplaceGermanYourForWeapon(this);
							
							coolText = riff.ToString();
							
							hero.ui.combatLog.AddEntryWithTextures(coolText, hero.ui.combatLog.axeTexture, null, null);	
						}
						else if (objectWeHitIfWeAreHitting.name == "WallBlock(Clone)")
						{
							riff = new StringBuilder();
							riff.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffAWall"));
							riff.Replace("%WEAPON_NAME%", axeString);
							riff.ReplaceGermanYourForWeapon(this);
							coolText = riff.ToString();
							coolTexture = hero.ui.combatLog.wallTexture;
							hero.ui.combatLog.AddEntryWithTextures(coolText, hero.ui.combatLog.axeTexture, null, null);
						}
					}
				}
				else if (axeIsDown && !HeroInput.GetAction(MimAction.Attack, hero))
				{
					// flag
					axeIsDown = false;
					
					// stamp
					creaturesAttacked.Clear();
					
					// stamp
					hasHitSomethingSolid = false;
					
					// move arms
					Vector3 localEulerAngles = hero.rightArm.transform.localEulerAngles;
					// Restores the same rest angle that ResetHeroArmPositions uses; the stamps
					// cleared above let the next press hit the same targets again.
					localEulerAngles.z = 123.6473f;
					hero.rightArm.transform.localEulerAngles = localEulerAngles;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets both arms, the axe's rotation and the scales to the axe's fixed pose, and sets the left
	/// arm's y scale back to 1.
	/// </summary>
	public override void ResetHeroArmPositions()
	{	
		Vector3 localEulerAngles = hero.rightArm.transform.localEulerAngles;
		localEulerAngles.z = 123.6473f;
		hero.rightArm.transform.localEulerAngles = localEulerAngles;
		localEulerAngles = hero.leftArm.transform.localEulerAngles;
		localEulerAngles.z = 8.91033f;
		hero.leftArm.transform.localEulerAngles = localEulerAngles;
		localEulerAngles = transform.localEulerAngles;
		localEulerAngles.z = -90;
		transform.localEulerAngles = localEulerAngles;
		
		Vector3 scale = hero.leftArm.transform.localScale;
		scale.y = 1;
		hero.leftArm.transform.localScale = scale;
		transform.localScale = new Vector3(0.2073303f, 0.2073303f, 1);
	}
	
	/// <summary>
	/// Must run before LateUpdate does anything, because hero stays null until here; it also
	/// reactivates the axe object if it was inactive.
	/// </summary>
	public override void Init(Hero newHero)
	{
		hero = newHero;
		ResetHeroArmPositions();
	
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}
}
