/*
 * Keeps one hero's carried weapons and consumables in an ordered list and adds picked-up items to
 * it. It equips items and cycles through them on up/down input each frame. AddItemToInventory
 * picks a voice clip and icon by tag, queues the speech, logs the pickup, and then either files a
 * weapon by tag and rarity or stacks or places a consumable, updating the weapon wheel in
 * single-hero games. Equip puts away the held item, attaches the new one and refreshes the
 * equipment text. ProcessUpDownInput and ProcessDepletedConsumable both step through the shared
 * items list relative to the position of equippedItem.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;


public class Inventory : MonoBehaviour
{
	/// <summary>
	/// Overwritten in Awake with the Hero on the same GameObject.
	/// </summary>
	public Hero hero;
	/// <summary>
	/// Order matters: cycling follows list index, weapons of one tag sit together with higher
	/// rarity first, and a health potion goes at index 0 with an anti-stun potion right after it.
	/// </summary>
	public List<InventoryItem> items = new List<InventoryItem> ();
	/// <summary>
	/// Cycling needs this to be an element of items; if it isn't, IndexOf returns -1 and up/down
	/// input does nothing.
	/// </summary>
	public InventoryItem equippedItem;
	/// <summary>
	/// Its clip property is overwritten on every pickup to hold the clip chosen for that item, then
	/// read back when queuing speech.
	/// </summary>
	public AudioSource acquiredSpeech;
	public AudioClip spikedClubAcquiredClip;
	public AudioClip rocketLauncherAcquiredClip;
	public AudioClip grenadesAcquiredClip;
	public AudioClip katanaAcquiredClip;
	public AudioClip iceWandAcquiredClip;
	public AudioClip flamethrowerAcquiredClip;
	public AudioClip emeraldDaggerAcquiredClip;
	public AudioClip healthPotionAcquiredClip;
	public AudioClip antiStunPotionAcquiredClip;

	public bool showingHowToSwitchWeapons;
	/// <summary>
	/// Incremented by every Equip call that equips a weapon or consumable, including the silent
	/// auto-equip of the first item.
	/// </summary>
	public int switchCount;
	public InventoryType selectedInventoryType;
	public bool showingHowToSwitchInventoryType;
	public int inventoryTypeSwitchCount;

	/// <summary>
	/// When false, no acquisition voice line is queued for any pickup.
	/// </summary>
	public bool playAcquiredSpeech;

	public void Awake ()
	{
		hero = GetComponent<Hero> ();
		selectedInventoryType = InventoryType.Weapons;
		// Lets this source play at its own volume, unaffected by the global AudioListener volume.
		this.acquiredSpeech.ignoreListenerVolume = true;
	}

	/// <summary>
	/// Returns the GameObject that now stands for the item: the passed-in object, or for a stacked
	/// consumable the existing one, since the new one is destroyed. Returns null when the item has
	/// neither Weapon2 nor Consumable.
	/// </summary>
	public GameObject AddItemToInventory (InventoryItem item)
	{
		Weapon2 w = item.gameObject.GetComponent<Weapon2> ();
		Consumable c = item.gameObject.GetComponent<Consumable> ();

		string newName = item.GetItemName ();

		Texture icon = null;

		// The tag selects the voice clip and log icon; "Axe" and unknown tags get no clip, so no
		// speech is queued, and AntiStunPotion gets a clip but no icon.
		switch (item.gameObject.tag) {
		case "Axe":
			this.acquiredSpeech.clip = null;
			icon = hero.ui.combatLog.axeTexture;
			break;
		case "SpikedClub":
			this.acquiredSpeech.clip = spikedClubAcquiredClip;
			icon = hero.ui.combatLog.spikedClubTexture;
			break;
		case "RocketLauncher":
			this.acquiredSpeech.clip = rocketLauncherAcquiredClip;
			icon = hero.ui.combatLog.rocketLauncherTexture;
			break;
		case "BaseballGrenade":
			this.acquiredSpeech.clip = grenadesAcquiredClip;
			icon = hero.ui.combatLog.grenadeTexture;
			break;
		case "Katana":
			this.acquiredSpeech.clip = katanaAcquiredClip;
			icon = hero.ui.combatLog.katanaTexture;
			break;
		case "IceWand":
			this.acquiredSpeech.clip = iceWandAcquiredClip;
			icon = hero.ui.combatLog.iceWandTexture;
			break;
		case "Flamethrower":
			this.acquiredSpeech.clip = flamethrowerAcquiredClip;
			icon = hero.ui.combatLog.flamethrowerTexture;
			break;
		case "EmeraldDagger":
			this.acquiredSpeech.clip = emeraldDaggerAcquiredClip;
			icon = hero.ui.combatLog.emeraldDaggerTexture;
			break;
		case "HealthPotion":
			this.acquiredSpeech.clip = healthPotionAcquiredClip;
			icon = hero.ui.combatLog.healthPotionTexture;
			break;
		case "AntiStunPotion":
			this.acquiredSpeech.clip = antiStunPotionAcquiredClip;
			icon = null;
			break;
		default:
			this.acquiredSpeech.clip = null;
			icon = null;
			break;
		}

		EquipmentAttributes eAttrib = item.gameObject.GetComponent<EquipmentAttributes> ();
		// Speech is only queued when a clip was chosen and speech is enabled, and not while the
		// voice source is playing the hero's souls-maxed-out clip.
		if ((acquiredSpeech.clip != null) && (playAcquiredSpeech == true)) {
			if ((hero.ui.vm.voiceAudioSource.isPlaying == true) && (hero.ui.vm.voiceAudioSource.clip == hero.soulsAreMaxedOutAudio.clip)) {} else {
				hero.ui.vm.AddVoiceClipToQueue (this.acquiredSpeech.clip);
			}
		}

		if (w != null) {
			w.transform.parent = hero.transform;
			this.AddCombatLogEntryForGameObject (item.gameObject, newName, icon, EntityTypeHelper.GetEntityTypeFromWeaponType (w.weaponType));

			// Walks to the first item with the same tag and inserts before the first same-tag item
			// of strictly lower rarity, or else before the first different-tag item after that
			// group; otherwise appends. Example: [Katana r3, Katana r1, Axe r2] plus Katana r2
			// gives index 1, so [Katana r3, Katana r2, Katana r1, Axe r2]. Adding Katana r1
			// instead passes the equal r1 and lands at index 2, before the Axe.
			bool foundWeaponCounterpart = false;
			int indexOfItemToPutBefore = (-1);
			for (int i = 0; i < items.Count; i++) {
				InventoryItem compareItem = items [i];
				if (compareItem.gameObject.CompareTag (w.gameObject.tag)) {
					foundWeaponCounterpart = true;
					EquipmentAttributes compareEAttrib = compareItem.gameObject.GetComponent<EquipmentAttributes> ();
					if (eAttrib.rarity > compareEAttrib.rarity) {
						indexOfItemToPutBefore = items.IndexOf (compareItem);
						break;
					} else {
						continue;
					}
				} else {
					if (foundWeaponCounterpart == true) {
						indexOfItemToPutBefore = items.IndexOf (compareItem);
						break;
					} else {
						continue;
					}
				}
			}
			if (indexOfItemToPutBefore >= 0) {
				items.Insert (indexOfItemToPutBefore, item);
			} else {
				items.Add (item);
			}

			// The very first item picked up is equipped at once, without sound.
			if (items.Count == 1) {
				Equip (w.gameObject, false);
			}

			// The weapon wheel is only touched with a single hero, and never for a FlagBanner.
			if ((hero.ui.gameInfo.heroes.Count == 1) && (w.gameObject.CompareTag ("FlagBanner") == false)) {
				int timesFoundMatchingGearInWheel = 0;
				WeaponWheelSlot foundWeaponWheelSlot = null;
				InventoryItem foundWeaponWheelInventoryItem = null;

				// Starts as the new weapon and is replaced by any same-tag wheel item whose chosen
				// comparison attribute value is strictly higher.
				Weapon2 weaponWithBetterRarity = w;

				// With auto-equip of better loot off, the counter stays 0 and the new weapon is
				// always added to the wheel with no slot given.
				if (Hero.AutoEquipBetterLoot () == true) {
					for (int i = 0; i < hero.ui.weaponWheel.slots.Count; i++) {
						WeaponWheelSlot slot = hero.ui.weaponWheel.slots [i];

						if (slot.correspondingInventoryItem != null) {
							if (slot.correspondingInventoryItem.gameObject.CompareTag (item.gameObject.tag)) { // Found an item in the slot that is type-wise the same as the item being added.
								timesFoundMatchingGearInWheel++;
								foundWeaponWheelInventoryItem = slot.correspondingInventoryItem;
								foundWeaponWheelSlot = slot;
								if (slot.correspondingInventoryItem.GetComponent<EquipmentAttributes> ().GetValueOfChosenItemComparisonEquipmentAttributeType () > eAttrib.GetValueOfChosenItemComparisonEquipmentAttributeType ()) { // Found an item in the slot that is better than the item being added, so for now, use it as the item to compare with the added item.
									weaponWithBetterRarity = slot.correspondingInventoryItem.GetComponent<Weapon2> ();
								}
							}
						}

					}
				}

				// Exactly one same-tag wheel item: it is swapped out unless it scores higher, so a
				// tie favours the new weapon. None: the new weapon is added. Two or more: the
				// wheel is left as is.
				if (timesFoundMatchingGearInWheel == 1) {
					if (weaponWithBetterRarity == w) {
						hero.ui.weaponWheel.RemoveInventoryItemFromWheel (foundWeaponWheelInventoryItem);
						hero.ui.weaponWheel.AddInventoryItemToWheel (item, foundWeaponWheelSlot);
					}
				} else if (timesFoundMatchingGearInWheel == 0) {
					hero.ui.weaponWheel.AddInventoryItemToWheel (item, null);
				}
			}

			item.CreatePanelItemForCategory (hero.ui.massiveGui.weaponsCat, hero, hero); // Hero vs. hero.player as second arg.

			return item.gameObject;
		
		} else if (c != null) {

			// Stacks onto the first held consumable with the same tag: its quantity goes up by
			// one, the text, sound and log are refreshed, and the new object is destroyed.
			if (items.Count > 0) {
				for (int i = 0; i < items.Count; i++) {
					var item2 = items [i];
					var c2 = item2.GetComponent<Consumable> ();
					if (c2 != null) {
						if (c.gameObject.CompareTag (c2.gameObject.tag)) {
							c2.quantity++;

							if (hero.ui.massiveGui.gameObject.activeSelf == false) {
								UpdateEquipmentText (false);
							}
							if ((c2.equipSound != null) && (c2.equipSound.clip != null)) {
								// Volume scales the SFX level by a tenth, e.g. sfxLevel 7 plays at
								// 0.7.
								OneShotAudioPlayer.Global.PlayAudioClip (c2.equipSound.clip, hero.ui.vm.sfxLevel * 0.1f, hero);
							}

							EntityType eType = EntityTypeHelper.GetEntityTypeFromGameObjectTag (c2.gameObject);

							this.AddCombatLogEntryForGameObject (c2.gameObject, newName, icon, eType);

							// The pickup object is gone after this, so callers must use the
							// returned object.
							Destroy (item.gameObject);

							return c2.gameObject;
						}
					}
				}
			}

			c.hero = hero;
			c.transform.parent = hero.transform;

			// Only health and anti-stun potions are put into items; other consumables still get a
			// wheel slot, a log entry and a panel.
			if (c.GetComponent<HealthPotion> () != null) {
				if (items.Count > 0) {
					items.Insert (0, c);
				} else {
					items.Add (c);
				}
			} else if (c.GetComponent<AntiStunPotion> () != null) {
				if (items.Count > 0) {
					if (items [0].GetComponent<HealthPotion> () != null) {
						// Keeps the health potion first: [Health, Katana] becomes [Health,
						// AntiStun, Katana].
						items.Insert (1, c);
					} else {
						items.Insert (0, c);
					}
				} else {
					items.Add (c);
				}
			}

			if ((hero.ui.gameInfo.heroes.Count == 1)) {
				hero.ui.weaponWheel.AddInventoryItemToWheel (item, null);
			}

			EntityType eType2 = EntityTypeHelper.GetEntityTypeFromGameObjectTag (c.gameObject);

			this.AddCombatLogEntryForGameObject (c.gameObject, newName, icon, eType2);

			// A fresh pickup with quantity 0 or less counts as one.
			if (c.quantity < 1) {
				c.quantity = 1;
			}
			// The detail text and Equip action are set here because CreatePanelItemForCategory
			// only adds the Equip action for the weapons category.
			MassiveGuiPanelItem p = c.CreatePanelItemForCategory (hero.ui.massiveGui.potionsCat, hero, hero);

			p.detailText = c.GetDescriptionForRightPanel ();
			p.actionText = LanguageManager.GetString ("MassiveGui_Equip");
			p.mobileActionText = LanguageManager.GetString ("MassiveGui_Equip");
			p.action = MassiveGuiPanelItemAction.Equip;

			return item.gameObject;
		}

		return null;
	}

	/// <summary>
	/// Fills the localized template's %ITEM_NAME% placeholder with the name wrapped in a rich-text
	/// color tag chosen by entity type.
	/// </summary>
	public void AddCombatLogEntryForGameObject (GameObject go, string newName, Texture t3, EntityType eType)
	{
		StringBuilder str = new StringBuilder ();

		str.Append (LanguageManager.GetString ("Combat_YouAcquiredItemName"));
		str.Replace ("%ITEM_NAME%", "<color=" + CombatLog.GetHexColorFromEntityType (eType) + ">" + newName + "</color>");

		hero.ui.combatLog.AddEntryWithTextures (str.ToString (), t3, null, null);
	}

	/// <summary>
	/// Picks uniformly among items that have Weapon2; the integer Range excludes its maximum, so
	/// the index runs from 0 to Count-1. Returns null when there is no weapon.
	/// </summary>
	public Weapon2 GetRandomWeapon ()
	{
		List<Weapon2> weaponsInInventory = new List<Weapon2> ();
		foreach (InventoryItem item in items) {
			var weaponComp = item.gameObject.GetComponent<Weapon2> ();
			if (weaponComp != null) {
				weaponsInInventory.Add (weaponComp);
			}
		}

		if (weaponsInInventory.Count > 0)
			return weaponsInInventory [UnityEngine.Random.Range (0, weaponsInInventory.Count)];
		else
			return null;
	}

	public int GetWeaponCount ()
	{
		int weaponCount = 0;
		for (int i = 0; i < items.Count; i++) {
			var item2 = items [i];
			Weapon2 weaponComp = item2.gameObject.GetComponent<Weapon2> ();
			if (weaponComp != null) {
				weaponCount++;
			}
		}
		return weaponCount;
	}

	/// <summary>
	/// Puts away the held item, attaches and initialises the new one, and refreshes the text and
	/// passive gear amounts.
	/// </summary>
	public void Equip (GameObject go, bool playSound = false)
	{
		// Drops any pending Invoke on this component, such as a scheduled FadeOutEquipmentText
		// from an earlier switch.
		CancelInvoke ();

		Weapon2 w = go.GetComponent<Weapon2> ();
		Consumable c = go.GetComponent<Consumable> ();

		FlagBanner thisFlag = null;

		// Only an active held item is put away: a flag banner gets UnequipInit instead of being
		// deactivated, and anything else is deactivated.
		if ((equippedItem != null) && (equippedItem.gameObject.activeSelf == true)) {
			thisFlag = equippedItem.GetComponent<FlagBanner> ();
			if (thisFlag) {
				thisFlag.UnequipInit ();
			} else {
				equippedItem.gameObject.SetActive (false);
			}
		}

		// The weapon's shrine effect objects are made to match the current global shrine state.
		if (w != null) {
			if (w.doubleDamageEffect) {
				w.doubleDamageEffect.SetActive (ShrineEffectsManager.Global.doubleDamageEffectIsActive);
			}

			if (w.coldEffect) {
				w.coldEffect.SetActive (ShrineEffectsManager.Global.coldEffectIsActive);
			}

			if (w.fireEffect) {
				w.fireEffect.SetActive (ShrineEffectsManager.Global.fireEffectIsActive);
			}

			// Before a flag banner replaces it, the item held until now is recorded on the hero.
			if (w.GetComponent<FlagBanner> () != null) {
				this.hero.inventoryItemHeldBeforePickingUpFlag = equippedItem;
			}

			equippedItem = w;


			if (w.armToUse == ArmToUse.Right) {
				w.transform.parent = this.hero.rightArm.transform;
			} else {
				w.transform.parent = this.hero.leftArm.transform;
			}



			// Resets the weapon to its own stored offset within its new arm parent.
			w.transform.localPosition = w.localPosition;

			w.Init (hero);

			// The flag's EquipInit runs after Init has been given the hero.
			thisFlag = equippedItem.GetComponent<FlagBanner> ();
			if (thisFlag != null) {
				thisFlag.EquipInit ();
			}

			if (w.equipSound != null) {
				if (playSound == true) {
					hero.ui.vm.PlaySoundEffect (w.equipSound);
				}
			}

			switchCount++;

			// Only rarities 5, 6 and 7 send an achievement message.
			if ((hero.CanSubmitAchievements ()) == true) {
				EquipmentAttributes w2EAttrib = w.GetComponent<EquipmentAttributes> ();
				if (w2EAttrib != null) {
					switch (w2EAttrib.rarity) {
					case 5:
						hero.ui.achievementHelper.SendMessage ("LegendaryWeaponry");
						break;
					case 6:
						hero.ui.achievementHelper.SendMessage ("MythicalWeaponry");
						break;
					case 7:
						hero.ui.achievementHelper.SendMessage ("OtherworldlyWeaponry");
						break;
					}
				}
			}
		} else if (c != null) {
			equippedItem = c;
			// Activated explicitly, because putting away a previously held consumable deactivates
			// it.
			c.gameObject.SetActive (true);

			c.Init (hero);

			if (playSound == true) {
				if ((c.equipSound != null) && (c.equipSound.clip != null)) {
					hero.ui.vm.PlaySoundEffect (c.equipSound);
				}
			}

			switchCount++;
		}
		// With a mobile button area and the big GUI closed, the text is always refreshed.
		// Otherwise it is only refreshed, with GUI closed, when sound was requested or this is the
		// only item; consumables ask for no fade.
		if ((hero.mobileButtonArea != null) && (hero.ui.massiveGui.gameObject.activeSelf == false)) {
			UpdateEquipmentText (true);
		} else {
			if ((w != null) || (c != null)) {
				if ((equippedItem == w) || (equippedItem == c)) { // Prevents fading out of current weapon name text because player cycled forward/backward while the weapon text was still on screen...

					if ((playSound == true) || (items.Count == 1)) {
						if (hero.ui.massiveGui.gameObject.activeSelf == false) {
							bool fadeNow = true;
							if (c != null) {
								fadeNow = false;
							}
							UpdateEquipmentText (fadeNow);
						}
					} // else if (c != null) then don't fade out...
				}
			}
		}
		// Runs on every Equip call, whatever was equipped.
		hero.passives.UpdateGearAmounts ();
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the string in UpdateEquipmentText.
	/// </summary>
	public void FadeOutEquipmentText ()
	{
		CancelInvoke ();
		hero.ui.heroEquipmentTextFadeOut.FadeOut ();
	}

	/// <summary>
	/// Lists wheel items in slot order, skipping empty slots; the result may hold items that are
	/// not in items.
	/// </summary>
	public List<InventoryItem> GetListOfAllItemsInWeaponWheel ()
	{
		List<InventoryItem> l = new List<InventoryItem> ();

		for (int i = 0; i < hero.ui.weaponWheel.slots.Count; i++) {
			WeaponWheelSlot slot = hero.ui.weaponWheel.slots [i];

			if (slot.correspondingInventoryItem != null) {
				l.Add (slot.correspondingInventoryItem);
			}
		}

		return l;
	}

	/// <summary>
	/// Runs every frame from Update. It acts only when the hero is alive, the game is unpaused,
	/// shield is not held, the hero can act, the wheel is closed and the equipped item is in items.
	/// Up moves to the next index and down to the previous, wrapping: with 3 items, up from index 2
	/// gives 0 and down from 0 gives 2.
	/// </summary>
	public void ProcessUpDownInput ()
	{
		if (hero.isAlive == true) {
			if (Time.timeScale > 0f) {
				bool shieldKeyIsPressed = HeroInput.GetAction (MimAction.ShieldBlock, hero);

				int equippedIndex = 0;
				int newIndex = 0;
				if (shieldKeyIsPressed == false) {
					if (hero.CanDoStuff () == true) {
						if (hero.ui.weaponWheel.IsActive () == false) {
							equippedIndex = items.IndexOf (equippedItem);
							if (equippedIndex != (-1)) {
								bool upKeyPressed = UserInput.CycleWeaponUp (hero);
								bool downKeyPressed = UserInput.CycleWeaponDown (hero);

								bool foundInWheel = false;
								List<InventoryItem> listOfAllItemsInWeaponWheel = null;
								// Values of 0 or more mean a wheel position was chosen; the -10
								// start means list order is used.
								int indexOfItemInWeaponWheel = (-10);

								// With one hero and the wheel-navigation preference on, up steps
								// backward through wheel order, wrapping: with 4 wheel items, up
								// from 0 gives 3.
								if (upKeyPressed) {
									if (hero.ui.gameInfo.heroes.Count == 1 && PlayerPrefs.GetInt ("UpDownNavigatesWeaponWheel") == 1) {
										listOfAllItemsInWeaponWheel = GetListOfAllItemsInWeaponWheel ();
										if (listOfAllItemsInWeaponWheel.Contains (equippedItem)) {
											foundInWheel = true; // Stops grabbing values from the regular list...
											indexOfItemInWeaponWheel = listOfAllItemsInWeaponWheel.IndexOf (equippedItem);
											indexOfItemInWeaponWheel--;
											if (indexOfItemInWeaponWheel < 0) {
												indexOfItemInWeaponWheel = listOfAllItemsInWeaponWheel.Count - 1;
											}	
										}
									}
									if (foundInWheel == false) {
										if (equippedIndex == items.Count - 1) {
											newIndex = 0;
										} else {
											newIndex = equippedIndex + 1; 
										}
									}
								} else if (downKeyPressed) {
									if (hero.ui.gameInfo.heroes.Count == 1 && PlayerPrefs.GetInt ("UpDownNavigatesWeaponWheel") == 1) {
										listOfAllItemsInWeaponWheel = GetListOfAllItemsInWeaponWheel ();
										if (listOfAllItemsInWeaponWheel.Contains (equippedItem)) {
											foundInWheel = true; // Stops grabbing values from the regular list...
											indexOfItemInWeaponWheel = listOfAllItemsInWeaponWheel.IndexOf (equippedItem);
											indexOfItemInWeaponWheel++;
											if (indexOfItemInWeaponWheel > listOfAllItemsInWeaponWheel.Count - 1) {
												indexOfItemInWeaponWheel = 0;
											}
										}
									}
									if (foundInWheel == false) {
										if (equippedIndex == 0) {
											newIndex = items.Count - 1;
										} else {
											newIndex = equippedIndex - 1;
										}
									}
								}

								if (indexOfItemInWeaponWheel >= 0) {
									// Wheel slots whose item is not in items are passed over in the same direction.
									int wheelStep = upKeyPressed ? (-1) : 1;
									while (items.IndexOf (listOfAllItemsInWeaponWheel [indexOfItemInWeaponWheel]) < 0) {
										// Adding Count before the modulo keeps the index
										// non-negative: with 4 items, (0 - 1 + 4) % 4 = 3. The
										// loop ends because the equipped item is in both lists.
										indexOfItemInWeaponWheel = (indexOfItemInWeaponWheel + wheelStep + listOfAllItemsInWeaponWheel.Count) % listOfAllItemsInWeaponWheel.Count;
									}
									InventoryItem itemFromWheel = listOfAllItemsInWeaponWheel [indexOfItemInWeaponWheel];
									newIndex = items.IndexOf (itemFromWheel); // Need to set newIndex in here, because maybe not all items in wheel are in the inventory items list yet; but if some inventory items are uninitialized at this point - probably due to item effect granting an extra item (i.e., ShrineItemEffectList16ShootGrenadesOnDashMaceStunItemEffect) - then an exception will be thrown... so, we only want to do the assignment when we're sure that the newIndex will be a legit generation of newIndex above == from weapon wheel items.
								}

								if (upKeyPressed || downKeyPressed) {
									
									// An entry whose object was destroyed is removed and the input
									// handled again; equip sound plays only when more than one
									// item remains.
									if (items [newIndex] != null && items [newIndex].gameObject != null) {
										
										Equip (items [newIndex].gameObject, (items.Count > 1));
									} else {
										
										Debug.LogWarning ("Destroying a hero.inventory.items entry because its GameObject doesn't exist. Index was " + newIndex + ".");
										items.RemoveAt (newIndex);
										ProcessUpDownInput ();
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public void Update ()
	{
		ProcessUpDownInput ();
	}

	/// <summary>
	/// Updates the shown name, rarity color and description of the equipped item. equippedItem must
	/// be set, since it is read without a check.
	/// </summary>
	public void UpdateEquipmentText (bool fadeOut)
	{
		// REMOVING FADING SINCE PLAYERS DON'T LIKE IT ANYMORE :\
		fadeOut = false;
		
		
		// With more than one player, the text goes to this player's HUD pop-up instead (player 1
		// uses huds[0]) and the shared text is left alone.
		if (hero.ui.gameInfo.playerNames.Count > 1) {
			PlayerHud playerHud = hero.ui.playerHudManager.huds [hero.player.number - 1];
			EquipmentAttributes eAttrib = equippedItem.GetComponent<EquipmentAttributes> ();
			if (eAttrib) {
				playerHud.itemPopUp.SetText (eAttrib.GetFinalName (), eAttrib.GetRarityColorColor (), eAttrib.rarity, eAttrib.condensedDescription, eAttrib.gameObject, hero);
			} else {
				Consumable c = equippedItem.GetComponent<Consumable> ();
				playerHud.itemPopUp.SetText (LanguageManager.GetString (equippedItem.stringIDForName), Color.white, 0, c != null ? c.description : null, equippedItem.gameObject, hero);
			}

			return;
		}
		
		CancelInvoke ();
		
		HeroEquipmentText heroEquipmentTextComponent = hero.ui.heroEquipmentText.GetComponent<HeroEquipmentText> ();
		
		Weapon2 weaponComp = equippedItem.GetComponent<Weapon2> ();
		Consumable consumableComp = equippedItem.GetComponent<Consumable> ();
		if (weaponComp != null) {
			EquipmentAttributes eAttrib = equippedItem.GetComponent<EquipmentAttributes> ();
			if (eAttrib != null) {
				heroEquipmentTextComponent.SetText (eAttrib.GetFinalName (), eAttrib.GetRarityColorColor (), eAttrib.rarity, eAttrib.condensedDescription, eAttrib.gameObject, hero);
			} else {
				// A weapon without EquipmentAttributes shows its localized name in white at rarity
				// 0.
				heroEquipmentTextComponent.SetText (LanguageManager.GetString (equippedItem.stringIDForName), Color.white, 0, null, equippedItem.gameObject, hero);
			}
		} else if (consumableComp != null) {
			heroEquipmentTextComponent.SetText (LanguageManager.GetString (consumableComp.stringIDForName), Color.white, 0, consumableComp.description, consumableComp.gameObject, hero);
		}
		
		// Stops any running fade before showing the text, so it is not hidden mid-update.
		hero.ui.heroEquipmentTextFadeOut.StopFading ();
		
		if (heroEquipmentTextComponent.gameObject.activeSelf == false) {
			heroEquipmentTextComponent.gameObject.SetActive (true);
		}
		
		if (fadeOut == true) {
			CancelInvoke ();
			Invoke ("FadeOutEquipmentText", 4.5f);
		}
	}


	/// <summary>
	/// Assumes the equipped item is a consumable held in items. The next item is equipped before
	/// removal so indices stay valid. Example: [Health, AntiStun, Katana] with Health equipped
	/// equips AntiStun, then removes index 0 to leave [AntiStun, Katana]. When this was the only
	/// item nothing is equipped and equippedItem is left unchanged.
	/// </summary>
	public void ProcessDepletedConsumable ()
	{
		int equippedIndex = items.IndexOf (equippedItem);
		int newIndex = 0;

		Consumable c = items [equippedIndex].GetComponent<Consumable> ();

		hero.ui.weaponWheel.RemoveInventoryItemFromWheel (c);

		if (items.Count > 1) { // If not the only item left after this removal...

			if (equippedIndex == items.Count - 1) {
				newIndex = 0;
			} else {
				newIndex = equippedIndex + 1; 
			}

			Equip (items [newIndex].gameObject, true);
		}

		items.RemoveAt (equippedIndex);

		hero.ui.massiveGui.potionsCat.DestroyPanelItemBelongingToGameObject (c.gameObject);

		Destroy (c.gameObject);
	}
}
