/*
 * Runs the drinking sequence for a level-up vial and applies its reward to the hero. SetVialType
 * picks the liquid and bubble objects for the type. Consume records start positions, sets
 * hero.drinkingVial, turns the hero to face the vial and enables the component. Update then steps
 * through LevelUpVialState, and each timed stage replaces ssh before moving on: cork pop, straw
 * alignment, straw insertion, then three sips. The reward runs through Invoke calls, and on
 * success it writes a combat log entry and schedules RespawnMobs.
 */
using System.Text;
using System;
using UnityEngine;

public class LevelUpVial : MonoBehaviour
{

	public GameObject cork;
	public GameObject liquid;
	public GameObject straw;
	public GameObject strawTopPoint;
	public GameObject strawTop;
	public ParticleSystem bubbles;
	public GameObject strawInsertionPoint;

	public LevelUpVialType vialType;

	public ParticleSystem heartBubbles;
	public ParticleSystem attackPowerBubbles;
	public ParticleSystem mysteryBubbles;

	public GameObject liquidHearts;
	public GameObject liquidAttackPower;
	public GameObject liquidMystery;

	public AudioSource corkPopSound;
	public AudioSource sippingSound;
	
	public LevelUpVialState state;
	public SmoothStepHelper ssh;

	public Vector3 corkOrigPosition;
	public Vector3 corkTargetPosition;
	public Hero hero;
	public Vector3 strawOrigPosition;
	public float liquidOrigScale;

	public float heroOrigX;
	public float heroTargetX;

	public int healthPointsToAdd;
	public int healthPointsAdded;
	
	public OldMan1 oldMan;
	
	public int heroOrigMaxHealth;
	public int heroNewMaxHealth;
	
	public int damageToAdd;
	public int heroOrigBaseDamage;
	public int heroNewBaseDamage;
	
	public bool hasBeenConsumed;
	
	public AudioSource attackPowerIncreasedSound;
	
	public string[] mysteryMessages;
	
	public AudioSource mysteryUpgradeSound;
	
	public GameObject redSoulPrefab;
	public GameObject greenSoulPrefab;
	public GameObject purpleSoulPrefab;
	
	public int heroOrigMysteryVialMultiplier;
	
	/// <summary>
	/// Each type swaps liquid and bubbles to its own objects before both are activated; a value
	/// outside the three cases leaves the current objects in place.
	/// </summary>
	public void SetVialType(LevelUpVialType newVialType)
	{
		vialType = newVialType;
		
		switch (newVialType)
		{
			case LevelUpVialType.MaxHealth:
			{
				liquid = liquidHearts;
				bubbles = heartBubbles;
				break;
			}
			case LevelUpVialType.AttackPower:
			{
				liquid = liquidAttackPower;
				bubbles = attackPowerBubbles;
				break;
			}
			case LevelUpVialType.Mystery:
			{
				liquid = liquidMystery;
				bubbles = mysteryBubbles;
				break;
			}
		}
		
		liquid.SetActive(true);
		bubbles.gameObject.SetActive(true);
	}
	
	public void Start()
	{		
		// Applies the type set in the inspector so the matching liquid and bubbles show from the
		// start.
		SetVialType(vialType);
	}
	
	/// <summary>
	/// Turning the collider off and making the Rigidbody2D kinematic keeps the vial from being hit
	/// or moved while it is drunk.
	/// </summary>
	public void Consume(Hero newHero)
	{
		GetComponent<BoxCollider2D>().enabled = false;
		state = LevelUpVialState.Uncorking;
		corkOrigPosition = cork.transform.position;
		corkTargetPosition = corkOrigPosition + new Vector3(0f,0.400f,0f);
		ssh = SmoothStepHelper.CreateWithDuration(1f);
		hero = newHero;
		hero.drinkingVial = GetComponent<LevelUpVial>();
		GetComponent<Rigidbody2D>().isKinematic = true;
		strawOrigPosition = straw.transform.position;
		liquidOrigScale = liquid.transform.localScale.y;
		heroOrigX = hero.transform.position.x;
		heroTargetX = transform.position.x;
		
		// The hero ends 0.610821 units from the vial's centre, on the side it came from; a hero at
		// x 2 next to a vial at x 3 targets x 2.389179.
		if (hero.transform.position.x < transform.position.x)
		{
			heroTargetX += -0.610821f;
		}
		else
		{
			heroTargetX += 0.610821f;
		}
		
		// Flips the hero to face the vial. A hero at or right of the vial faces negative x, and a
		// hero left of it faces positive x.
		if (hero.transform.position.x >= transform.position.x)
		{
			if (hero.transform.localScale.x >= 0)
			{
				hero.GetComponent<ObjectIsFlipping>().FlipToNegative();
			}
		}
		else if (hero.transform.position.x < transform.position.x)
		{
			if (hero.transform.localScale.x < 0)
			{
				hero.GetComponent<ObjectIsFlipping>().FlipToPositive();
			}
		}
		
		GetComponent<LevelUpVial>().enabled = true;
	}
	
