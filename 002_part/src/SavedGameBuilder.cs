/*
 * Assembles a SavedGame through a long series of small setter calls, each acting on the most
 * recently created object of its kind. Creating a hero, consumable, weapon, shield, hat, outfit or
 * equipment attribute appends it to a list, and later setters reach it as that list's last
 * element, so calls must follow a create-then-set order. Two string fields act as cursors:
 * currentFauxSavedWeaponClassType picks the equipment list used by the shared weapon-style
 * setters, and currentMonsterNameBeingProcessed picks the MonsterStats that SetMonsterStats fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class SavedGameBuilder : MonoBehaviour
{
    //This script is used in conjunction with SavedGame.cs, SavedHero.cs, SavedWeapon.cs, SavedConsumable.cs, and EquipmentAttribute.cs.
    //This script is responsible for finishing creating a Saved Game in advance of saving it to the disk.

    public static SavedGameBuilder Global;

    /// <summary>
    /// Every setter that touches the game reads this field, and it stays null until
    /// CreateNewSavedGame runs, so calling any of those setters earlier throws
    /// NullReferenceException.
    /// </summary>
    public SavedGame savedGame;
    /// <summary>
    /// Must equal one of the four constants below. With any other value, including null, the
    /// weapon-style setters skip their write, and the attribute lookup returns null.
    /// </summary>
    public string currentFauxSavedWeaponClassType;
    /// <summary>
    /// Compared against literal monster names in SetMonsterStats, not against the SavedGame field
    /// names.
    /// </summary>
    public string currentMonsterNameBeingProcessed;

    /// <summary>
    /// String comparison in the switches is exact and case-sensitive, so callers must pass these
    /// strings unchanged.
    /// </summary>
    const string SAVED_WEAPON = "SavedWeapon";
    const string SAVED_SHIELD = "SavedShield";
    const string SAVED_HAT = "SavedHat";
    const string SAVED_OUTFIT = "SavedOutfit";

    /// <summary>
    /// Global is overwritten on every Awake, so when more than one builder exists, the last one to
    /// wake is the one Global refers to.
    /// </summary>
    void Awake()
    {
        Global = this.GetComponent<SavedGameBuilder>();
    }

    /// <summary>
    /// Stores any string without checking it, so an unknown value quietly turns the weapon-style
    /// setters into no-ops.
    /// </summary>
    void SetCurrentFauxSavedWeaponClassType (string newFauxType)
    {
        currentFauxSavedWeaponClassType = newFauxType;
    }

    /// <summary>
    /// The current hero is always the last one added. On an empty list the index is -1 and List
    /// throws ArgumentOutOfRangeException, so CreateNewSavedHero must come before any hero-level
    /// setter.
    /// </summary>
    SavedHero GetCurrentSavedHero()
    {
        return savedGame.savedHeroes[savedGame.savedHeroes.Count - 1];
    }

    SavedConsumable GetCurrentSavedConsumable()
    {
        // Throws ArgumentOutOfRangeException if the last hero has no consumables yet, so
        // CreateNewSavedConsumable must run before the consumable setters.
        return GetCurrentSavedHero().savedConsumables[GetCurrentSavedHero().savedConsumables.Count - 1];
    }

    SavedWeapon GetCurrentSavedWeapon()
    {
        // Last weapon of the last hero, with the same empty-list failure as the other getters.
        return GetCurrentSavedHero().savedWeapons[GetCurrentSavedHero().savedWeapons.Count - 1];
    }

    /// <summary>
    /// Returns the newest attribute of the newest item in whichever list the cursor selects. For
    /// example, with the cursor set to SavedHat, it is the last attribute of the last hat of the
    /// last hero. An unrecognised cursor yields null, and the two attribute setters below then
    /// throw NullReferenceException when they dereference it.
    /// </summary>
    EquipmentAttribute GetCurrentSavedWeaponOrWhateverEquipmentAttribute()
    {
        EquipmentAttribute equipmentAttribute = null;

        switch (currentFauxSavedWeaponClassType)
        {
            case SAVED_WEAPON:
                SavedWeapon savedWeapon = GetCurrentSavedWeapon();
                // An item with no attributes throws ArgumentOutOfRangeException here, so
                // CreateNewEquipmentAttributeForSavedWeaponOrWhatever must run before the
                // attribute setters.
                equipmentAttribute = savedWeapon.attributes[savedWeapon.attributes.Count - 1];
                break;
            case SAVED_SHIELD:
                SavedShield savedShield = GetCurrentSavedShield();
                equipmentAttribute = savedShield.attributes[savedShield.attributes.Count - 1];
                break;
            case SAVED_HAT:
                SavedHat savedHat = GetCurrentSavedHat();
                equipmentAttribute = savedHat.attributes[savedHat.attributes.Count - 1];
                break;
            case SAVED_OUTFIT:
                SavedOutfit savedOutfit = GetCurrentSavedOutfit();
                equipmentAttribute = savedOutfit.attributes[savedOutfit.attributes.Count - 1];
                break;
            default:
                break;
        }

        return equipmentAttribute;
    }

    /// <summary>
    /// These three getters follow the same last-element rule as GetCurrentSavedWeapon and back the
    /// SAVED_SHIELD, SAVED_HAT and SAVED_OUTFIT branches.
    /// </summary>
    SavedShield GetCurrentSavedShield()
    {
        return GetCurrentSavedHero().savedShields[GetCurrentSavedHero().savedShields.Count - 1];
    }

    SavedHat GetCurrentSavedHat()
    {
        return GetCurrentSavedHero().savedHats[GetCurrentSavedHero().savedHats.Count - 1];
    }

    SavedOutfit GetCurrentSavedOutfit()
    {
        return GetCurrentSavedHero().savedOutfits[GetCurrentSavedHero().savedOutfits.Count - 1];
    }

    /// <summary>
    /// Replaces the reference to any game in progress, so later calls start again from empty lists
    /// and fresh MonsterStats objects.
    /// </summary>
    void CreateNewSavedGame()
    {
        savedGame = new SavedGame();

        Debug.Log("Created new SavedGame.");
    }

    /// <summary>
    /// The version is stored as given, and nothing here compares it to any expected value.
    /// </summary>
    void SetSavedGameVersion(int newVersion)
    {
        savedGame.savedGameVersion = newVersion;

        Debug.Log("Set savedGameVersion to " + newVersion);
    }

    void SetRoomsCleared(int newRoomsCleared)
    {
        savedGame.roomsCleared = newRoomsCleared;

        Debug.Log("Set roomsCleared as " + newRoomsCleared);
    }

    void SetTimeElapsed(float newTimeElapsed)
    {
        savedGame.timeElapsed = newTimeElapsed;

        Debug.Log("Set timeElapsed as " + newTimeElapsed);
    }

    /// <summary>
    /// The int is cast to ChallengeType, and C# enum casts do not check range, so a number outside
    /// the enum's members is stored unchanged. The log prints the int, not the enum name.
    /// </summary>
    void SetChallengeType(int newChallengeType)
    {
        savedGame.challengeType = (ChallengeType)newChallengeType;

        Debug.Log("Set challengeType as " + newChallengeType);
    }

    /// <summary>
    /// Appends rather than replaces, so every hero setter after this call targets the new hero, and
    /// earlier heroes can no longer be reached through this builder.
    /// </summary>
    void CreateNewSavedHero()
    {
        SavedHero savedHero = new SavedHero();

        savedGame.savedHeroes.Add(savedHero);

        Debug.Log("Created new SavedHero.");
    }

    /// <summary>
    /// Each setter from here to SetSavedHeroSoulGroups writes one field of the last hero. None of
    /// them checks ranges, so health above maxHealth, or a negative count, is stored as given.
    /// </summary>
    void SetSavedHeroBaseDamage(int newBaseDamage)
    {
        GetCurrentSavedHero().baseDamage = newBaseDamage;

        Debug.Log("Set current saved hero base damage as " + newBaseDamage);
    }

    void SetSavedHeroSmallKeys(int newSmallKeys)
    {
        GetCurrentSavedHero().smallKeys = newSmallKeys;

        Debug.Log("Set current saved hero small keys as " + newSmallKeys);
    }

    void SetSavedHeroHealth(int newHealth)
    {
        GetCurrentSavedHero().health = newHealth;

        Debug.Log("Set current saved hero health as " + newHealth);
    }

    void SetSavedHeroMaxHealth(int newMaxHealth)
    {
        GetCurrentSavedHero().maxHealth = newMaxHealth;

        Debug.Log("Set current saved hero max health as " + newMaxHealth);
    }

    void SetSavedHeroKittensSacrificed(int newKittensSacrificed)
    {
        GetCurrentSavedHero().kittensSacrificed = newKittensSacrificed;

        Debug.Log("Set current saved hero kittens sacrificed as " + newKittensSacrificed);
    }

    void SetSavedHeroEventsCompleted(int newEventsCompleted)
    {
        GetCurrentSavedHero().eventsCompleted = newEventsCompleted;

        Debug.Log("Set current saved hero events completed as " + newEventsCompleted);
    }

    void SetSavedHeroCoins(int newCoins)
    {
        GetCurrentSavedHero().coins = newCoins;

        Debug.Log("Set current saved hero coins as " + newCoins);
    }

    void SetSavedHeroSouls(int newSouls)
    {
        GetCurrentSavedHero().souls = newSouls;

        Debug.Log("Set current saved hero souls as " + newSouls);
    }

    /// <summary>
    /// souls and maxSouls are set independently, and nothing clamps one to the other.
    /// </summary>
    void SetSavedHeroMaxSouls(int newMaxSouls)
    {
        GetCurrentSavedHero().maxSouls = newMaxSouls;

        Debug.Log("Set current saved hero max souls as " + newMaxSouls);
    }

    void SetSavedHeroJumps(int newJumps)
    {
        GetCurrentSavedHero().jumps = newJumps;

        Debug.Log("Set current saved hero jump as " + newJumps);
    }

    void SetSavedHeroCoinsEarned(int newCoinsEarned)
    {
        GetCurrentSavedHero().coinsEarned = newCoinsEarned;

        Debug.Log("Set current saved hero coins earned as " + newCoinsEarned);
    }

    void SetSavedHeroCoinsSpent(int newCoinsSpent)
    {
        GetCurrentSavedHero().coinsSpent = newCoinsSpent;

        Debug.Log("Set current saved hero coins spent as " + newCoinsSpent);
    }

    void SetSavedHeroEnemiesSlain(int newEnemiesSlain)
    {
        GetCurrentSavedHero().enemiesSlain = newEnemiesSlain;

        Debug.Log("Set current saved hero enemies slain as " + newEnemiesSlain);
    }

    void SetSavedHeroTreasureChestsOpened(int newTreasureChestsOpened)
    {
        GetCurrentSavedHero().treasureChestsOpened = newTreasureChestsOpened;

        Debug.Log("Set current saved hero treasure chests opened as " + newTreasureChestsOpened);
    }

    void SetSavedHeroDamageTaken(int newDamageTaken)
    {
        GetCurrentSavedHero().damageTaken = newDamageTaken;

        Debug.Log("Set current saved hero damage taken as " + newDamageTaken);
    }

    void SetSavedHeroDamageDealt(int newDamageDealt)
    {
        GetCurrentSavedHero().damageDealt = newDamageDealt;

        Debug.Log("Set current saved hero damage dealt as " + newDamageDealt);
    }

    void SetSavedHeroAttacksPerformed(int newAttacksPerformed)
    {
        GetCurrentSavedHero().attacksPerformed = newAttacksPerformed;

        Debug.Log("Set current saved hero attacks performed as " + newAttacksPerformed);
    }

    void SetSavedHeroHealthRecovered(int newHealthRecovered)
    {
        GetCurrentSavedHero().healthRecovered = newHealthRecovered;

        Debug.Log("Set current saved hero health recovered as " + newHealthRecovered);
    }

    void SetSavedHeroShieldBlocks(int newShieldBlocks)
    {
        GetCurrentSavedHero().shieldBlocks = newShieldBlocks;

        Debug.Log("Set current saved hero shield blocks as " + newShieldBlocks);
    }

    void SetSavedHeroItemsGainedFromChests(int newItemsGainedFromChests)
    {
        GetCurrentSavedHero().itemsGainedFromChests = newItemsGainedFromChests;

        Debug.Log("Set current saved hero items gained from chests as " + newItemsGainedFromChests);
    }

    void SetSavedHeroItemsPurchased(int newItemsPurchased)
    {
        GetCurrentSavedHero().itemsPurchased = newItemsPurchased;

        Debug.Log("Set current saved hero items purchased as " + newItemsPurchased);
    }

    void SetSavedHeroItemsSold(int newItemsSold)
    {
        GetCurrentSavedHero().itemsSold = newItemsSold;

        Debug.Log("Set current saved hero items sold as " + newItemsSold);
    }

    void SetSavedHeroSoulsEarned(int newSoulsEarned)
    {
        GetCurrentSavedHero().soulsEarned = newSoulsEarned;

        Debug.Log("Set current saved hero souls earned as " + newSoulsEarned);
    }

    void SetSavedHeroSoulGroupsTurnedIn(int newSoulGroupsTurnedIn)
    {
        GetCurrentSavedHero().soulGroupsTurnedIn = newSoulGroupsTurnedIn;

        Debug.Log("Set current saved hero soul groups turned in as " + newSoulGroupsTurnedIn);
    }

    void SetSavedHeroSoulGroups(int newSoulGroups)
    {
        GetCurrentSavedHero().soulGroups = newSoulGroups;

        Debug.Log("Set current saved hero soul groups as " + newSoulGroups);
    }

    /// <summary>
    /// The passive setters write into the last hero's savedPassives object. Nothing here creates
    /// that object, so it must already exist on a new SavedHero.
    /// </summary>
    void SetSavedHeroCritChance(int newCritChance)
    {
        GetCurrentSavedHero().savedPassives.critChance = newCritChance;

        Debug.Log("Set current saved hero crit chance as " + newCritChance);
    }

    void SetSavedHeroExtraCoins(int newExtraCoins)
    {
        GetCurrentSavedHero().savedPassives.extraCoins = newExtraCoins;

        Debug.Log("Set current saved hero extra coins as " + newExtraCoins);
    }

    void SetSavedHeroExtraHealthDropChance(int newExtraHealthDropChance)
    {
        GetCurrentSavedHero().savedPassives.extraHealthDropChance = newExtraHealthDropChance;

        Debug.Log("Set current saved hero extra health drop chance as " + newExtraHealthDropChance);
    }

    void SetSavedHeroExtraSouls(int newExtraSouls)
    {
        GetCurrentSavedHero().savedPassives.extraSouls = newExtraSouls;

        Debug.Log("Set current saved hero extra souls as " + newExtraSouls);
    }

    void SetSavedHeroReducedStunDuration(int newReducedStunDuration)
    {
        GetCurrentSavedHero().savedPassives.reducedStunDuration = newReducedStunDuration;

        Debug.Log("Set current saved hero reduced stun duration as " + newReducedStunDuration);
    }

    void SetSavedHeroAcidResistance(int newAcidResistance)
    {
        GetCurrentSavedHero().savedPassives.acidResistance = newAcidResistance;

        Debug.Log("Set current saved hero acid resistance as " + newAcidResistance);
    }

    void SetSavedHeroFireResistance(int newFireResistance)
    {
        GetCurrentSavedHero().savedPassives.fireResistance = newFireResistance;

        Debug.Log("Set current saved hero fire resistance as " + newFireResistance);
    }

    void SetSavedHeroLightningResistance(int newLightningResistance)
    {
        GetCurrentSavedHero().savedPassives.lightningResistance = newLightningResistance;

        Debug.Log("Set current saved hero lightning resistance as " + newLightningResistance);
    }

    void SetSavedHeroPhysicalResistance(int newPhysicalResistance)
    {
        GetCurrentSavedHero().savedPassives.physicalResistance = newPhysicalResistance;

        Debug.Log("Set current saved hero physical resistance as " + newPhysicalResistance);
    }

    void SetSavedHeroResistAll(int newResistAll)
    {
        GetCurrentSavedHero().savedPassives.resistAll = newResistAll;

        Debug.Log("Set current saved hero resist all as " + newResistAll);
    }

    void SetSavedHeroHealthRegen(int newHealthRegen)
    {
        GetCurrentSavedHero().savedPassives.healthRegen = newHealthRegen;

        Debug.Log("Set current saved hero health regen as " + newHealthRegen);
    }

    void SetSavedHeroHealthOnKill(int newHealthOnKill)
    {
        GetCurrentSavedHero().savedPassives.healthOnKill = newHealthOnKill;

        Debug.Log("Set current saved hero health on kill as " + newHealthOnKill);
    }

    /// <summary>
    /// Consumables hang off the last hero. A new SavedConsumable starts with weaponWheelSlotIndex
    /// -1 until SetSavedConsumableWeaponWheelSlotIndex changes it.
    /// </summary>
    void CreateNewSavedConsumable()
    {
        SavedConsumable savedConsumable = new SavedConsumable();

        GetCurrentSavedHero().savedConsumables.Add(savedConsumable);

        Debug.Log("Created new SavedConsumable.");
    }

    /// <summary>
    /// The type is free text, for example HealthDrop_Medium, as the SavedConsumable field comment
    /// shows, and nothing checks it against known consumable types.
    /// </summary>
    void SetSavedConsumableType(string newConsumableType)
    {
        GetCurrentSavedConsumable().consumableType = newConsumableType;

        Debug.Log("Set current saved consumable type as " + newConsumableType);
    }

    void SetSavedConsumableQuantity(int newQuantity)
    {
        GetCurrentSavedConsumable().quantity = newQuantity;

        Debug.Log("Set current saved consumable quantity as " + newQuantity);
    }

    /// <summary>
    /// isEquipped and the slot index are set by separate calls, and nothing keeps them consistent,
    /// so an unequipped consumable can still carry a slot such as 2.
    /// </summary>
    void SetSavedConsumableIsEquipped(bool newIsEquipped)
    {
        GetCurrentSavedConsumable().isEquipped = newIsEquipped;

        Debug.Log("Set current saved consumable 'is equipped' as " + newIsEquipped);
    }

    void SetSavedConsumableWeaponWheelSlotIndex(int newWeaponWheelSlotIndex)
    {
        GetCurrentSavedConsumable().weaponWheelSlotIndex = newWeaponWheelSlotIndex;

        Debug.Log("Set current saved consumable weapon wheel slot index as " + newWeaponWheelSlotIndex);
    }

    /// <summary>
    /// Creating a weapon does not move the cursor. The weapon-style setters reach this weapon only
    /// after SetCurrentFauxSavedWeaponClassType has received SAVED_WEAPON.
    /// </summary>
    void CreateNewSavedWeapon()
    {
        SavedWeapon savedWeapon = new SavedWeapon();

        GetCurrentSavedHero().savedWeapons.Add(savedWeapon);

        Debug.Log("Created new SavedWeapon.");
    }

    /// <summary>
    /// The weapon-style setters share one pattern: the cursor picks the list, and the write goes to
    /// that list's last item. With an unknown cursor the write is skipped but the message is still
    /// logged, so the log alone does not confirm that a value was stored.
    /// </summary>
    void SetSavedWeaponOrWhateverType(string newWeaponType)
    {
        switch (currentFauxSavedWeaponClassType)
        {
            case SAVED_WEAPON:
                GetCurrentSavedWeapon().weaponType = newWeaponType;
                break;
            case SAVED_SHIELD:
                GetCurrentSavedShield().weaponType = newWeaponType;
                break;
            case SAVED_HAT:
                GetCurrentSavedHat().weaponType = newWeaponType;
                break;
            case SAVED_OUTFIT:
                GetCurrentSavedOutfit().weaponType = newWeaponType;
                break;
            default:
                break;
        }

        Debug.Log("Set current saved 'weapon' type as " + newWeaponType);
    }

    void SetSavedWeaponOrWhateverEquipmentName(string newEquipmentName)
    {
        switch (currentFauxSavedWeaponClassType)
        {
            case SAVED_WEAPON:
                GetCurrentSavedWeapon().equipmentName = newEquipmentName;
                break;
            case SAVED_SHIELD:
                GetCurrentSavedShield().equipmentName = newEquipmentName;
                break;
            case SAVED_HAT:
                GetCurrentSavedHat().equipmentName = newEquipmentName;
                break;
            case SAVED_OUTFIT:
                GetCurrentSavedOutfit().equipmentName = newEquipmentName;
                break;
            default:
                break;
        }

        Debug.Log("Set current saved 'weapon' equipment name as " + newEquipmentName);
    }

    /// <summary>
    /// Rarity is a plain int with no range check.
    /// </summary>
    void SetSavedWeaponOrWhateverRarity(int newRarity)
    {
        switch (currentFauxSavedWeaponClassType)
        {
            case SAVED_WEAPON:
                GetCurrentSavedWeapon().rarity = newRarity;
                break;
            case SAVED_SHIELD:
                GetCurrentSavedShield().rarity = newRarity;
                break;
            case SAVED_HAT:
                GetCurrentSavedHat().rarity = newRarity;
                break;
            case SAVED_OUTFIT:
                GetCurrentSavedOutfit().rarity = newRarity;
                break;
            default:
                break;
        }

        Debug.Log("Set current saved 'weapon' rarity as " + newRarity);
    }

    void SetSavedWeaponOrWhateverIsEquipped(bool newIsEquipped)
    {
        switch (currentFauxSavedWeaponClassType)
        {
            case SAVED_WEAPON:
                GetCurrentSavedWeapon().isEquipped = newIsEquipped;
                break;
            case SAVED_SHIELD:
                GetCurrentSavedShield().isEquipped = newIsEquipped;
                break;
            case SAVED_HAT:
                GetCurrentSavedHat().isEquipped = newIsEquipped;
                break;
            case SAVED_OUTFIT:
                GetCurrentSavedOutfit().isEquipped = newIsEquipped;
                break;
            default:
                break;
        }

        Debug.Log("Set current saved 'weapon' 'is equipped' as " + newIsEquipped);
    }

    /// <summary>
    /// The slot index is stored as given, with no check that another item already uses that slot.
    /// </summary>
    void SetSavedWeaponOrWhateverWeaponWheelSlotIndex(int newWeaponWheelSlotIndex)
    {
        switch (currentFauxSavedWeaponClassType)
        {
            case SAVED_WEAPON:
                GetCurrentSavedWeapon().weaponWheelSlotIndex = newWeaponWheelSlotIndex;
                break;
            case SAVED_SHIELD:
                GetCurrentSavedShield().weaponWheelSlotIndex = newWeaponWheelSlotIndex;
                break;
            case SAVED_HAT:
                GetCurrentSavedHat().weaponWheelSlotIndex = newWeaponWheelSlotIndex;
                break;
            case SAVED_OUTFIT:
                GetCurrentSavedOutfit().weaponWheelSlotIndex = newWeaponWheelSlotIndex;
                break;
            default:
                break;
        }

        Debug.Log("Set current saved 'weapon' weapon wheel slot index as " + newWeaponWheelSlotIndex);
    }

    /// <summary>
    /// The attribute is created before the cursor is checked. With an unknown cursor it is
    /// discarded, yet the creation message is still logged.
    /// </summary>
    void CreateNewEquipmentAttributeForSavedWeaponOrWhatever()
    {
        EquipmentAttribute equipmentAttribute = new EquipmentAttribute();

        switch (currentFauxSavedWeaponClassType)
        {
            case SAVED_WEAPON:
                GetCurrentSavedWeapon().attributes.Add(equipmentAttribute);
                break;
            case SAVED_SHIELD:
                GetCurrentSavedShield().attributes.Add(equipmentAttribute);
                break;
            case SAVED_HAT:
                GetCurrentSavedHat().attributes.Add(equipmentAttribute);
                break;
            case SAVED_OUTFIT:
                GetCurrentSavedOutfit().attributes.Add(equipmentAttribute);
                break;
            default:
                break;
        }

        Debug.Log("Created new EquipmentAttribute for current saved 'weapon'.");
    }

    /// <summary>
    /// Casts from int without a range check, as SetChallengeType does. The cursor must still name
    /// the list the attribute was added to, or the lookup reaches a different item or returns null.
    /// </summary>
    void SetCurrentSavedWeaponOrWhateverEquipmentAttributeType(int newAttributeType)
    {
        GetCurrentSavedWeaponOrWhateverEquipmentAttribute().attributeType = (EquipmentAttributeType)newAttributeType;

        Debug.Log("Set current equipment attribute type as " + newAttributeType);
    }

    void SetCurrentSavedWeaponOrWhateverEquipmentAttributeAmount(int newAmount)
    {
        GetCurrentSavedWeaponOrWhateverEquipmentAttribute().amount = newAmount;

        Debug.Log("Set current equipment attribute amount as " + newAmount);
    }

    /// <summary>
    /// The shared weapon-style setters reach a shield added here only while the cursor is
    /// SAVED_SHIELD. SetCurrentSavedShieldTextID writes to it whatever the cursor is.
    /// </summary>
    void CreateNewSavedShield()
    {
        SavedShield savedShield = new SavedShield();

        GetCurrentSavedHero().savedShields.Add(savedShield);

        Debug.Log("Created new SavedShield.");
    }

    /// <summary>
    /// Always targets the last shield of the last hero, ignoring the cursor, and throws
    /// ArgumentOutOfRangeException if that hero has no shields.
    /// </summary>
    void SetCurrentSavedShieldTextID(string newTextID)
    {
        GetCurrentSavedShield().textID = newTextID;

        Debug.Log("Set current saved shield text ID as " + newTextID);
    }

    void CreateNewSavedHat()
    {
        SavedHat savedHat = new SavedHat();

        GetCurrentSavedHero().savedHats.Add(savedHat);

        Debug.Log("Created new SavedHat.");
    }

    /// <summary>
    /// Always targets the last hat of the last hero, ignoring the cursor.
    /// </summary>
    void SetCurrentSavedHatTextID(string newTextID)
    {
        GetCurrentSavedHat().textID = newTextID;

        Debug.Log("Set current saved hat text ID as " + newTextID);
    }


    void CreateNewSavedOutfit()
    {
        SavedOutfit savedOutfit = new SavedOutfit();

        GetCurrentSavedHero().savedOutfits.Add(savedOutfit);

        Debug.Log("Created new SavedOutfit.");
    }

    /// <summary>
    /// Always targets the last outfit of the last hero, ignoring the cursor.
    /// </summary>
    void SetCurrentSavedOutfitTextID(string newTextID)
    {
        GetCurrentSavedOutfit().textID = newTextID;

        Debug.Log("Set current saved outfit text ID as " + newTextID);
    }

    /// <summary>
    /// Appends without checking for duplicates, so the same sequence string can appear more than
    /// once.
    /// </summary>
    void AddRoomSequenceCompleted(string newRoomSequence)
    {
        savedGame.roomSequencesCompleted.Add(newRoomSequence);

        Debug.Log("Added room sequence completed: " + newRoomSequence);
    }

    /// <summary>
    /// Room numbers are kept in call order, with no sorting or de-duplication.
    /// </summary>
    void AddRoomNumberToLevelUpEnemyStats(int newRoomNumber)
    {
        savedGame.roomNumbersToLevelUpEnemyStats.Add(newRoomNumber);

        Debug.Log("Added room number to level up enemy stats: " + newRoomNumber);
    }

    /// <summary>
    /// Only stores the name; SetMonsterStats checks it later.
    /// </summary>
    void SetCurrentMonsterNameBeingProcessed(string newMonsterName)
    {
        currentMonsterNameBeingProcessed = newMonsterName;

        Debug.Log("Set current monster name being processed as " + newMonsterName);
    }

    /// <summary>
    /// The first two entries are passed to MonsterStats.SetStats in order, and any further entries
    /// are ignored. Fewer than two entries throws ArgumentOutOfRangeException, but only for a valid
    /// name, because an invalid name returns before the list is indexed.
    /// </summary>
    void SetMonsterStats(List<int> health_damage)
    {
        MonsterStats monsterStats = null;

        // Some case names differ from the field names: MrBigguns maps to biggunsStats, AcidTrap to
        // poisonTrapStats and PinwheelTrap to pinwheelStats.
        switch (currentMonsterNameBeingProcessed) {
            case "Archer":
                monsterStats = savedGame.archerStats;
                break;
            case "Conductor":
                monsterStats = savedGame.conductorStats;
                break;
            case "FireMage":
                monsterStats = savedGame.fireMageStats;
                break;
            case "Ogre":
                monsterStats = savedGame.ogreStats;
                break;
            case "Zaerie":
                monsterStats = savedGame.zaerieStats;
                break;
            case "Leaper":
                monsterStats = savedGame.leaperStats;
                break;
            case "FlailKnight":
                monsterStats = savedGame.flailKnightStats;
                break;
            case "Feeler":
                monsterStats = savedGame.feelerStats;
                break;
            case "Hydra":
                monsterStats = savedGame.hydraStats;
                break;
            case "Jazza":
                monsterStats = savedGame.jazzaStats;
                break;
            case "MrBigguns":
                monsterStats = savedGame.biggunsStats;
                break;
            case "AcidTrap":
                monsterStats = savedGame.poisonTrapStats;
                break;
            case "SpikeTrap":
                monsterStats = savedGame.spikeTrapStats;
                break;
            case "PinwheelTrap":
                monsterStats = savedGame.pinwheelStats;
                break;
            default:
                break;
        }

        // An unknown or null name leaves every stats object untouched and only logs a warning.
        if (monsterStats == null) {
            Debug.LogWarning("Monster name " + currentMonsterNameBeingProcessed + " is invalid.");
            return;
        }

        // monsterStats is the same instance that was created with the SavedGame, so writing
        // through it changes savedGame directly.
        monsterStats.SetStats(health_damage[0], health_damage[1]);

        Debug.Log("Set monster stats for " + currentMonsterNameBeingProcessed + " as " + health_damage[0] + " and " + health_damage[1]);
    }
}
