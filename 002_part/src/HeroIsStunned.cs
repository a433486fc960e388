/*
 * Applies a timed stun to the hero. Stun shortens the duration through passives, then starts
 * vibration, particles, a faint screen overlay and a TurnOffStun timer, and enables the component.
 * While the component is enabled, LateUpdate holds the stunned pose and fades the overlay, and
 * TurnOffStun undoes the pose and effects. The enabled flag doubles as the stunned state, so a
 * Stun during an active stun is ignored rather than extended.
 */
using UnityEngine;

public class HeroIsStunned : MonoBehaviour
{
	public GUITexture overlay;
	public SmoothStepHelper ssh;
	
	public void Stun (float duration)
	{
		var hero = GetComponent<Hero>();
		
		if (overlay == null)
		{
			overlay = hero.ui.stunOverlay;
		}

		duration = hero.passives.GetReducedStunDuration(duration);
		
		if (!enabled)
		{
			if (hero.CanTakeDamage())
			{
				var ui = hero.ui;
				
				// While the big black screen overlay isn't showing, a hero holding a flag banner
				// switches back to the item held before the flag; without one, it equips the first
				// item and then the last item.
				if (!ui.bigBlackScreenOverlay.gameObject.activeSelf)
				{
					var flagBanner = hero.inventory.equippedItem.GetComponent<FlagBanner>();
					
					if (flagBanner != null)
					{
						if (hero.inventoryItemHeldBeforePickingUpFlag != null &&
						    hero.inventoryItemHeldBeforePickingUpFlag.gameObject != null)
						{
							hero.inventory.Equip(hero.inventoryItemHeldBeforePickingUpFlag.gameObject, true);
						}
						else
						{
							hero.inventory.Equip(hero.inventory.items[0].gameObject, false);
							hero.inventory.Equip(hero.inventory.items[hero.inventory.items.Count - 1].gameObject, true);
						}
					}
				}
				
				hero.vibrator.AddVibration(0.05f, duration);
				
				Invoke("TurnOffStun", duration);
				
				enabled = true;
				
				hero.isStunned = true;
				
				hero.ogreStunParticles.enableEmission = true;
				hero.ogreStunParticles.Play();
				
				ssh = SmoothStepHelper.CreateWithDuration(duration);
				
				var color = overlay.color;
				// The starting alpha is 0.6 × 0.268 = 0.1608; LateUpdate eases it to 0 over the
				// stun duration.
				color.a = 0.6f * 0.268f;
				overlay.color = color;
				
				overlay.gameObject.SetActive(true);
				
				hero.ui.combatLog.AddEntry(LanguageManager.GetString("Combat_YouBecameStunned"));
			}
		}
	}
	
	public void TurnOffStun ()
	{
		var hero = GetComponent<Hero>();
		
		hero.isStunned = false;
		
		enabled = false;
		
		var euler = hero.neck.transform.localEulerAngles;
		euler.z = 0;
		hero.neck.transform.localEulerAngles = euler;
		
		hero.ogreStunParticles.enableEmission = false;
		
		overlay.gameObject.SetActive(false);
		
		hero.ui.combatLog.AddEntry(LanguageManager.GetString("Combat_YourStunWoreOff"));
		
		hero.GetComponent<Inventory>().Equip(hero.GetComponent<Inventory>().equippedItem.gameObject, false);
	}

	public void LateUpdate ()
	{
		var hero = GetComponent<Hero>();
		
		// This is written in LateUpdate so the fixed stun pose replaces any rotation set earlier
		// in the frame.
		var euler = hero.neck.transform.localEulerAngles;
		euler.z = -22.29f;
		hero.neck.transform.localEulerAngles = euler;
		
		var euler2 = hero.rightArm.transform.localEulerAngles;
		euler2.z = 355.67f;
		hero.rightArm.transform.localEulerAngles = euler2;
		
		var euler3 = hero.leftArm.transform.localEulerAngles;
		euler3.z = -355.67f;
		hero.leftArm.transform.localEulerAngles = euler3;
		
		var euler4 = hero.leftArm.transform.localScale;
		euler4.y = 1;
		hero.leftArm.transform.localScale = euler4;
		
		var color = overlay.color;
		color.a = Mathf.SmoothStep(0.6f * 0.268f, 0, ssh.GetPercentage());
		overlay.color = color;
	}
}
