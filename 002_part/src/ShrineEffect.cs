/*
 * Holds one timed shrine buff for one stone type. Init sets the matching flag on
 * ShrineEffectsManager, turns on that buff's visuals for every hero in the game and shows a
 * floating label over each, then starts a 60 second timer. FixedUpdate waits for the timer,
 * reverses the flag and visuals, removes itself from the manager's list and destroys its
 * GameObject. The manager may extend the timer before it runs out, which delays that cleanup.
 */
using UnityEngine;

public class ShrineEffect : MonoBehaviour 
{
	public ShrineStoneType stoneType;
	public SmoothStepHelper ssh;
	
	public void Init ( ShrineStoneType newStoneType )
	{
		stoneType = newStoneType;
		
		float duration;
		switch( newStoneType )
		{
		//HEALTH REGEN STONE
		case ShrineStoneType.Regen:
			ShrineEffectsManager.Global.healthRegenEffectIsActive = true;
			
			//duration
			duration = 60.0f;
			
			//affect heroes
			for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
			{
				Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
				// The particle object is activated if needed before emission starts, because
				// emission alone would not show on an inactive object.
				if( !h.shrineHealthRegenParticles.gameObject.activeSelf )
				{
					h.shrineHealthRegenParticles.gameObject.SetActive(true);
				}
				
				h.shrineHealthRegenParticles.enableEmission = true;
				
				FloatingText.CreateFloatingText( h.floatingTextSpawnPoint.transform.position, LanguageManager.GetString("ShrineExclaim_HealthRegen"), FloatingText.ShrineColor, FloatingText.ShrineSize, h );
			}
			
			break;
			
		//DOUBLE DAMAGE STONE
		case ShrineStoneType.DoubleDamage:
			ShrineEffectsManager.Global.doubleDamageEffectIsActive = true;
			
			//duration
			duration = 60.0f;
			
			//affect heroes
			for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
			{
				Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
				
				// Only an equipped item with a Weapon2 and an assigned effect object shows the
				// double damage visual; other heroes still get the floating text.
				Weapon2 equippedWeapon = h.inventory.equippedItem.GetComponent<Weapon2>();
				if( equippedWeapon && equippedWeapon.doubleDamageEffect )
				{
					equippedWeapon.doubleDamageEffect.SetActive(true);	
				}
				
				FloatingText.CreateFloatingText( h.floatingTextSpawnPoint.transform.position, LanguageManager.GetString("ShrineExclaim_DoubleDamage"), FloatingText.ShrineColor, FloatingText.ShrineSize, h );
			}
			
			break;
			
		//HASTE STONE
		case ShrineStoneType.Haste:
			ShrineEffectsManager.Global.hasteEffectIsActive = true;
			
			//duration
			duration = 60.0f;
			
			//affect heroes
			for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
			{
				Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
				
				// Haste and wealth toggle objects on the hero itself rather than on the weapon.
				h.hasteEffect.SetActive(true);
				
				FloatingText.CreateFloatingText( h.floatingTextSpawnPoint.transform.position, LanguageManager.GetString("ShrineExclaim_Swiftness"), FloatingText.ShrineColor, FloatingText.ShrineSize, h );
			}
			
			break;
			
		//WEALTH STONE
		case ShrineStoneType.Wealth:
			ShrineEffectsManager.Global.wealthEffectIsActive = true;
			
			//duration
			duration = 60.0f;
			
			//affect heroes
			for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
			{
				Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
				
				h.wealthEffect.SetActive(true);
				
				FloatingText.CreateFloatingText( h.floatingTextSpawnPoint.transform.position, LanguageManager.GetString("ShrineExclaim_Wealth"), FloatingText.ShrineColor, FloatingText.ShrineSize, h );
			}
			
			break;
			
		//COLD STONE
		case ShrineStoneType.Cold:
			ShrineEffectsManager.Global.coldEffectIsActive = true;
			
			//duration
			duration = 60.0f;
			
			//affect heroes
			for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
			{
				Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
				
				Weapon2 equippedWeapon = h.inventory.equippedItem.GetComponent<Weapon2>();
				if( equippedWeapon && equippedWeapon.coldEffect )
				{
					equippedWeapon.coldEffect.SetActive(true);	
				}
				
				FloatingText.CreateFloatingText( h.floatingTextSpawnPoint.transform.position, LanguageManager.GetString("ShrineExclaim_Chilling"), FloatingText.ShrineColor, FloatingText.ShrineSize, h );
			}
			
			break;
			
		//FIRE STONE
		case ShrineStoneType.Fire:
			ShrineEffectsManager.Global.fireEffectIsActive = true;
			
			//duration
			duration = 60.0f;
			
			//affect heroes
			for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
			{
				Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
				
				Weapon2 equippedWeapon = h.inventory.equippedItem.GetComponent<Weapon2>();
				if( equippedWeapon && equippedWeapon.fireEffect )
				{
					equippedWeapon.fireEffect.SetActive(true);
				}
				
				FloatingText.CreateFloatingText( h.floatingTextSpawnPoint.transform.position, LanguageManager.GetString("ShrineExclaim_Fire"), FloatingText.ShrineColor, FloatingText.ShrineSize, h );
			}
			
			break;
			
		// An unhandled type still gets a 1 second timer so the object cleans itself up soon after
		// logging.
		default:
			duration = 1.0f;
			Debug.LogError("ShrineEffect does not have case to init for ShrineStoneType " + stoneType, gameObject);
			break;
		}
		
		ssh = SmoothStepHelper.CreateWithDuration(duration);
	}
	
