/*
 * Drives an anti-stun potion held by the hero. Awake caches the renderer and sets the localized
 * name and description, and Init binds the hero and poses the bottle. Update then drinks in two
 * stages, with beingDrunk carrying state between them. Pressing attack while usable drinks the
 * potion, poses arms, neck and bottle, starts the ring effects and sets a buff. Releasing attack
 * afterwards restores the neck, then either hands a depleted potion to the inventory or restores
 * the held pose.
 */
using UnityEngine;
using System;

[Serializable]
public class AntiStunPotion : Consumable
{
	#region Member Variables

	// Static Vars
	public static string fontColor = "#21a370";

	// Interface Vars
	public AudioSource consumeSound;
	public Sprite defaultSprite;
	public Sprite emptySprite;
	public SpriteRenderer spriteRenderer;

	// Hidden Vars
	public bool beingDrunk;

	#endregion

	#region BuiltIn Methods

	void Awake()
	{
		// Cached here because Init and both Update branches write to this renderer.
		spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		gameObject.name = LanguageManager.GetString("Potion_AntiStunPotion"); //  "Anti-Stun Potion";
		description =  LanguageManager.GetString("Potion_GivesImmunityAgainstParalysingStuns"); //  "Gives immunity against paralysing stuns";
	}

	public void Update()
	{
		// A time scale of zero skips both the drink and the release handling, so a release made
		// while paused is handled on the first unpaused frame where attack is up.
		if(Time.timeScale>0)
		{
			bool pressedAttack = HeroInput.GetActionDown(MimAction.Attack, hero);
			bool blocking = HeroInput.GetAction(MimAction.ShieldBlock, hero);
			
			if(pressedAttack &&
				!blocking &&
				hero.CanDoStuff() &&
				!hero.ui.weaponWheel.IsActive() // weapon wheel
				&& quantity>0)
			{
				beingDrunk = true;
				consumeSound.pitch = UnityEngine.Random.Range(0.9f,1.1f);
				hero.ui.vm.PlaySoundEffect(consumeSound);
				quantity--;
				
				if(quantity<0)
				{
					quantity = 0;
				}
				
				hero.inventory.UpdateEquipmentText(false);
				
				spriteRenderer.sprite = emptySprite;
				
				hero.leftArm. transform.localScale 	= new Vector3(1f, 1f, 1f);
				Vector3 leftArmAngles = hero. leftArm. transform.localEulerAngles;
									leftArmAngles.z = 127f;
				hero.leftArm.transform.localEulerAngles = leftArmAngles;
				
				hero.rightArm.transform.localScale = new Vector3(1,1,1);
				Vector3 rightArmAngles = hero.rightArm.transform.localEulerAngles;
									rightArmAngles.z = 112f;
				hero.rightArm.transform.localEulerAngles = rightArmAngles;
				
				hero.neck.GetComponent<CreatureNeck>().enabled = false;
				Vector3 neckAngles = hero.neck.transform.localEulerAngles;
									neckAngles.z = 13.52539f;
				hero.neck.transform.localEulerAngles = neckAngles;
				
				transform.localPosition = new Vector3(0.1024722f, -0.6901571f, 0f);
				Vector3 potionAngles = transform.localEulerAngles;
				potionAngles.z = -14.5f;
				transform.localEulerAngles = potionAngles;
				// Negative x mirrors the bottle for the drinking pose; ResetPositions sets it back
				// to positive 0.33.
				transform.localScale = new Vector3(-0.33f, 0.33f, 1f);
				
				hero.antiStunRings.enableEmission = true;
				hero.antiStunRingFlakes.enableEmission = true;
				
				hero.buffs.antiStunPotionEnabled = true;
				// 300 seconds from now is five minutes, matching the duration line shown in the
				// right panel.
				hero.buffs.antiStunPotionEndTime = Time.time + 300;
				
				FloatingText.CreateFloatingText(transform.position, LanguageManager.GetString("Potion_Unstunnable"), //  "Unstunnable!", 
					Color.white, FloatingText.PotionConsumptionFontSize, hero);
			}
			else if(beingDrunk && !HeroInput.GetAction(MimAction.Attack, hero))
			{
				// Reached only after a drink, once attack is released; holding attack keeps the
				// drinking pose, because GetActionDown is false on later frames and this branch
				// needs the button up.
				beingDrunk = false;
				
				CreatureNeck neck = hero.neck.GetComponent<CreatureNeck>();
				neck.enabled = true;
				
				if(quantity<=0)
				{
					// At zero the potion goes to the inventory's depleted handling instead of
					// returning to its held pose.
					hero.inventory.ProcessDepletedConsumable();
				}
				else
				{
					spriteRenderer.sprite = defaultSprite;
					ResetPositions();
				}
			}
		}
	}
	
	#endregion

	#region Other Methods

	public override void Init(Hero newHero)
	{
		// Keeps an existing hero, so only the first call binds one and sets the name.
		if(hero==null)
		{
			hero = newHero;
			gameObject.name = LanguageManager.GetString("Potion_AntiStunPotion"); //  "Anti-Stun Potion";
		}
		spriteRenderer.sortingLayerName = "PathDwellers1";
		
		ResetPositions();
		AntiStunPotion antiStunPotion = (AntiStunPotion)GetComponent(typeof(AntiStunPotion));
		antiStunPotion.enabled = true;
	}

	public override void ResetPositions()
	{
		Vector3	rightArmAngles	= hero.rightArm.transform.localEulerAngles;	
							rightArmAngles.z = 69f;
		hero.rightArm.transform.localEulerAngles = rightArmAngles;	
		
		Vector3 rightArmScale  = hero.rightArm.transform.localScale;
								rightArmScale.y = 1f;
		hero.rightArm.transform.localScale = rightArmScale;
		
		Vector3 leftArmAngles 	= hero.leftArm.transform.localEulerAngles;
							leftArmAngles.z = 64.24059f;
		hero.leftArm.transform.localEulerAngles = leftArmAngles;
		
		Vector3 leftArmScale = hero.leftArm.transform.localScale;
				leftArmScale.y = 0.75f;
		
		hero.leftArm.transform.localScale = leftArmScale;
		
		// Parents the bottle to the right arm, so the local position, rotation and scale that
		// follow are relative to that arm; hero must already be set.
		transform.parent = hero.rightArm.transform;
		transform.localScale = new Vector3(0.33f, 0.33f, 1f);
		Vector3 potionAngles = transform.localEulerAngles;
		potionAngles.z = -69f;
		transform.localEulerAngles = potionAngles;
		transform.localPosition = new Vector3(0.1601632f, -0.5847154f, 0f);
	}

	#endregion
}
