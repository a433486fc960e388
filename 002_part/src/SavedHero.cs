/*
 * Serializable snapshot of one hero: current status, lifetime counters and inventory. Every number
 * starts at zero and every list empty but non-null. A new instance is therefore a blank save that
 * items can be added to without null checks.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SavedHero
{
	////Status
	public int baseDamage = 0;
	public int smallKeys = 0;
	public int health = 0;
	public int maxHealth = 0;

	////Stats
	public int kittensSacrificed = 0;
	public int eventsCompleted = 0;
	public int coins = 0;
	public int souls = 0;
	public int maxSouls = 0;
	public int jumps = 0;
	public int coinsEarned = 0;
	public int coinsSpent = 0;
	public int enemiesSlain = 0;
	public int treasureChestsOpened = 0;
	public int damageTaken = 0;
	public int damageDealt = 0;
	public int attacksPerformed = 0;
	public int healthRecovered = 0;
	public int shieldBlocks = 0;
	public int itemsGainedFromChests = 0;
	public int itemsPurchased = 0;
	public int itemsSold = 0;
	public int soulsEarned = 0;
	public int soulGroupsTurnedIn = 0;
	public int soulGroups = 0;

	////Inventory
	public SavedPassives savedPassives = new SavedPassives(); ////Never had a reason to make this a List since it has a fixed size anyway
	/// <summary>
	/// Each equipment kind has its own list; hats and outfits reuse SavedShield's fields through
	/// inheritance.
	/// </summary>
	public List<SavedConsumable> savedConsumables = new List<SavedConsumable>();
	public List<SavedWeapon> savedWeapons = new List<SavedWeapon>();
	public List<SavedShield> savedShields = new List<SavedShield>();
	public List<SavedHat> savedHats = new List<SavedHat>();
	public List<SavedOutfit> savedOutfits = new List<SavedOutfit>();
	
}