	void FixedUpdate () 
	{
		// Checked on every physics step; nothing happens until the timer reports done.
		if( ssh.IsDone() )
		{
			switch( stoneType )
			{
			//HEALTH REGEN STONE
			case ShrineStoneType.Regen:
				ShrineEffectsManager.Global.healthRegenEffectIsActive = false;
				
				//affect heroes
				for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
				{
					Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
					
					// Only emission is stopped; the particle object Init activated is left active.
					h.shrineHealthRegenParticles.enableEmission = false;
				}
				
				
				break;
				
			//DOUBLE DAMAGE STONE
			case ShrineStoneType.DoubleDamage:
				ShrineEffectsManager.Global.doubleDamageEffectIsActive = false;
				
				//affect heroes
				for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
				{
					Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
					
					// The weapon is looked up again here, so the visual turned off is on whatever
					// item is equipped at expiry, not necessarily the one set in Init.
					Weapon2 equippedWeapon = h.inventory.equippedItem.GetComponent<Weapon2>();
					if( equippedWeapon && equippedWeapon.doubleDamageEffect )
					{
						equippedWeapon.doubleDamageEffect.SetActive(false);
					}
				}
				
				break;
				
			//HASTE STONE
			case ShrineStoneType.Haste:
				ShrineEffectsManager.Global.hasteEffectIsActive = false;
				
				//affect heroes
				for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
				{
					Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
					
					h.hasteEffect.SetActive(false);
				}
				
				break;
				
			//WEALTH STONE
			case ShrineStoneType.Wealth:
				ShrineEffectsManager.Global.wealthEffectIsActive = false;
				
				//affect heroes
				for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
				{
					Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
					
					h.wealthEffect.SetActive(false);
				}
				
				break;
				
			//COLD STONE
			case ShrineStoneType.Cold:
				ShrineEffectsManager.Global.coldEffectIsActive = false;
				
				//affect heroes
				for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
				{
					Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
					
					Weapon2 equippedWeapon = h.inventory.equippedItem.GetComponent<Weapon2>();
					if( equippedWeapon && equippedWeapon.coldEffect )
					{
						equippedWeapon.coldEffect.SetActive(false);	
					}
				}
				
				break;
				
			//FIRE STONE
			case ShrineStoneType.Fire:
				ShrineEffectsManager.Global.fireEffectIsActive = false;
				
				//affect heroes
				for( int i = 0; i < ShrineEffectsManager.Global.hero.ui.gameInfo.heroes.Count; i++ )
				{
					Hero h = ShrineEffectsManager.Global.hero.ui.gameInfo.heroes[i];
					
					Weapon2 equippedWeapon = h.inventory.equippedItem.GetComponent<Weapon2>();
					if( equippedWeapon && equippedWeapon.fireEffect )
					{
						equippedWeapon.fireEffect.SetActive(false);
					}
				}
				
				break;
				
			default:
				Debug.LogError("ShrineEffect does not have case for ShrineStoneType " + stoneType, gameObject);
				break;
			}
			
			// Removed from the list before destruction so the manager will create a fresh effect
			// next time instead of extending this one.
			ShrineEffectsManager.Global.effects.Remove( this );
			Destroy(gameObject);
		}
	}
}
