/*
 * Reads saved data files through SaveLoad.LoadFile and replays their contents, field by field,
 * into builder GameObjects using Unity's SendMessage. Five public entry points each handle one
 * kind of file: the saved game, saved challenges, the high score list, local achievements and hero
 * input bindings. Each entry point loads one file, casts the result to the expected type, and then
 * sends either a chain of Create and Set messages or one object list per record. No state is kept
 * between calls apart from the five target GameObject fields. Within a call, only the order of the
 * messages ties each value to the item it belongs to, because no identifier is sent with any
 * value.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component holding the target objects and the loader methods; every method runs to completion in
/// a single call, because SendMessage invokes the receiving methods immediately rather than queuing
/// them.
/// </summary>
[Serializable]
public class SavedJSMessageHandler : MonoBehaviour
{
	/// <summary>
	/// Receives every message sent by GetSavedGame; if it is left unassigned in the inspector, the
	/// first SendMessage in that method throws before anything is built.
	/// </summary>
	public GameObject savedGameBuilderObject;

	/// <summary>
	/// Receives the messages from GetSavedChallenges: one CreateNewSavedChallenges, then one
	/// AddSavedChallenge per stored challenge.
	/// </summary>
	public GameObject savedChallengesBuilderObject;

	/// <summary>
	/// Receives the messages from GetHighScoreList: the create call, the list-level kitten count,
	/// and then one AddHighScore per entry.
	/// </summary>
	public GameObject highScoreListBuilderObject;

	/// <summary>
	/// Receives the messages from GetSavedLocalAchievements: one create call, then one
	/// AddEarnedAchievement per earned achievement.
	/// </summary>
	public GameObject savedLocalAchievementsBuilderObject;

	/// <summary>
	/// Receives the single CreateNewHeroInput message from GetHeroInput, which carries every
	/// binding in one list.
	/// </summary>
	public GameObject heroInputBuilderObject;

    /// <summary>
    /// Expects paramsToProcess to hold at least two strings, an index and a save file name; fewer
    /// entries make the list indexer throw before any file is read. The method streams the whole
    /// save to savedGameBuilderObject in a fixed order: the game-level fields, then each hero with
    /// its consumables, weapons, shields, hats and outfits, then completed room sequences, room
    /// numbers, and finally 14 monster stat pairs.
    /// </summary>
    public virtual void GetSavedGame(List<string> paramsToProcess)
	{
		// The parsed index is only written to the log together with the file name; nothing else in
		// this method reads it.
		int index = UnityScript.Lang.UnityBuiltins.parseInt(paramsToProcess[0]);
		string saveFileName = paramsToProcess[1];
		Debug.Log("Received params! " + index + " " + saveFileName);
		// The cast throws if the file holds another kind of object. If LoadFile returns null, the
		// cast gives null, and the next log line that reads a field throws instead.
		SavedGame saveInstance = (SavedGame) SaveLoad.LoadFile(saveFileName);
		Debug.Log("Saved game loaded.");
		Debug.Log("Saved game version: " + saveInstance.savedGameVersion);
		Debug.Log("Saved game rooms cleared: " + saveInstance.roomsCleared);
		// A null savedHeroes list would make this line throw, and so would the hero loop below.
		Debug.Log("Saved heroes count: " + saveInstance.savedHeroes.Count);
		// Sent before any Set message, so the receiver has a fresh saved game in place when the
		// version, rooms, time and heroes arrive.
		savedGameBuilderObject.SendMessage("CreateNewSavedGame");
		savedGameBuilderObject.SendMessage("SetSavedGameVersion", saveInstance.savedGameVersion);
		savedGameBuilderObject.SendMessage("SetRoomsCleared", saveInstance.roomsCleared);
		savedGameBuilderObject.SendMessage("SetTimeElapsed", saveInstance.timeElapsed);
        // The challenge type enum is sent as its integer value, not as the enum itself. The same
        // conversion is used for equipment attribute types and for the player input type further
        // down.
        savedGameBuilderObject.SendMessage("SetChallengeType", UnityScript.Lang.UnityBuiltins.parseInt((int) saveInstance.challengeType));
		IEnumerator enumerator = default(IEnumerator);
		// Walks the heroes in stored order. An empty list sends no hero messages at all and moves
		// straight on to the room sequences.
		IEnumerator enumerator5 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(saveInstance.savedHeroes);
		while (enumerator5.MoveNext())
		{
			object objectfromEnum = enumerator5.Current;
			SavedHero savedHero = (SavedHero) objectfromEnum;
			// Starts a new hero. Every Set message up to the next CreateNewSavedHero carries a
			// field of this hero, and the consumable and equipment messages that follow also
			// belong to it.
			savedGameBuilderObject.SendMessage("CreateNewSavedHero");
			savedGameBuilderObject.SendMessage("SetSavedHeroBaseDamage", savedHero.baseDamage);
            // After each field is read, the current element is handed back to the UnityScript
            // runtime's enumerator helper; no value it returns is used, and the next SendMessage
            // reads from the same savedHero local.
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroSmallKeys", savedHero.smallKeys);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroHealth", savedHero.health);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroMaxHealth", savedHero.maxHealth);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroKittensSacrificed", savedHero.kittensSacrificed);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroEventsCompleted", savedHero.eventsCompleted);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroCoins", savedHero.coins);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroSouls", savedHero.souls);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroMaxSouls", savedHero.maxSouls);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroJumps", savedHero.jumps);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroCoinsEarned", savedHero.coinsEarned);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroCoinsSpent", savedHero.coinsSpent);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroEnemiesSlain", savedHero.enemiesSlain);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroTreasureChestsOpened", savedHero.treasureChestsOpened);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroDamageTaken", savedHero.damageTaken);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroDamageDealt", savedHero.damageDealt);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroAttacksPerformed", savedHero.attacksPerformed);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroHealthRecovered", savedHero.healthRecovered);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroShieldBlocks", savedHero.shieldBlocks);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroItemsGainedFromChests", savedHero.itemsGainedFromChests);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroItemsPurchased", savedHero.itemsPurchased);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroItemsSold", savedHero.itemsSold);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroSoulsEarned", savedHero.soulsEarned);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroSoulGroupsTurnedIn", savedHero.soulGroupsTurnedIn);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroSoulGroups", savedHero.soulGroups);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			// From here on, the fields come from the nested savedPassives object, so a hero saved
			// without passives makes this line throw.
			savedGameBuilderObject.SendMessage("SetSavedHeroCritChance", savedHero.savedPassives.critChance);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroExtraCoins", savedHero.savedPassives.extraCoins);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroExtraHealthDropChance", savedHero.savedPassives.extraHealthDropChance);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroExtraSouls", savedHero.savedPassives.extraSouls);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroReducedStunDuration", savedHero.savedPassives.reducedStunDuration);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroAcidResistance", savedHero.savedPassives.acidResistance);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroFireResistance", savedHero.savedPassives.fireResistance);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroLightningResistance", savedHero.savedPassives.lightningResistance);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroPhysicalResistance", savedHero.savedPassives.physicalResistance);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroResistAll", savedHero.savedPassives.resistAll);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroHealthRegen", savedHero.savedPassives.healthRegen);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			savedGameBuilderObject.SendMessage("SetSavedHeroHealthOnKill", savedHero.savedPassives.healthOnKill);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			// Reuses the enumerator variable declared before the hero loop, so each hero gets a
			// fresh walk over its own consumables list.
			enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedHero.savedConsumables);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			while (enumerator.MoveNext())
			{
				object objectfromEnum2 = enumerator.Current;
				SavedConsumable savedConsumable = (SavedConsumable) objectfromEnum2;
				// Each consumable sends one create message and then four Set messages, in the
				// order type, quantity, equipped flag, wheel slot index. A hero with no
				// consumables sends none of these.
				savedGameBuilderObject.SendMessage("CreateNewSavedConsumable");
				savedGameBuilderObject.SendMessage("SetSavedConsumableType", savedConsumable.consumableType);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object) savedConsumable);
				savedGameBuilderObject.SendMessage("SetSavedConsumableQuantity", savedConsumable.quantity);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object) savedConsumable);
				savedGameBuilderObject.SendMessage("SetSavedConsumableIsEquipped", savedConsumable.isEquipped);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object) savedConsumable);
				savedGameBuilderObject.SendMessage("SetSavedConsumableWeaponWheelSlotIndex", savedConsumable.weaponWheelSlotIndex);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object) savedConsumable);
			}
			// Sent once per hero before its weapon list, even if that list is empty. The
			// SetSavedWeaponOrWhatever messages below are shared by all four equipment kinds, and
			// this marker string is the only thing that tells them apart.
			savedGameBuilderObject.SendMessage("SetCurrentFauxSavedWeaponClassType", "SavedWeapon");
			IEnumerator enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedHero.savedWeapons);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			while (enumerator2.MoveNext())
			{
				object objectfromEnum3 = enumerator2.Current;
				SavedWeapon savedWeapon = (SavedWeapon) objectfromEnum3;
				savedGameBuilderObject.SendMessage("CreateNewSavedWeapon");
				// Only weapons send a weapon type. Shields, hats and outfits send a text ID
				// instead, and they send it after the slot index rather than first.
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverType", savedWeapon.weaponType);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedWeapon);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverEquipmentName", savedWeapon.equipmentName);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedWeapon);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverRarity", savedWeapon.rarity);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedWeapon);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverIsEquipped", savedWeapon.isEquipped);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedWeapon);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverWeaponWheelSlotIndex", savedWeapon.weaponWheelSlotIndex);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedWeapon);
				// Walks this weapon's attributes. Each attribute becomes a create message followed
				// by a type and an amount, which apply to the weapon created just before.
				IEnumerator enumerator3 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedWeapon.attributes);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedWeapon);
				while (enumerator3.MoveNext())
				{
					object objectfromEnum4 = enumerator3.Current;
					EquipmentAttribute equipmentAttribute = (EquipmentAttribute) objectfromEnum4;
					savedGameBuilderObject.SendMessage("CreateNewEquipmentAttributeForSavedWeaponOrWhatever");
					// The attribute type enum is sent as an int. For example, an attribute whose
					// enum value is 3 with an amount of 5 sends 3 and then 5.
					savedGameBuilderObject.SendMessage("SetCurrentSavedWeaponOrWhateverEquipmentAttributeType", UnityScript.Lang.UnityBuiltins.parseInt((int) equipmentAttribute.attributeType));
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator3, (object) equipmentAttribute);
					savedGameBuilderObject.SendMessage("SetCurrentSavedWeaponOrWhateverEquipmentAttributeAmount", equipmentAttribute.amount);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator3, (object) equipmentAttribute);
				}
			}
			// Switches the marker before the shields, so the shared name, rarity, equipped and
			// slot messages that follow are meant for shield entries.
			savedGameBuilderObject.SendMessage("SetCurrentFauxSavedWeaponClassType", "SavedShield");
			IEnumerator enumerator4 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedHero.savedShields);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			while (enumerator4.MoveNext())
			{
				object objectfromEnum5 = enumerator4.Current;
				SavedShield savedShield = (SavedShield) objectfromEnum5;
				savedGameBuilderObject.SendMessage("CreateNewSavedShield");
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverEquipmentName", savedShield.equipmentName);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator4, (object) savedShield);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverRarity", savedShield.rarity);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator4, (object) savedShield);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverIsEquipped", savedShield.isEquipped);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator4, (object) savedShield);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverWeaponWheelSlotIndex", savedShield.weaponWheelSlotIndex);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator4, (object) savedShield);
				// The text ID is sent after the four shared fields and before the attributes. Hats
				// and outfits below use the same order with their own message names.
				savedGameBuilderObject.SendMessage("SetCurrentSavedShieldTextID", savedShield.textID);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator4, (object) savedShield);
				IEnumerator enumerator6 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedShield.attributes);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator4, (object) savedShield);
				while (enumerator6.MoveNext())
				{
					object objectfromEnum6 = enumerator6.Current;
					EquipmentAttribute equipmentAttribute = (EquipmentAttribute) objectfromEnum6;
					savedGameBuilderObject.SendMessage("CreateNewEquipmentAttributeForSavedWeaponOrWhatever");
					savedGameBuilderObject.SendMessage("SetCurrentSavedWeaponOrWhateverEquipmentAttributeType", UnityScript.Lang.UnityBuiltins.parseInt((int) equipmentAttribute.attributeType));
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator6, (object) equipmentAttribute);
					savedGameBuilderObject.SendMessage("SetCurrentSavedWeaponOrWhateverEquipmentAttributeAmount", equipmentAttribute.amount);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator6, (object) equipmentAttribute);
				}
			}
			// Hat section: it has the same shape as the shield section, with its own marker
			// string, create message and text ID message.
			savedGameBuilderObject.SendMessage("SetCurrentFauxSavedWeaponClassType", "SavedHat");
			IEnumerator enumerator7 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedHero.savedHats);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			while (enumerator7.MoveNext())
			{
				object objectfromEnum7 = enumerator7.Current;
				SavedHat savedHat = (SavedHat) objectfromEnum7;
				savedGameBuilderObject.SendMessage("CreateNewSavedHat");
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverEquipmentName", savedHat.equipmentName);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator7, (object) savedHat);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverRarity", savedHat.rarity);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator7, (object) savedHat);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverIsEquipped", savedHat.isEquipped);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator7, (object) savedHat);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverWeaponWheelSlotIndex", savedHat.weaponWheelSlotIndex);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator7, (object) savedHat);
				savedGameBuilderObject.SendMessage("SetCurrentSavedHatTextID", savedHat.textID);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator7, (object) savedHat);
				IEnumerator enumerator8 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedHat.attributes);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator7, (object) savedHat);
				while (enumerator8.MoveNext())
				{
					object objectfromEnum8 = enumerator8.Current;
					EquipmentAttribute equipmentAttribute = (EquipmentAttribute) objectfromEnum8;
					savedGameBuilderObject.SendMessage("CreateNewEquipmentAttributeForSavedWeaponOrWhatever");
					savedGameBuilderObject.SendMessage("SetCurrentSavedWeaponOrWhateverEquipmentAttributeType", UnityScript.Lang.UnityBuiltins.parseInt((int) equipmentAttribute.attributeType));
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator8, (object) equipmentAttribute);
					savedGameBuilderObject.SendMessage("SetCurrentSavedWeaponOrWhateverEquipmentAttributeAmount", equipmentAttribute.amount);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator8, (object) equipmentAttribute);
				}
			}
			// Outfit section, the last equipment kind for each hero; after it, the loop moves on
			// to the next hero or leaves the hero loop.
			savedGameBuilderObject.SendMessage("SetCurrentFauxSavedWeaponClassType", "SavedOutfit");
			IEnumerator enumerator9 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedHero.savedOutfits);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator5, (object) savedHero);
			while (enumerator9.MoveNext())
			{
				object objectfromEnum9 = enumerator9.Current;
				SavedOutfit savedOutfit = (SavedOutfit) objectfromEnum9;
				savedGameBuilderObject.SendMessage("CreateNewSavedOutfit");
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverEquipmentName", savedOutfit.equipmentName);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator9, (object) savedOutfit);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverRarity", savedOutfit.rarity);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator9, (object) savedOutfit);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverIsEquipped", savedOutfit.isEquipped);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator9, (object) savedOutfit);
				savedGameBuilderObject.SendMessage("SetSavedWeaponOrWhateverWeaponWheelSlotIndex", savedOutfit.weaponWheelSlotIndex);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator9, (object) savedOutfit);
				savedGameBuilderObject.SendMessage("SetCurrentSavedOutfitTextID", savedOutfit.textID);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator9, (object) savedOutfit);
				IEnumerator enumerator10 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedOutfit.attributes);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator9, (object) savedOutfit);
				while (enumerator10.MoveNext())
				{
					object objectfromEnum10 = enumerator10.Current;
					EquipmentAttribute equipmentAttribute = (EquipmentAttribute) objectfromEnum10;
					savedGameBuilderObject.SendMessage("CreateNewEquipmentAttributeForSavedWeaponOrWhatever");
					savedGameBuilderObject.SendMessage("SetCurrentSavedWeaponOrWhateverEquipmentAttributeType", UnityScript.Lang.UnityBuiltins.parseInt((int) equipmentAttribute.attributeType));
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator10, (object) equipmentAttribute);
					savedGameBuilderObject.SendMessage("SetCurrentSavedWeaponOrWhateverEquipmentAttributeAmount", equipmentAttribute.amount);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator10, (object) equipmentAttribute);
				}
			}
		}
		// Runs once after all heroes. Each element is cast to string and sent on its own
		// AddRoomSequenceCompleted message, in stored order.
		IEnumerator enumerator11 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(saveInstance.roomSequencesCompleted);
		while (enumerator11.MoveNext())
		{
			object objectfromEnum11 = enumerator11.Current;
			string sequenceCompleted = (string) objectfromEnum11;
			savedGameBuilderObject.SendMessage("AddRoomSequenceCompleted", sequenceCompleted);
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator11, (object) sequenceCompleted);
		}
		// The room numbers come out of the enumerator as objects and are unboxed to int before
		// sending; an element that is not a boxed int makes the unbox throw.
		IEnumerator enumerator12 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(saveInstance.roomNumbersToLevelUpEnemyStats);
		while (enumerator12.MoveNext())
		{
			object objectfromEnum12 = enumerator12.Current;
			int roomNumber = RuntimeServices.UnboxInt32(objectfromEnum12);
			savedGameBuilderObject.SendMessage("AddRoomNumberToLevelUpEnemyStats", roomNumber);
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator12, (object) roomNumber);
		}
		// A single two-slot list is reused for all 14 monsters: slot 0 holds health and slot 1
		// holds damage. The same list instance is overwritten after each send, so the receiver has
		// to read or copy both values during its SetMonsterStats call.
		List<int> monsterStats = new List<int>();
		monsterStats.Add(0);
		monsterStats.Add(0);
		// The name message comes before each stat message, and that is the only link between the
		// pair and its monster. For example, archer health 40 and damage 6 arrive as
		// SetCurrentMonsterNameBeingProcessed("Archer") followed by SetMonsterStats with [40, 6].
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "Archer");
		monsterStats[0] = saveInstance.archerStats.health;
		monsterStats[1] = saveInstance.archerStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "Conductor");
		monsterStats[0] = saveInstance.conductorStats.health;
		monsterStats[1] = saveInstance.conductorStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "FireMage");
		monsterStats[0] = saveInstance.fireMageStats.health;
		monsterStats[1] = saveInstance.fireMageStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "Ogre");
		monsterStats[0] = saveInstance.ogreStats.health;
		monsterStats[1] = saveInstance.ogreStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "Zaerie");
		monsterStats[0] = saveInstance.zaerieStats.health;
		monsterStats[1] = saveInstance.zaerieStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "Leaper");
		monsterStats[0] = saveInstance.leaperStats.health;
		monsterStats[1] = saveInstance.leaperStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "FlailKnight");
		monsterStats[0] = saveInstance.flailKnightStats.health;
		monsterStats[1] = saveInstance.flailKnightStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "Feeler");
		monsterStats[0] = saveInstance.feelerStats.health;
		monsterStats[1] = saveInstance.feelerStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "Hydra");
		monsterStats[0] = saveInstance.hydraStats.health;
		monsterStats[1] = saveInstance.hydraStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "Jazza");
		monsterStats[0] = saveInstance.jazzaStats.health;
		monsterStats[1] = saveInstance.jazzaStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		// The name sent here, MrBigguns, differs from the field it reads, biggunsStats; the names
		// sent are fixed strings and are not derived from the field names.
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "MrBigguns");
		monsterStats[0] = saveInstance.biggunsStats.health;
		monsterStats[1] = saveInstance.biggunsStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		// Sends the name AcidTrap but reads poisonTrapStats, and the PinwheelTrap entry below
		// reads pinwheelStats. The receiver sees only the strings.
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "AcidTrap");
		monsterStats[0] = saveInstance.poisonTrapStats.health;
		monsterStats[1] = saveInstance.poisonTrapStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "SpikeTrap");
		monsterStats[0] = saveInstance.spikeTrapStats.health;
		monsterStats[1] = saveInstance.spikeTrapStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
		savedGameBuilderObject.SendMessage("SetCurrentMonsterNameBeingProcessed", "PinwheelTrap");
		monsterStats[0] = saveInstance.pinwheelStats.health;
		monsterStats[1] = saveInstance.pinwheelStats.damage;
		savedGameBuilderObject.SendMessage("SetMonsterStats", monsterStats);
	}

    /// <summary>
    /// Loads the challenges file, sends one create message, and then sends one AddSavedChallenge
    /// per stored challenge. An empty list produces only the create message.
    /// </summary>
    public virtual void GetSavedChallenges(string fileName)
	{
		SavedChallenges savedChallenges = (SavedChallenges) SaveLoad.LoadFile(fileName);
		savedChallengesBuilderObject.SendMessage("CreateNewSavedChallenges");
		IEnumerator enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedChallenges.savedChallenges);
		while (enumerator2.MoveNext())
		{
			object objectfromEnum = enumerator2.Current;
			SavedChallenge savedChallenge = (SavedChallenge) objectfromEnum;
			// A new list is made for each challenge, so unlike the monster stats, a receiver may
			// keep the reference. The layout is index 0 for the challenge type as an int, 1 for
			// the time achieved, and 2 for the highest room reached.
			List<object> challengeFields = new List<object>();
			challengeFields.Add(UnityScript.Lang.UnityBuiltins.parseInt((int) savedChallenge.challengeType));
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedChallenge);
			challengeFields.Add(savedChallenge.timeAchieved);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedChallenge);
			challengeFields.Add(savedChallenge.highestRoomReached);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedChallenge);
			// SendMessage passes at most one argument, which is why the three fields are packed
			// into a single list here.
			savedChallengesBuilderObject.SendMessage("AddSavedChallenge", challengeFields);
		}
	}

    /// <summary>
    /// Loads the high score file, sends the create message and the overall kitten count, and then
    /// sends one AddHighScore per entry in stored order.
    /// </summary>
    public virtual void GetHighScoreList(string fileName)
	{
		HighScoreList highScoreList = (HighScoreList) SaveLoad.LoadFile(fileName);
		highScoreListBuilderObject.SendMessage("CreateNewHighScoreList");
		// This is the count stored on the list itself. Each entry below also carries its own
		// kittensSacrificed, at index 4 of its field list.
		highScoreListBuilderObject.SendMessage("SetKittensSacrificed", highScoreList.kittensSacrificed);
		IEnumerator enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(highScoreList.highScores);
		while (enumerator2.MoveNext())
		{
			object objectfromEnum = enumerator2.Current;
			HighScore highScore = (HighScore) objectfromEnum;
			// Eleven entries in a fixed order: enemies slain (0), souls acquired (1), rooms
			// cleared (2), seconds played (3), kittens sacrificed (4), events completed (5),
			// weapons obtained (6), punishments activated (7), coins left over (8), game version
			// (9), date and time (10). A receiver reads the fields by these positions.
			List<object> highScoreFields = new List<object>();
			highScoreFields.Add(highScore.enemiesSlain);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreFields.Add(highScore.soulsAcquired);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreFields.Add(highScore.roomsCleared);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreFields.Add(highScore.secondsPlayed);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreFields.Add(highScore.kittensSacrificed);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreFields.Add(highScore.eventsCompleted);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreFields.Add(highScore.weaponsObtained);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreFields.Add(highScore.punishmentsActivated);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreFields.Add(highScore.coinsLeftover);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreFields.Add(highScore.tallowmereVersion);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			// The last field; adding a new field after it keeps every earlier index unchanged for
			// the receiver.
			highScoreFields.Add(highScore.dateTime);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) highScore);
			highScoreListBuilderObject.SendMessage("AddHighScore", highScoreFields);
		}
	}

    /// <summary>
    /// Loads the local achievements file and sends each earned achievement as a two-entry list:
    /// index 0 is the title and index 1 is the time achieved.
    /// </summary>
    public virtual void GetSavedLocalAchievements(string fileName)
	{
		SavedLocalAchievements savedLocalAchievements = (SavedLocalAchievements) SaveLoad.LoadFile(fileName);
		savedLocalAchievementsBuilderObject.SendMessage("CreateNewSavedLocalAchievements");
		IEnumerator enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(savedLocalAchievements.earnedAchievements);
		while (enumerator2.MoveNext())
		{
			object objectfromEnum = enumerator2.Current;
			SavedLocalAchievement savedLocalAchievement = (SavedLocalAchievement) objectfromEnum;
			List<object> achievementFields = new List<object>();
			achievementFields.Add(savedLocalAchievement.title);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedLocalAchievement);
			achievementFields.Add(savedLocalAchievement.timeAchieved);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, (object) savedLocalAchievement);
			savedLocalAchievementsBuilderObject.SendMessage("AddEarnedAchievement", achievementFields);
		}
	}

    /// <summary>
    /// Builds one flat list from the input file and sends it in a single message. Unlike the other
    /// loaders, it sends no separate create message first.
    /// </summary>
    public virtual void GetHeroInput(string fileName)
	{
		HeroInput heroInput = (HeroInput) SaveLoad.LoadFile(fileName);
		// The first 34 entries are 17 actions, each as a keyboard key code followed by a gamepad
		// button string, in the order written below. For example, moveLeft is the third action, so
		// its key code sits at index 4 and its gamepad string at index 5.
		List<object> bindings = new List<object>();
		bindings.Add(heroInput.moveUp.keyboardKeyCode);
		bindings.Add(heroInput.moveUp.gamepadButtonString);
		bindings.Add(heroInput.moveDown.keyboardKeyCode);
		bindings.Add(heroInput.moveDown.gamepadButtonString);
		bindings.Add(heroInput.moveLeft.keyboardKeyCode);
		bindings.Add(heroInput.moveLeft.gamepadButtonString);
		bindings.Add(heroInput.moveRight.keyboardKeyCode);
		bindings.Add(heroInput.moveRight.gamepadButtonString);
		bindings.Add(heroInput.jump.keyboardKeyCode);
		bindings.Add(heroInput.jump.gamepadButtonString);
		bindings.Add(heroInput.attack.keyboardKeyCode);
		bindings.Add(heroInput.attack.gamepadButtonString);
		bindings.Add(heroInput.interact.keyboardKeyCode);
		bindings.Add(heroInput.interact.gamepadButtonString);
		bindings.Add(heroInput.block.keyboardKeyCode);
		bindings.Add(heroInput.block.gamepadButtonString);
		bindings.Add(heroInput.prevItem.keyboardKeyCode);
		bindings.Add(heroInput.prevItem.gamepadButtonString);
		bindings.Add(heroInput.nextItem.keyboardKeyCode);
		bindings.Add(heroInput.nextItem.gamepadButtonString);
		bindings.Add(heroInput.showInventory.keyboardKeyCode);
		bindings.Add(heroInput.showInventory.gamepadButtonString);
		bindings.Add(heroInput.combatLog.keyboardKeyCode);
		bindings.Add(heroInput.combatLog.gamepadButtonString);
		bindings.Add(heroInput.devConsole.keyboardKeyCode);
		bindings.Add(heroInput.devConsole.gamepadButtonString);
		bindings.Add(heroInput.confirm.keyboardKeyCode);
		bindings.Add(heroInput.confirm.gamepadButtonString);
		bindings.Add(heroInput.goBack.keyboardKeyCode);
		bindings.Add(heroInput.goBack.gamepadButtonString);
		bindings.Add(heroInput.pause.keyboardKeyCode);
		bindings.Add(heroInput.pause.gamepadButtonString);
		bindings.Add(heroInput.showWeaponWheel.keyboardKeyCode);
		bindings.Add(heroInput.showWeaponWheel.gamepadButtonString);
        // The player input type follows the bindings at index 34 and is sent as an int.
        bindings.Add(UnityScript.Lang.UnityBuiltins.parseInt((int) heroInput.playerInputType));
		// The four axis inversion flags take indices 35 to 38: D-pad X, D-pad Y, thumbstick X,
		// thumbstick Y. That makes 39 entries in total.
		bindings.Add(heroInput.invertDPadXAxis);
		bindings.Add(heroInput.invertDPadYAxis);
		bindings.Add(heroInput.invertThumbstickXAxis);
		bindings.Add(heroInput.invertThumbstickYAxis);
		// The whole list is the single argument of CreateNewHeroInput. Inserting or reordering
		// entries above shifts every later index the receiver reads.
		heroInputBuilderObject.SendMessage("CreateNewHeroInput", bindings);
	}

	/// <summary>
	/// Has an empty body; calling it has no effect.
	/// </summary>
	public virtual void Main()
	{
	}
}