	public void Update()
	{
		switch (state)
		{
			// Uncorking lasts one frame. The cork gets a new Rigidbody2D and a velocity from
			// BaseballGrenade.GetDesiredVelocity toward a point 0.6 above it and up to 0.5 to
			// either side, with 0.6 as the time argument.
			case LevelUpVialState.Uncorking:
			{
				
				Vector3 velocity = BaseballGrenade.GetDesiredVelocity(cork.transform.position, (cork.transform.position + new Vector3(UnityEngine.Random.Range(-0.5f,0.5f),0.6f,0f)), 0.6f);
				
				// Init gives the cork the hero it uses to play its collision sound.
				cork.GetComponent<LevelUpVialCork>().Init(hero);				
				cork.AddComponent<Rigidbody2D>();
				cork.GetComponent<Rigidbody2D>().angularDrag = 0.25f;
				cork.GetComponent<Rigidbody2D>().inertia = 0.1f;
				cork.GetComponent<Rigidbody2D>().velocity = velocity;
				cork.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(-180f,180f);
				
				cork.GetComponent<SpriteRenderer>().sortingLayerName = "GroundObjects4";
				cork.GetComponent<SpriteRenderer>().sortingOrder = 10;
				
				hero.ui.vm.PlaySoundEffect(corkPopSound);
				ssh = SmoothStepHelper.CreateWithDuration(0.666f);
				
				straw.transform.position = hero.transform.position;
				
				// A hero on the right of the vial mirrors the z angle of the straw and the straw
				// top so they lean the other way.
				if (hero.transform.position.x >= transform.position.x)
				{
					Vector3 angles = straw.transform.localEulerAngles;
					angles.z = angles.z * -1f;
					straw.transform.localEulerAngles = angles;
					
					Vector3 angles2 = strawTop.transform.localEulerAngles;
					angles2.z = angles2.z * -1f;
					strawTop.transform.localEulerAngles = angles2;
				}
				
				PositionStrawTop();
				
				straw.SetActive(true);
				strawTop.SetActive(true);
				
				state = LevelUpVialState.LiningUpStraw;
				
				break;
			}
			
			case LevelUpVialState.LiningUpStraw:
			{	
				// Over 0.666 seconds the straw slides from the hero to the insertion point while
				// the hero moves to heroTargetX; the hero's move is skipped once drinkingVial has
				// been cleared.
				straw.transform.position = Vector3.Lerp(hero.transform.position, strawInsertionPoint.transform.position, Mathf.SmoothStep(0f, 1f, ssh.GetPercentage()));
				
				PositionStrawTop();
				
				if (hero.drinkingVial != null)
				{
					Vector3 heroPosition = hero.transform.position;
					heroPosition.x = Mathf.SmoothStep(heroOrigX, heroTargetX, ssh.GetPercentage());
					hero.transform.position = heroPosition;
				}
				
				if (ssh.IsDone() == true)
				{
					ssh = SmoothStepHelper.CreateWithDuration(0.666f);
					strawTop.GetComponent<SpriteRenderer>().sortingLayerName = "GroundObjects3";
					
					state = LevelUpVialState.InsertingStraw;
				}
				
				break;
			}
			
			
			case LevelUpVialState.InsertingStraw:
			{
				Vector3 strawPosition = straw.transform.position;
				// Only y changes: the straw drops from the insertion point back to the height it
				// had when Consume ran.
				strawPosition.y = Mathf.SmoothStep(strawInsertionPoint.transform.position.y, strawOrigPosition.y, ssh.GetPercentage());
				straw.transform.position = strawPosition;
				
				PositionStrawTop();
				
				if (ssh.IsDone() == true)
				{
					// Bubbles stop as drinking begins, and each of the three sips replays
					// sippingSound with a new 0.666 second timer.
					bubbles.enableEmission = false;
					ssh = SmoothStepHelper.CreateWithDuration(0.666f);
					hero.ui.vm.PlaySoundEffect(sippingSound);
					
					state = LevelUpVialState.Drinking1;
				}
				
				break;
			}
			
			case LevelUpVialState.Drinking1:
			{
				Vector3 newLiquidScale = liquid.transform.localScale;
				// Across the three sips the liquid's y scale goes from its value at Consume to
				// 66%, then 33%, then 0.
				newLiquidScale.y = Mathf.SmoothStep(liquidOrigScale, liquidOrigScale * 0.66f, ssh.GetPercentage());
				liquid.transform.localScale = newLiquidScale;
				
				if (ssh.IsDone() == true)
				{
					ssh = SmoothStepHelper.CreateWithDuration(0.666f);
					hero.ui.vm.PlaySoundEffect(sippingSound);
					
					state = LevelUpVialState.Drinking2;				
				}
				
				break;
			}
			
			case LevelUpVialState.Drinking2:
			{
				Vector3 newLiquidScale = liquid.transform.localScale;
				newLiquidScale.y = Mathf.SmoothStep(liquidOrigScale * 0.66f, liquidOrigScale * 0.33f, ssh.GetPercentage());
				liquid.transform.localScale = newLiquidScale;
				
				if (ssh.IsDone() == true)
				{
					ssh = SmoothStepHelper.CreateWithDuration(0.666f);
					hero.ui.vm.PlaySoundEffect(sippingSound);
					
					state = LevelUpVialState.Drinking3;				
				}
				
				break;
			}
			
			case LevelUpVialState.Drinking3:
			{
				Vector3 newLiquidScale = liquid.transform.localScale;
				newLiquidScale.y = Mathf.SmoothStep(liquidOrigScale * 0.33f, 0f, ssh.GetPercentage());
				liquid.transform.localScale = newLiquidScale;
				
				if (ssh.IsDone() == true)
				{
					strawTop.GetComponent<SpriteRenderer>().sortingLayerName = "GroundObjects3";
					
					switch (vialType)
					{
						case LevelUpVialType.MaxHealth:
						{
							// Integer Random.Range excludes its maximum, so this rolls 1 to 5
							// extra max health; attack power below rolls 1 to 3.
							healthPointsToAdd = UnityEngine.Random.Range(1,6);
							heroOrigMaxHealth = hero.maxHealth;
							heroNewMaxHealth = hero.maxHealth + healthPointsToAdd;
							
							Invoke("IncreaseMaxHealth", 0.3f);
							break;
						}
						case LevelUpVialType.AttackPower:
						{
							damageToAdd = UnityEngine.Random.Range(1,4);
							heroOrigBaseDamage = hero.baseDamage;
							heroNewBaseDamage = hero.baseDamage + damageToAdd;
							
							Invoke("IncreaseAttackPower", 0.3f);
							break;
						}
						case LevelUpVialType.Mystery:
						{
							heroOrigMysteryVialMultiplier = hero.mysteryVialMultiplier;
							// The multiplier is forced to 1 only for the UpgradeRandomPassive call
							// and is then restored. The returned array gives the floating text at
							// index 0 and the combat log text at index 1.
							hero.mysteryVialMultiplier = 1;
							
							mysteryMessages = hero.passives.UpgradeRandomPassive();
							
							hero.mysteryVialMultiplier = heroOrigMysteryVialMultiplier;
							
							Invoke("ShowMysteryMessages", 0.3f);
							break;
						}
					}
					
					// Disabling the component stops Update; the reward continues through the
					// Invoke calls scheduled above.
					hasBeenConsumed = true;
					GetComponent<LevelUpVial>().enabled = false;
					
				}
				
				break;
			}
		}
	}
	
