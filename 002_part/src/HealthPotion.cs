/*
 * Drives a health potion held by the hero in the same two stages as the anti-stun potion. Pressing
 * attack while usable drinks it; releasing attack afterwards restores the neck, then either hands
 * a depleted potion to the inventory or restores the held pose. At full health, drinking only
 * plays a refusal sound and shakes the screen. When a punishment or the one-hundred-health
 * challenge forbids healing, the hero gets refusal feedback instead of a HealthPotionEffect.
 * Unlike the anti-stun potion, Init always replaces the hero, and the renderer is looked up on
 * each use.
 */
using UnityEngine;
using System;

[Serializable]
public class HealthPotion : Consumable
{
	#region Member Variables

	// Static Vars
	public static string fontColor = "#de4d50";

	// Interface Variables
	public AudioSource consumeSound;
	public GameObject healthPotionEffectPrefab;
	public Sprite defaultSprite;
	public Sprite emptySprite;
	
	// Hidden Variables
	public bool beingDrunk;

	#endregion

	#region BuiltIn Methods

	void Awake()
	{
		gameObject.name = LanguageManager.GetString("Potion_HealthPotion"); // "Health Potion";
		description = LanguageManager.GetString("Potion_RestoresAmountHealth"); // "Restores #% health";
	}

	public void Update()
	{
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
				// At full health nothing below runs: no dose is used and beingDrunk stays false,
				// so the release branch does nothing.
				if(hero.health<hero.maxHealth)
				{
					consumeSound.pitch = UnityEngine.Random.Range(0.9f,1.1f);

					// Both refusal and success fall through to the shared code below, so a
					// forbidden drink still uses up one dose and plays the drinking pose.
					if(hero.ui.punisher.finalPunishments.NoHealingPotions()
						|| ChallengeManager.Get().currentChallenge.type
							== ChallengeType.OneHundredHealthChallenge)
					{
						hero.ui.vm.PlaySoundEffect(hero.keyRequiredSound);
						hero.ShakeScreen();
						FloatingText.CreateFloatingText(transform.position, LanguageManager.GetString("Potion_NoHealingPotionsAllowed"), //  "No healing potions allowed!", 
							Color.white, FloatingText.PotionConsumptionFontSize, hero);
					}
					else
					{
						hero.ui.vm.PlaySoundEffect(consumeSound);
						// The effect is parented to the hero so it moves with them, and it is
						// given hero before Init runs.
						HealthPotionEffect healthPotionEffect = ((GameObject) UnityEngine.Object.Instantiate(healthPotionEffectPrefab)).GetComponent<HealthPotionEffect>();
						healthPotionEffect.transform.parent = hero.transform;
						healthPotionEffect.hero = hero;
						healthPotionEffect.Init();
						FloatingText.CreateFloatingText(transform.position, LanguageManager.GetString("Potion_RestoringHealth_Dots"), //  "Restoring Health...", 
							Color.white, FloatingText.PotionConsumptionFontSize, hero);
					}
					
					beingDrunk = true;
					// Example: with quantity 1 this leaves 0, the empty sprite stays after
					// release, and the release branch calls ProcessDepletedConsumable.
					quantity--;
					
					if(quantity<0)
					{
						quantity = 0;
					}
					
					hero.inventory.UpdateEquipmentText(false);
					
					SpriteRenderer spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
					spriteRenderer.sprite = emptySprite;
					
					hero.leftArm. transform.localScale 	= new Vector3(1f, 1f, 1f);
					Vector3 leftArmAngles = hero. leftArm. transform.localEulerAngles;
					leftArmAngles.z = 127f;
					hero.leftArm.transform.localEulerAngles = leftArmAngles;
					
					hero.rightArm.transform.localScale = new Vector3(1f, 1f, 1f);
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
					// Negative x mirrors the bottle while drinking; ResetPositions restores 0.33.
					transform.localScale = new Vector3(-0.33f, 0.33f, 1f);
				}
				else
				{
					hero.ui.vm.PlaySoundEffect(hero.keyRequiredSound);
					hero.ShakeScreen();
				}
			}
			else if(beingDrunk && !HeroInput.GetAction(MimAction.Attack, hero))
			{
				beingDrunk = false;

				CreatureNeck neck = hero.neck.GetComponent<CreatureNeck>();
				neck.enabled = true;

				if(quantity<=0)
				{
					hero.inventory.ProcessDepletedConsumable();
				}
				else
				{
					SpriteRenderer spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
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
		// Overwrites hero on every call, whereas the anti-stun potion keeps its first one.
		hero = newHero;
		gameObject.name = LanguageManager.GetString("Potion_HealthPotion"); //  "Health Potion";
		SpriteRenderer spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		spriteRenderer.sortingLayerName = "PathDwellers1";
		
		ResetPositions();
		HealthPotion healthPotion = (HealthPotion)GetComponent(typeof(HealthPotion));
		healthPotion.enabled = true;
	}

	public override void ResetPositions()
	{
		Vector3 rightArmAngles = hero.rightArm.transform.localEulerAngles;
		rightArmAngles.z = 69f;
		hero.rightArm.transform.localEulerAngles = rightArmAngles;	
		
		Vector3 rightArmScale = hero.rightArm.transform.localScale;
		rightArmScale.y = 1f;
		hero.rightArm.transform.localScale = rightArmScale;
		
		Vector3 leftArmAngles = hero.leftArm.transform.localEulerAngles;
		leftArmAngles.z = 64.24059f;
		hero.leftArm.transform.localEulerAngles = leftArmAngles;
		
		Vector3 leftArmScale = hero.leftArm.transform.localScale;
		leftArmScale.y = 0.75f;
		hero.leftArm.transform.localScale = leftArmScale;
		
		// Parents the bottle to the right arm, so the local values that follow are relative to it;
		// hero must be set first.
		transform.parent = hero.rightArm.transform;
		transform.localScale = new Vector3(0.33f, 0.33f, 1f);
		Vector3 potionAngles = transform.localEulerAngles;
		potionAngles.z = -69f;
		transform.localEulerAngles = potionAngles;
		transform.localPosition = new Vector3(0.1601632f, -0.5847154f, 0f);
	}
	#endregion

}
