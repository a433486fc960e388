/*
 * Captures a run's state into a SavedGame object, writes it to a file named by hero count under
 * the persistent data path, and later rebuilds heroes and level state from such a file. SaveGame
 * copies each hero's stats, passives, inventory weapons and consumables, and the shields, hats and
 * outfits held in h.em, storing each piece as a type string plus name ID, rarity and attribute
 * copies, then adds room progress and enemy stat blocks. LoadGame reads the file for the current
 * hero count and applies level-wide progress, then rebuilds each hero in index order by replacing
 * starting gear with prefab instances chosen by those type strings. The static global is set in
 * Awake and the hero reference in Start, so both methods rely on Start having run. The file name,
 * the type strings and the saved hero order are what tie the two methods together.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class GameSaver : MonoBehaviour {

	/// <summary>
	/// Set in Start from Hero.GetHero(). SaveGame and LoadGame reach game info, the UI, the level
	/// creator and the weapon wheel through this reference, so calling either before Start would
	/// dereference null.
	/// </summary>
	public Hero hero;

	/// <summary>
	/// Publishes this component through the static global. If more than one GameSaver wakes, the
	/// last Awake to run wins.
	/// </summary>
	public void Awake () {
		global = GetComponent<GameSaver>();
	}

	// Use this for initialization
	public void Start () {
		hero = Hero.GetHero();
	}

	public static GameSaver global;

	public SavedGame loadedSavedGame;  // non-null if there was a saved game
	public SavedGame savedSavedGame;   // non-null if said saved game was successfully written

	/// <summary>
	/// Removes the save for a given hero count under both naming forms, first the one without
	/// SaveLoad.FileExtension in the middle, then the one with it. For heroCount 1 the stem is
	/// SavedGame_1Player, and for 2 it is SavedGame_2Players. When DeleteFile reports failure, only
	/// the log line is skipped, and the second name is still tried.
	/// </summary>
	public static void DeleteSavedGameFile(int heroCount)
	{
		string file = GetSavePath() +"/SavedGame_"+ heroCount + (heroCount == 1 ? "Player" : "Players") + ".tallowmere";
		bool success = SaveLoad.DeleteFile(file);
		if (success)
		{
			UnityEngine.Debug.Log("Deleted file " + file);
		}
		file = GetSavePath() +"/SavedGame_"+ heroCount + (heroCount == 1 ? "Player" : "Players") + "."+SaveLoad.FileExtension+".tallowmere";
		success = SaveLoad.DeleteFile(file);
		if (success)
		{
			UnityEngine.Debug.Log("Deleted file " + file);
		}
	}
	
	/// <summary>
	/// Builds a SavedGame from every hero in game info and writes it to disk. Nothing is returned,
	/// so the outcome shows only in the log and in savedSavedGame.
	/// </summary>
	public void SaveGame()
	{
		// An active cheat line object blocks saving entirely, before any state is read.
		if (hero.ui.devConsole.cheatLines.gameObject.activeSelf)
		{
			UnityEngine.Debug.Log("Not saving game because cheats have been used.");
			return;
		}

		SavedGame savedGame = new SavedGame();
		savedGame.savedGameVersion = 1;
		// Total play time carries over across resumes: the time since this hero spawned plus what
		// the loaded save had. Example: spawned at 10 s, Time.time at 130 s and 300 s from the
		// previous save give 420 s.
		savedGame.timeElapsed = Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame;
		// Rooms cleared is one less than the current room number, so standing in room 5 stores 4.
		// LoadGame hands this value to roomsClearedInPreviousGame.
		savedGame.roomsCleared = hero.levelCreator.GetCurrentRoomNumber() - 1;

		foreach (Hero h in hero.ui.gameInfo.heroes)
		{
			SavedHero savedHero = new SavedHero();

			// collectables and stats
			savedHero.baseDamage = h.baseDamage;
			savedHero.smallKeys = h.smallKeys;
			savedHero.health = h.health;
			// The gear passive's max health is subtracted so only the base value is stored.
			// Example: max health 120 with 20 from gear stores 100. On load, the gear is
			// instantiated and equipped again separately.
			savedHero.maxHealth = h.maxHealth - h.passives.gear_maxHealth;
            savedHero.kittensSacrificed = h.kittensSacrificed;
            savedHero.eventsCompleted = h.eventsCompleted;
            savedHero.coins = h.coins;
			savedHero.souls = h.souls;
			savedHero.maxSouls = h.maxSouls;

			// hero stats
			savedHero.jumps = h.stats.jumps;
			savedHero.coinsEarned = h.stats.coinsEarned;
			savedHero.coinsSpent = h.stats.coinsSpent;
			savedHero.enemiesSlain = h.stats.enemiesSlain;
			savedHero.treasureChestsOpened = h.stats.treasureChestsOpened;
			savedHero.damageTaken = h.stats.damageTaken;
			savedHero.damageDealt = h.stats.damageDealt;
			savedHero.attacksPerformed = h.stats.attacksPerformed;
			savedHero.healthRecovered = h.stats.healthRecovered;
			savedHero.shieldBlocks = h.stats.shieldBlocks;
			savedHero.itemsGainedFromChests = h.stats.itemsGainedFromChests;
			savedHero.itemsPurchased = h.stats.itemsPurchased;
			savedHero.itemsSold = h.stats.itemsSold;
			savedHero.soulsEarned = h.stats.soulsEarned;
			// Only the count of soul groups is stored. LoadGame instantiates that many new soul
			// group objects.
			savedHero.soulGroups = h.soulGroups.Count;
			savedHero.soulGroupsTurnedIn = h.soulGroupsTurnedIn;


			// passive attributes that are not attached to equipment
			savedHero.savedPassives.critChance = h.passives.critChance;
			savedHero.savedPassives.extraCoins = h.passives.extraCoins;
			savedHero.savedPassives.extraHealthDropChance = h.passives.extraHealthDropChance;
			savedHero.savedPassives.extraSouls = h.passives.extraSouls;
			savedHero.savedPassives.reducedStunDuration = h.passives.reducedStunDuration;
			savedHero.savedPassives.healthOnKill = h.passives.healthOnKill;
			savedHero.savedPassives.acidResistance = h.passives.acidResistance;
			savedHero.savedPassives.fireResistance = h.passives.fireResistance;
			savedHero.savedPassives.lightningResistance = h.passives.lightningResistance;
			savedHero.savedPassives.physicalResistance = h.passives.physicalResistance;
			savedHero.savedPassives.resistAll = h.passives.resistAll;
			savedHero.savedPassives.healthRegen = h.passives.healthRegen;
			// weapons, consumables, shields, outfits and hats

			EquipmentAttributes ea = null;  // could use some cleanup (make this a common base class for the equipment?)

			// inventory items
			foreach (InventoryItem item in h.inventory.items)
			{
				// An item is treated as a weapon when it has Weapon2, and as a consumable only
				// otherwise. Items with neither component are not saved.
				Weapon2 w = item.GetComponent<Weapon2>();
				Consumable consumable = item.GetComponent<Consumable>();

				// weapons
				if (w != null)
				{
					SavedWeapon savedWeapon = new SavedWeapon();

					// FlagBanner weapons are skipped with continue, so they never reach the saved
					// weapon list. The chain below maps the first matching component to the string
					// LoadGame switches on, and all nine strings have a matching case there. A
					// weapon matching none keeps SavedWeapon's initial weaponType.
					if (w.gameObject.GetComponent<FlagBanner>() != null)
					{
						continue;
					}
					else if (w.gameObject.GetComponent<Axe>() != null)
					{
                        savedWeapon.weaponType = "Axe";
					}
					else if (w.gameObject.GetComponent<RocketLauncher>() != null)
					{
						savedWeapon.weaponType = "RocketLauncher";
					}
					else if (w.gameObject.GetComponent<IceWand>() != null)
					{
						savedWeapon.weaponType = "IceWand";
					}
					else if (w.gameObject.GetComponent<EmeraldDagger>() != null)
					{
						savedWeapon.weaponType = "EmeraldDagger";
					}
					else if (w.gameObject.GetComponent<BaseballGrenade>() != null)
					{
						savedWeapon.weaponType = "BaseballGrenade";
					}
					else if (w.gameObject.GetComponent<Katana>() != null)
					{
						savedWeapon.weaponType = "Katana";
					}
					else if (w.gameObject.GetComponent<Flamethrower>() != null)
					{
						savedWeapon.weaponType = "Flamethrower";
					}
					else if (w.gameObject.GetComponent<SpikedClub>() != null)
					{
						savedWeapon.weaponType = "SpikedClub";
					}
					else if (w.gameObject.GetComponent<MrBiggunsWeapon>() != null)
					{
						savedWeapon.weaponType = "MrBiggunsWeapon";
					}

					// equipmentName is stored empty, and the name travels in stringIDForName.
					// LoadGame falls back to a per-type default ID only when both fields are
					// empty.
					ea = w.GetComponent<EquipmentAttributes>();
					savedWeapon.equipmentName = string.Empty;
					savedWeapon.stringIDForName = ea.stringIDForName;
					savedWeapon.rarity = ea.rarity;
					foreach (EquipmentAttribute attribute in ea.attributes)
					{
						savedWeapon.attributes.Add(attribute.CreateCopy ());  // need a copy, because it needs to not be in a scene or later cause problems on load
					}

					// Reference comparison with the inventory's single equipped item, so at most
					// one inventory entry per hero is flagged.
					savedWeapon.isEquipped = (h.inventory.equippedItem == w);

					// only save the weapon wheel position in solo games
					if (hero.ui.gameInfo.heroes.Count == 1)
					{
                        // Linear search of the first hero's wheel for the slot holding this exact
                        // item, and the first hit's index is stored. LoadGame puts the item back
                        // in that slot when the index is 0 or more.
                        foreach (WeaponWheelSlot wheelSlot in hero.ui.weaponWheel.slots)
                        {
                            if (wheelSlot.correspondingInventoryItem != null && wheelSlot.correspondingInventoryItem == item)
                            {
                                savedWeapon.weaponWheelSlotIndex = hero.ui.weaponWheel.slots.IndexOf(wheelSlot);
                                break;
                            }
                        }
					}

					savedHero.savedWeapons.Add (savedWeapon);
				}
				// consumables
				else if (consumable != null)
				{
					SavedConsumable savedConsumable = new SavedConsumable();

					// Only the two potion types get a type string, and LoadGame's consumable
					// switch has the same two cases.
					if (consumable.GetComponent<HealthPotion>() != null)
					{
						savedConsumable.consumableType = "HealthPotion";
					}
					else if (consumable.GetComponent<AntiStunPotion>() != null)
					{
						savedConsumable.consumableType = "AntiStunPotion";
					}

					// The non-empty type string decides whether the consumable is stored with its
					// quantity, equipped flag and wheel slot. The else branch logs a warning and
					// stores nothing.
					if (savedConsumable.consumableType.Length > 0)
					{
						savedConsumable.quantity = consumable.quantity;
						savedConsumable.isEquipped = (h.inventory.equippedItem == consumable);
						
						// only save the weapon wheel position in solo games
						if (hero.ui.gameInfo.heroes.Count == 1)
						{
                            // Same slot lookup as for weapons, keyed on the inventory item rather
                            // than the Consumable component.
                            foreach (WeaponWheelSlot wheelSlot in hero.ui.weaponWheel.slots)
                            {
                                if (wheelSlot.correspondingInventoryItem != null && wheelSlot.correspondingInventoryItem == item)
                                {
	                                savedConsumable.weaponWheelSlotIndex = hero.ui.weaponWheel.slots.IndexOf(wheelSlot);
	                                break;
	                            }
                            }
						}

						savedHero.savedConsumables.Add(savedConsumable);
					}
					else
					{
						UnityEngine.Debug.LogWarning("Warning: savedConsumable.consumableType is null");
					}
				}
			}

			// shields
			foreach (Shield shield in h.em.shields)
			{
				// Shields, hats and outfits come from h.em's lists rather than the inventory. Each
				// records a textID that LoadGame switches on to pick a prefab, and isEquipped
				// compares against the hero's current shield, hat or outfit reference.
				SavedShield savedShield = new SavedShield();
				savedShield.textID = shield.textID;
				ea = shield.GetComponent<EquipmentAttributes>();
				savedShield.equipmentName = string.Empty;
				savedShield.stringIDForName = ea.stringIDForName;
				savedShield.rarity = ea.rarity;

				foreach (EquipmentAttribute attribute in ea.attributes)
				{
					savedShield.attributes.Add(attribute.CreateCopy ());  // need a copy, because it needs to not be in a scene or later cause problems on load
				}

				savedShield.isEquipped = (h.shield == shield);
				savedHero.savedShields.Add (savedShield);
			}
			
			// hats
			foreach (Hat hat in h.em.hats)
			{
				SavedHat savedHat = new SavedHat();
				savedHat.textID = hat.textID;
				ea = hat.GetComponent<EquipmentAttributes>();
				savedHat.equipmentName = string.Empty;
				savedHat.stringIDForName = ea.stringIDForName;
				savedHat.rarity = ea.rarity;
				foreach (EquipmentAttribute attribute in ea.attributes)
				{
					savedHat.attributes.Add(attribute.CreateCopy ());  // need a copy, because it needs to not be in a scene or later cause problems on load
				}

				savedHat.isEquipped = (h.hat == hat);
				savedHero.savedHats.Add (savedHat);
			}
			
			// outfits
			foreach (Outfit outfit in h.em.outfits)
			{
				SavedOutfit savedOutfit = new SavedOutfit();
				savedOutfit.textID = outfit.textID;
				ea = outfit.GetComponent<EquipmentAttributes>();
				savedOutfit.equipmentName = string.Empty;
				savedOutfit.stringIDForName = ea.stringIDForName;
				savedOutfit.rarity = ea.rarity;
				foreach (EquipmentAttribute attribute in ea.attributes)
				{
					savedOutfit.attributes.Add(attribute.CreateCopy ());  // need a copy, because it needs to not be in a scene or later cause problems on load
				}

				savedOutfit.isEquipped = (h.outfit == outfit);
				savedHero.savedOutfits.Add (savedOutfit);
			}
			
			savedGame.savedHeroes.Add (savedHero);
		}

		// Completed sequence names are copied one by one into the save's own list. LoadGame uses
		// that list both to rebuild game info and to prune levelCreator.roomSequences.
		foreach (string sequenceName in GameInfo.global.roomSequencesCompleted)
		{
			savedGame.roomSequencesCompleted.Add(sequenceName);
		}

		// save values of spawnedEnemyStatMultiplier for each room, so that the same values can be
		//  used when the game is durther resumed (in case the constants are changed between versions)
		foreach (int num in hero.levelCreator.roomNumbersToLevelUpEnemyStats)
		{
			savedGame.roomNumbersToLevelUpEnemyStats.Add(num);
		}

		// store stats of enemies, so they don't need to be reconstructed (which might affect equality)
		savedGame.archerStats = hero.levelCreator.archerStats.CreateCopy();
		savedGame.bloatStats = hero.levelCreator.bloatStats.CreateCopy();
		savedGame.conductorStats = hero.levelCreator.conductorStats.CreateCopy();
		savedGame.fireMageStats = hero.levelCreator.fireMageStats.CreateCopy();
		savedGame.ogreStats = hero.levelCreator.ogreStats.CreateCopy();
		savedGame.zaerieStats = hero.levelCreator.zaerieStats.CreateCopy();
		savedGame.leaperStats = hero.levelCreator.leaperStats.CreateCopy();
		savedGame.flailKnightStats = hero.levelCreator.flailKnightStats.CreateCopy();
		savedGame.feelerStats = hero.levelCreator.feelerStats.CreateCopy();
		savedGame.bloatStats = hero.levelCreator.bloatStats.CreateCopy();
		savedGame.hydraStats = hero.levelCreator.hydraStats.CreateCopy();
		savedGame.jazzaStats = hero.levelCreator.jazzaStats.CreateCopy();
		savedGame.biggunsStats = hero.levelCreator.biggunsStats.CreateCopy();
		savedGame.poisonTrapStats = hero.levelCreator.poisonTrapStats.CreateCopy();
		savedGame.spikeTrapStats = hero.levelCreator.spikeTrapStats.CreateCopy();
		savedGame.pinwheelStats = hero.levelCreator.pinwheelStats.CreateCopy();

		// Only the challenge type is stored, and LoadGame looks up the challenge object by this
		// type.
		savedGame.challengeType = ChallengeManager.Get().currentChallenge.type;
		savedGame.numberOfTimesEnemiesHaveLevelledUp = hero.levelCreator.numberOfTimesEnemiesHaveLevelledUp;

		bool success = true;
		if (success)
		{
			// save to file on disk
			string savedGameName = GetSavePath() +"/SavedGame_"+ savedGame.savedHeroes.Count + (savedGame.savedHeroes.Count == 1 ? "Player" : "Players") + "."+SaveLoad.FileExtension+".tallowmere";
			
			// The name follows the second form in DeleteSavedGameFile, keyed on the number of
			// saved heroes, so a solo run and a two-hero run keep separate files. savedSavedGame
			// is replaced only when SaveFile reports success, and on failure it keeps any earlier
			// value.
			success = SaveLoad.SaveFile(savedGameName, savedGame);
							
			if (success)
			{
				UnityEngine.Debug.Log ("SavedGame written to: " + savedGameName);
				savedSavedGame = savedGame;
			}
			else
			{
				UnityEngine.Debug.LogWarning ("Failed to write SavedGame");
			}
		}
	}

	/// <summary>
	/// Saving and deleting both build their paths under Unity's persistentDataPath, the per-user
	/// writable data folder.
	/// </summary>
	public static string GetSavePath()
	{
		string savePath = UnityEngine.Application.persistentDataPath;
		return savePath;
	}
	
	/// <summary>
	/// Restores a run from the disk save for the current hero count. A save is usable only if it
	/// has at least one hero and the first hero has at least one weapon. Otherwise only a warning
	/// is logged. Level-wide state is applied first, then each hero, then world objects and enemy
	/// stats.
	/// </summary>
	public void LoadGame()
	{
		SavedGame savedGame = FileLoader.GetSavedGame(hero.ui.gameInfo.heroes.Count, DataLocation.Disk);
		if (savedGame != null && savedGame.savedHeroes.Count > 0 && savedGame.savedHeroes[0].savedWeapons.Count > 0)
		{
			UnityEngine.Debug.Log("SavedGame loaded okay.");
			// Shows the loaded notice and keeps the SavedGame in loadedSavedGame.
			hero.ui.savedGameLoadedOkay.SetActive(true);
			loadedSavedGame = savedGame;
			// A stored challenge type is matched against the manager's list. When none matches,
			// the current challenge is left as it is.
			if (savedGame.challengeType != ChallengeType.None)
			{
				foreach (Challenge c in ChallengeManager.Get().challenges)
				{
					if (c.type == savedGame.challengeType)
					{
						ChallengeManager.Get().SetCurrentChallenge(c);
						RoomCreator.UpdateChallengeInfo(hero);
						break;
					}
				}
			}

			// Rooms cleared and the level-up count go into the level creator before any hero is
			// rebuilt.
			hero.levelCreator.roomsClearedInPreviousGame = savedGame.roomsCleared;
			hero.levelCreator.numberOfTimesEnemiesHaveLevelledUp = savedGame.numberOfTimesEnemiesHaveLevelledUp;

			// For each completed name, game info records it, and the first roomSequences entry
			// with that GameObject name is removed. break limits this to one removal per saved
			// name. A name with no matching entry is still recorded.
			foreach (string sequenceName in savedGame.roomSequencesCompleted)
			{
                hero.ui.gameInfo.roomSequencesCompleted.Add(sequenceName);
                for (int i = 0; i < hero.levelCreator.roomSequences.Count; i++)
                {
                    if (hero.levelCreator.roomSequences[i].gameObject.name == sequenceName)
                    {
                        hero.levelCreator.roomSequences.RemoveAt(i);
                        break;
                    }
                }
			}

			// Heroes are paired with saved heroes by index, so savedHeroes needs at least as many
			// entries as the current hero list. Choosing the file by hero count is what lines them
			// up.
			for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
			{
				Hero h = hero.ui.gameInfo.heroes[i];

				h.wasLoadedFromSave = true;
				Vector3 heroPos = h.transform.position;
				// Every loaded hero is moved 18 units to the right, and the camera container is
				// snapped to the new position.
				heroPos.x += 18.0f;
				h.transform.position = heroPos;
				h.ui.cameraContainer.transform.position = h.transform.position;
				// The stored elapsed time becomes the offset that SaveGame adds back next time,
				// which keeps the total cumulative.
				h.timeElapsedFromPreviousSavedGame = savedGame.timeElapsed;

				SavedHero savedHero = savedGame.savedHeroes[i];
	
				// load stats and amounts
				h.baseDamage = savedHero.baseDamage;
				h.maxHealth = savedHero.maxHealth;
				// Health is set to full here only as a placeholder. The saved value is applied at
				// the end, after gear has been equipped.
				h.health = h.maxHealth;
				h.smallKeys = savedHero.smallKeys;
                h.kittensSacrificed = savedHero.kittensSacrificed;
                h.eventsCompleted = savedHero.eventsCompleted;
                h.coins = savedHero.coins;
				h.maxSouls = savedHero.maxSouls;
	
				// load hero stats
				h.stats.jumps = savedHero.jumps;
				h.stats.coinsEarned = savedHero.coinsEarned;
				h.stats.coinsSpent = savedHero.coinsSpent;
				h.stats.enemiesSlain = savedHero.enemiesSlain;
				h.stats.treasureChestsOpened = savedHero.treasureChestsOpened;
				h.stats.damageTaken = savedHero.damageTaken;
				h.stats.damageDealt = savedHero.damageDealt;
				h.stats.attacksPerformed = savedHero.attacksPerformed;
				h.stats.healthRecovered = savedHero.healthRecovered;
				h.stats.shieldBlocks = savedHero.shieldBlocks;
				h.stats.itemsGainedFromChests = savedHero.itemsGainedFromChests;
				h.stats.itemsPurchased = savedHero.itemsPurchased;
				h.stats.itemsSold = savedHero.itemsSold;
				h.stats.soulsEarned = savedHero.soulsEarned;
				h.souls = savedHero.souls;
				h.soulGroupsTurnedIn = savedHero.soulGroupsTurnedIn;
				
				// recreate soulGroups
				for (int n = 0; n < savedHero.soulGroups; n++)
				{					
					// One soul group is spawned at the hero for each stored count. When all three
					// vial punishments are active, the group is deactivated instead of
					// initialised, yet it is still added to h.soulGroups, so the next SaveGame
					// stores the same count.
					SoulGroup soulGroup = GameObject.Instantiate(hero.ui.prefabMaster.soulGroup, h.transform.position, Quaternion.identity).GetComponent<SoulGroup>();

					// destroy soulGroup if punishment is on
					Punishments p = hero.ui.punisher.finalPunishments;
					bool noSoulGroups = (p.NoRedLevelUpVials() && p.NoGreenLevelUpVials() && p.NoPurpleLevelUpVials());  // do all vial punishments exist?
					if (noSoulGroups)
					{
						soulGroup.gameObject.SetActive(false);
					}
					else
					{
						soulGroup.Init (h);
					}
					h.soulGroups.Add (soulGroup);
				}

				// get values for passive attributes that are not attached to equipment
				h.passives.critChance = savedHero.savedPassives.critChance;
				h.passives.extraCoins = savedHero.savedPassives.extraCoins;
				h.passives.extraHealthDropChance = savedHero.savedPassives.extraHealthDropChance;
				h.passives.extraSouls = savedHero.savedPassives.extraSouls;
				h.passives.reducedStunDuration = savedHero.savedPassives.reducedStunDuration;
				h.passives.healthOnKill = savedHero.savedPassives.healthOnKill;
				h.passives.acidResistance = savedHero.savedPassives.acidResistance;
				h.passives.fireResistance = savedHero.savedPassives.fireResistance;
				h.passives.lightningResistance = savedHero.savedPassives.lightningResistance;
				h.passives.physicalResistance = savedHero.savedPassives.physicalResistance;
				h.passives.resistAll = savedHero.savedPassives.resistAll;
				h.passives.healthRegen = savedHero.savedPassives.healthRegen;

				// remove the current starting items, so that the saved ones replace them
				h.ui.weaponWheel.RemoveInventoryItemFromWheel(h.inventory.items[0]);
				h.ui.weaponWheel.RemoveInventoryItemFromWheel(h.inventory.items[1]);
				GameObject.Destroy(h.inventory.items[0].gameObject);
				GameObject.Destroy(h.inventory.items[1].gameObject);
				h.inventory.items.RemoveAt(0);
				h.inventory.items.RemoveAt(0);  // remove the previous and next items
				GameObject.Destroy(h.em.shields[0].gameObject);
				h.em.shields.RemoveAt(0);
				GameObject.Destroy(h.em.outfits[0].gameObject);
				h.em.outfits.RemoveAt(0);
				// Clearing the equipped references lets the loaded gear equip into empty slots.
				// Acquired speech stays off until every saved item is in and is turned back on
				// after the weapon loop.
				h.inventory.equippedItem = null;
				h.outfit = null;
				h.shield = null;
				h.inventory.playAcquiredSpeech = false;
	
				// load shields
				foreach (SavedShield savedShield in savedHero.savedShields)
				{
					GameObject shieldPrefab = null;
					string defaultStringIDForName = string.Empty;
					// textID picks the prefab and a default name ID. An unknown textID leaves the
					// prefab null and only logs a warning, so that shield is dropped.
					switch (savedShield.textID)
					{
					case "DefaultShield":
						shieldPrefab = h.ui.prefabMaster.defaultShield;
						defaultStringIDForName = "Shield_DefaultShield_11";
						break;
					case "DarsonsShield":
						shieldPrefab = h.ui.prefabMaster.darsonsShield;
						defaultStringIDForName = "Shield_DarsonShield_10";
						break;
					case "GhoulhideShield":
						shieldPrefab = h.ui.prefabMaster.ghoulhideShield;
						defaultStringIDForName = "Shield_GhoulhideShield_10";
						break;
					}
	
					if (shieldPrefab != null)
					{
						GameObject newShield = GameObject.Instantiate(shieldPrefab, h.transform.position, Quaternion.identity) as GameObject;
						TreasureChest.InitShieldVars(newShield.GetComponent<Shield>());

						// A new EquipmentAttributes is added and filled from the save, and the
						// stored name ID is used when present. The per-type default applies only
						// when both the legacy name and the ID are empty. For example, a
						// DarsonsShield saved with both empty gets its darsons default ID.
						EquipmentAttributes ea = newShield.AddComponent<EquipmentAttributes>();
						ea.equipmentName_Pre340 = savedShield.equipmentName;
						ea.stringIDForName = savedShield.stringIDForName;
						if (string.IsNullOrEmpty(savedShield.equipmentName) && string.IsNullOrEmpty(savedShield.stringIDForName))
						{
							ea.stringIDForName = defaultStringIDForName;
						}
						ea.rarity = savedShield.rarity;
						// Attributes are rebuilt as new EquipmentAttribute objects that carry only
						// attributeType and amount. SetText then runs on the filled list.
						foreach (EquipmentAttribute attribute in savedShield.attributes)
						{
							EquipmentAttribute a = new EquipmentAttribute();
							a.attributeType = attribute.attributeType;
							a.amount = attribute.amount;
							ea.attributes.Add (a);
						}
						ea.SetText();
						// InitLootForHero receives the equipped flag, and a flagged shield is also
						// equipped through Equip(h).
						TreasureChest.InitLootForHero(null, newShield, h, savedShield.isEquipped);
						if (savedShield.isEquipped)
						{
							newShield.GetComponent<Shield>().Equip(h);
						}
					}
					else
					{
						UnityEngine.Debug.LogWarning("savedShield.textID of "+savedShield.textID+" is invalid");
					}
				}
				
				// load hats
				foreach (SavedHat savedHat in savedHero.savedHats)
				{
					GameObject hatPrefab = null;
					string defaultStringIDForName = string.Empty;
					// Hats follow the shield pattern: four textIDs map to prefabs, and anything
					// else is logged and skipped.
					switch (savedHat.textID)
					{
					case "GhoulhideMask":
						hatPrefab = h.ui.prefabMaster.ghoulhideHelm;
						defaultStringIDForName = "Headgear_GhoulhideMask_10";
						break;
					case "AdventurerHat":
						hatPrefab = h.ui.prefabMaster.adventureHat;
						defaultStringIDForName = "Headgear_AdventurerHat_10";
						break;
					case "DarsonsHelm":
						hatPrefab = h.ui.prefabMaster.darsonsHelm;
						defaultStringIDForName = "Headgear_DarsonHelm_10";
						break;
					case "MercenaryHelm":
						hatPrefab = h.ui.prefabMaster.mercenaryHelm;
						defaultStringIDForName = "Headgear_MercenaryHelm_10";
						break;
					}
					if (hatPrefab != null)
					{
						GameObject newHat = GameObject.Instantiate(hatPrefab, h.transform.position, Quaternion.identity) as GameObject;
						Hat hat = newHat.GetComponent<Hat>();
						TreasureChest.InitHeadgearVars(hat);
						
						EquipmentAttributes ea = newHat.AddComponent<EquipmentAttributes>();
						ea.equipmentName_Pre340 = savedHat.equipmentName;
						ea.stringIDForName = savedHat.stringIDForName;
						if (string.IsNullOrEmpty(savedHat.equipmentName) && string.IsNullOrEmpty(savedHat.stringIDForName))
						{
							ea.stringIDForName = defaultStringIDForName;
						}
						ea.rarity = savedHat.rarity;
						foreach (EquipmentAttribute attribute in savedHat.attributes)
						{
							EquipmentAttribute a = new EquipmentAttribute();
							a.attributeType = attribute.attributeType;
							a.amount = attribute.amount;
							ea.attributes.Add (a);
						}
						ea.SetText();
						
						TreasureChest.InitLootForHero(null, newHat, h, savedHat.isEquipped);
						if (savedHat.isEquipped)
						{
							newHat.GetComponent<Hat>().Equip(h);
						}
					}
					else
					{
						UnityEngine.Debug.LogWarning("Warning: hatPrefab is null for "+savedHat.textID);
					}
				}
				
				// load outfits
				foreach (SavedOutfit savedOutfit in savedHero.savedOutfits)
				{
					GameObject outfitPrefab = null;
					string defaultStringIDForName = string.Empty;
					// Five outfit textIDs are recognised. The remaining steps match the shield and
					// hat loops.
					switch (savedOutfit.textID)
					{
					case "TreasureHunterOutfit":
						outfitPrefab = h.ui.prefabMaster.treasureHunterOutfit;
						defaultStringIDForName = "Outfit_TreasureHunterOutfit_11";
						break;
					case "AdventurerOutfit":
						outfitPrefab = h.ui.prefabMaster.adventurerOutfit;
						defaultStringIDForName = "Outfit_AdventurerOutfit_10";
						break;
					case "DarsonsArmour":
						outfitPrefab = h.ui.prefabMaster.darsonsArmour;
						defaultStringIDForName = "Outfit_DarsonOutfit_10";
						break;
					case "Ghoulhide":
						outfitPrefab = h.ui.prefabMaster.ghoulhideArmour;
						defaultStringIDForName = "Outfit_Ghoulhide_10";
						break;
					case "MercenarySuit":
						outfitPrefab = h.ui.prefabMaster.mercenarySuit;
						defaultStringIDForName = "Outfit_MercenarySuit_10";
						break;
					}
					if (outfitPrefab != null)
					{
						GameObject newOutfit = GameObject.Instantiate(outfitPrefab, h.transform.position, Quaternion.identity) as GameObject;
						Outfit outfit = newOutfit.GetComponent<Outfit>();
						TreasureChest.InitOutfitVars(outfit);

						EquipmentAttributes ea = newOutfit.AddComponent<EquipmentAttributes>();
						ea.equipmentName_Pre340 = savedOutfit.equipmentName;
						ea.stringIDForName = savedOutfit.stringIDForName;
						if (string.IsNullOrEmpty(savedOutfit.equipmentName) && string.IsNullOrEmpty(savedOutfit.stringIDForName))
						{
							ea.stringIDForName = defaultStringIDForName;
						}
						ea.rarity = savedOutfit.rarity;
						foreach (EquipmentAttribute attribute in savedOutfit.attributes)
						{
							EquipmentAttribute a = new EquipmentAttribute();
							a.attributeType = attribute.attributeType;
							a.amount = attribute.amount;
							ea.attributes.Add (a);
						}
						ea.SetText();
						
						TreasureChest.InitLootForHero(null, newOutfit, h, savedOutfit.isEquipped);
						if (savedOutfit.isEquipped)
						{
							newOutfit.GetComponent<Outfit>().Equip(h);
						}
					}
					else
					{
						UnityEngine.Debug.LogWarning("Warning: outfitPrefab is null for "+savedOutfit.textID);
					}
				}
				hero.ui.weaponWheel.allowNewItems = false;  // try to prevent new items from moving into wheel before old ones are spawned
				// consumables (before weapons, so that if weapon wheel was reset, consumables come before weapons)
				foreach (SavedConsumable savedConsumable in savedHero.savedConsumables)
				{
					GameObject consumableObject = null;
					switch (savedConsumable.consumableType)
					{
					case "HealthPotion":
						consumableObject = h.ui.prefabMaster.healthPotion;
						break;
					case "AntiStunPotion":
						consumableObject = h.ui.prefabMaster.antiStunPotion;
						break;
					}

					if (consumableObject != null)
					{
						// The prefab reference is reused to hold the spawned instance, and the
						// stored quantity overrides the prefab's quantity.
						consumableObject = GameObject.Instantiate(consumableObject, h.transform.position, Quaternion.identity) as GameObject;
							
						Consumable consumable = consumableObject.GetComponent<Consumable>();
						consumable.quantity = savedConsumable.quantity;

						TreasureChest.InitLootForHero(null, consumableObject, h, savedConsumable.isEquipped);

						if (savedConsumable.isEquipped)
						{
							// Equipped consumables and weapons go through the inventory's Equip.
							// Shields, hats and outfits use their own component's Equip instead.
							h.inventory.Equip (consumableObject, true);
						}

						// The wheel is opened only for the single InitSlotItemToSlot call of an
						// item with a stored slot index, then closed again. Items without an index
						// never enter the wheel while it is closed.
						if (savedConsumable.weaponWheelSlotIndex >= 0)
						{
							hero.ui.weaponWheel.allowNewItems = true;
							// slots[index] is read with no range check, so a stored index must fit
							// the current wheel. The first hero's wheel is used for every hero,
							// matching SaveGame, which stores indices only in solo games.
							hero.ui.weaponWheel.InitSlotItemToSlot(hero.ui.weaponWheel.slots[savedConsumable.weaponWheelSlotIndex], consumableObject.GetComponent<InventoryItem>());
							hero.ui.weaponWheel.allowNewItems = false;
						}
					}
					else
					{
						UnityEngine.Debug.LogWarning("Warning: consumableObject is null for type '" + savedConsumable.consumableType + "'");
					}
				}
				
				// load weapons
				foreach (SavedWeapon savedWeapon in savedHero.savedWeapons)
				{
					GameObject weaponObject = null;
					EquipmentAttributes ea = null;
					GameObject weaponPrefab = null;
					string defaultStringIDForName = string.Empty;
					
					// Weapon types map to prefabs from the first hero's prefab master. An
					// unrecognised type leaves the prefab null, and that weapon is skipped without
					// a warning.
					switch (savedWeapon.weaponType)
					{
					case "Axe":
						weaponPrefab = hero.ui.prefabMaster.axe;
						defaultStringIDForName = "Weapon_Axe_10";
						break;
					case "RocketLauncher":
						weaponPrefab = hero.ui.prefabMaster.rocketLauncher;
						defaultStringIDForName = "Weapon_RocketLauncher_10";
						break;
					case "IceWand":
						weaponPrefab = hero.ui.prefabMaster.iceWand;
						defaultStringIDForName = "Weapon_IceWand_10";
						break;
					case "Flamethrower":
						weaponPrefab = hero.ui.prefabMaster.flamethrower;
						defaultStringIDForName = "Weapon_Flamethrower_10";
						break;
					case "EmeraldDagger":
						weaponPrefab = hero.ui.prefabMaster.emeraldDagger;
						defaultStringIDForName = "Weapon_EmeraldDagger_10";
						break;
					case "Katana":
						weaponPrefab = hero.ui.prefabMaster.katana;
						defaultStringIDForName = "Weapon_Katana_10";
						break;
					case "BaseballGrenade":
						weaponPrefab = hero.ui.prefabMaster.baseballGrenade;
						defaultStringIDForName = "Weapon_Grenades_10";
						break;
					case "SpikedClub":
						weaponPrefab = hero.ui.prefabMaster.spikedClub;
						defaultStringIDForName = "Weapon_SpikedClub_10";
						break;
					case "MrBiggunsWeapon":
						weaponPrefab = hero.ui.prefabMaster.mrBiggunsWeapon;
						defaultStringIDForName = "Weapon_MrBigguns_10";
						break;
					}

					if (weaponPrefab != null)
					{
						weaponObject = GameObject.Instantiate(weaponPrefab, h.transform.position, Quaternion.identity) as GameObject;

						if (weaponObject != null)
						{
							ea = weaponObject.AddComponent<EquipmentAttributes>();
							ea.equipmentName_Pre340 = savedWeapon.equipmentName;
							ea.stringIDForName = savedWeapon.stringIDForName;
							// These nested checks give the same rule as the gear loops: the
							// default ID applies only when both the stored name ID and the legacy
							// name are empty.
							if (string.IsNullOrEmpty(savedWeapon.stringIDForName))
							{
                                if (string.IsNullOrEmpty(savedWeapon.equipmentName))
                                {
                                    ea.stringIDForName = defaultStringIDForName;
                                }
							}
							ea.rarity = savedWeapon.rarity;
							foreach (EquipmentAttribute attribute in savedWeapon.attributes)
							{
								EquipmentAttribute a = new EquipmentAttribute();
								a.attributeType = attribute.attributeType;
								a.amount = attribute.amount;
								ea.attributes.Add (a);
							}
							ea.SetText();
							
							TreasureChest.InitLootForHero(null, weaponObject, h, savedWeapon.isEquipped);

							if (savedWeapon.isEquipped)
							{
								h.inventory.Equip (weaponObject, true);
							}

							if (savedWeapon.weaponWheelSlotIndex >= 0)
							{
								hero.ui.weaponWheel.allowNewItems = true;
								hero.ui.weaponWheel.InitSlotItemToSlot(hero.ui.weaponWheel.slots[savedWeapon.weaponWheelSlotIndex], weaponObject.GetComponent<InventoryItem>());
								hero.ui.weaponWheel.allowNewItems = false;
							}
						}
					}
				}	// end foreach weapon

				// With all items placed, speech and new wheel items are enabled again. Saved
				// health is then applied after gear, floored at 1. Example: a saved 0 restores 1,
				// and a saved 35 restores 35. Finally the collectable, soul and coin texts are
				// refreshed.
				h.inventory.playAcquiredSpeech = true;
				hero.ui.weaponWheel.allowNewItems = true;
				h.health = Mathf.Max (savedHero.health, 1);
				h.UpdateCollectablesText();
				HeroCollectablesText.UpdateSoulText(h);
				HeroCollectablesText.UpdateCoinText(h);
			} // end foreach hero

			// Kitten removal uses only the first hero's count and needs an object tagged
			// PixelKittenBasket in the scene.
			if (hero.ui.gameInfo.heroes[0].kittensSacrificed > 0)
			{
				GameObject.FindWithTag("PixelKittenBasket").GetComponent<PixelKittenBasket>().DestroyKittensFromResumingGame(hero.ui.gameInfo.heroes[0].kittensSacrificed);
			}

            hero.ui.punisher.UpdateConversation ();

			// A completed sequence with exactly this name hides the home town's mrBigguns object.
			if (savedGame.roomSequencesCompleted.Contains("KidnappingRoomSequence"))
			{
				hero.ui.homeTownManager.mrBigguns.gameObject.SetActive(false);
			}

			// Removes one object tagged SmallKey and unlocks the trigger on the second object
			// tagged LockedBlock, so the tagged array must hold at least two entries.
			GameObject.Destroy(GameObject.FindWithTag("SmallKey"));
			GameObject.FindGameObjectsWithTag("LockedBlock")[1].GetComponent<LockedBlockTrigger>().Unlock(hero);

			// load values of spawnedEnemyStatMultiplier for each room (in case constants are changed between versions)
			foreach (int num in savedGame.roomNumbersToLevelUpEnemyStats)
			{
				// Stored room numbers are appended to the level creator's existing list rather
				// than replacing it.
				hero.levelCreator.roomNumbersToLevelUpEnemyStats.Add(num);
			}

			// get stats of enemies (in case the stats aren't the same when recreated)
			hero.levelCreator.archerStats = savedGame.archerStats.CreateCopy();
			hero.levelCreator.bloatStats = savedGame.bloatStats.CreateCopy();
			hero.levelCreator.conductorStats = savedGame.conductorStats.CreateCopy();
			hero.levelCreator.fireMageStats = savedGame.fireMageStats.CreateCopy();
			hero.levelCreator.ogreStats = savedGame.ogreStats.CreateCopy();
			hero.levelCreator.zaerieStats = savedGame.zaerieStats.CreateCopy();
			hero.levelCreator.leaperStats = savedGame.leaperStats.CreateCopy();
			hero.levelCreator.flailKnightStats = savedGame.flailKnightStats.CreateCopy();
			hero.levelCreator.feelerStats = savedGame.feelerStats.CreateCopy();
			hero.levelCreator.hydraStats = savedGame.hydraStats.CreateCopy();
			hero.levelCreator.jazzaStats = savedGame.jazzaStats.CreateCopy();
			hero.levelCreator.biggunsStats = savedGame.biggunsStats.CreateCopy();
			hero.levelCreator.poisonTrapStats = savedGame.poisonTrapStats.CreateCopy();
			hero.levelCreator.spikeTrapStats = savedGame.spikeTrapStats.CreateCopy();
			hero.levelCreator.pinwheelStats = savedGame.pinwheelStats.CreateCopy();
		} // end if savedGame's not null
		else
		{
			// Reached on a null result, on a save with no heroes, or when the first hero has no
			// weapons. No state has been applied at this point.
			UnityEngine.Debug.LogWarning("Failed to load SavedGame");
		}
	}
}