	public void ShowMysteryMessages()
	{
		string powerupName = mysteryMessages[0];
		
		FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, powerupName, Color.white, FloatingText.HealthReceivedFontSize, hero);
		hero.ui.vm.PlaySoundEffect(mysteryUpgradeSound);
		// After 1 second, the log entry clears drinkingVial, and RespawnMobs fires at the same
		// delay.
		Invoke("HaveOldManTalkAboutMysteryUprade", 1.0f);
		Invoke("RespawnMobs", 1f);
	}
	
	public void HaveOldManTalkAboutMysteryUprade()
	{
		string powerupMessage = mysteryMessages[1];
		
		hero.drinkingVial = null;
		hero.ui.combatLog.AddEntry(powerupMessage);
	}
	
	public void PositionStrawTop()
	{
		strawTop.transform.position = strawTopPoint.transform.position;
	}
	
	public void RespawnMobs()
	{
		FlagBanner.RespawnMobs(hero);
	}
	
	public void IncreaseMaxHealth()
	{
		if (hero.isAlive == true)
		{
		
			hero.maxHealth++;
			// The refill is recorded as recovered health before health is set, because the
			// difference is gone afterwards.
			hero.stats.healthRecovered += (hero.maxHealth - hero.health);
			hero.health = hero.maxHealth;
			healthPointsAdded++;
			healthPointsToAdd--;
			
			hero.ui.vm.PlaySoundEffect(hero.maxHealthIncreaseSound);
			hero.ui.EmitMaxHealthIncreasedSparkles();
			FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+1 " + LanguageManager.GetString("MassiveGui_MaxHealth_Caps"), Color.white, FloatingText.HealthReceivedFontSize, hero);
			
			if (healthPointsToAdd > 0)
			{
				Invoke("IncreaseMaxHealth", 0.2f);
			}
			else
			{
				hero.drinkingVial = null;
				
				// Uses the totals stored at the roll, so the message shows the full gain (for
				// example 3), not the last step of 1.
				int healthGained = heroNewMaxHealth - heroOrigMaxHealth;
				string healthGainedString = healthGained.ToString();
				string combinedMessage = LanguageManager.GetString("Vial_YouGainedXMaximumHealth").Replace("%NUMBER%", healthGainedString);
				
				hero.ui.combatLog.AddEntry(combinedMessage);
				
				Invoke("RespawnMobs", 1f);
				
			}
		}
		else
		{
			// If the hero is dead when a step runs, the chain stops with the remaining points not
			// granted, and drinkingVial is still cleared.
			hero.drinkingVial = null;
		}
			
	}
	
	public void IncreaseAttackPower()
	{
		if (hero.isAlive == true)
		{
		
			hero.baseDamage++;
			hero.ui.EmitAttackPowerIncreasedSparkles();
			hero.ui.vm.PlaySoundEffect(attackPowerIncreasedSound);
			FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+1 " + LanguageManager.GetString("Vial_AttackPower"), Color.white, FloatingText.HealthReceivedFontSize, hero);
			
			// Counts down like max health: one point per call, 0.2 seconds apart, until
			// damageToAdd reaches 0.
			damageToAdd--;
			
			if (damageToAdd > 0)
			{
				Invoke("IncreaseAttackPower", 0.2f);
			}
			else
			{
				Invoke("HaveOldManTalkAboutAttackPower", 0.333f);
				Invoke("RespawnMobs", 1f);
			}
		}
		else
		{
			hero.drinkingVial = null;
		}
	}
	
	public void HaveOldManTalkAboutAttackPower()
	{
		// Clears the hero.drinkingVial reference that Consume set, 0.333 seconds after the last
		// point.
		hero.drinkingVial = null;
		
		int damageGained = heroNewBaseDamage - heroOrigBaseDamage;
		string damageGainedString = damageGained.ToString();
		string combinedMessage = LanguageManager.GetString("Vial_YouGainedXAttackPower").Replace("%NUMBER%", damageGainedString);
		
		hero.ui.combatLog.AddEntry(combinedMessage);
	}
}
