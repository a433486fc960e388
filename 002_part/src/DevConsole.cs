using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Developer cheats. The console window opens and closes with the DevConsole action; while it is
/// open the pause menu ignores input. Every cheat used is listed in cheatLines and shows it, and a
/// visible cheatLines keeps the run from saving its game, challenges, scores and achievements.
/// </summary>
public class DevConsole : MonoBehaviour
{
	public static DevConsole Global;

	public Hero hero;
	public GameObject window;
	public GUIText cheatLines;

	public int monstersToSpawn;
	public int forcedItemRarity;
	public bool forceShrines;
	public bool forceElites;
	public bool tankyMonsters;

	public bool spawnChestWithShield;
	public bool spawnChestWithKatana;
	public bool spawnChestWithIceWand;
	public bool spawnChestWithAxe;
	public bool spawnChestWithEmeraldDagger;
	public bool spawnChestWithFlamethrower;
	public bool spawnChestWithGrenades;
	public bool spawnChestWithRocketLauncher;
	public bool spawnChestWithClub;
	public bool spawnChestWithConsumable;
	public bool spawnChestWithHeadgear;
	public bool spawnChestWithOutfit;

	/// <summary>
	/// Rarity every chest item is rolled at (0 for none); the menu sets it directly, so setting it
	/// counts as a cheat here.
	/// </summary>
	public int forceItemRarity
	{
		get { return forcedItemRarity; }
		set
		{
			forcedItemRarity = value;
			AddCheatLine("Item rarity set to " + value);
		}
	}

	public void Awake()
	{
		Global = GetComponent<DevConsole>();
	}

	public void Update()
	{
		if (HeroInput.GetActionDown(MimAction.DevConsole, GetHero()))
		{
			window.SetActive(!window.activeSelf);
		}
	}

	public bool IsOpen()
	{
		return window.activeSelf;
	}

	/// <summary>
	/// Adds a line naming the cheat and shows the list.
	/// </summary>
	public void AddCheatLine(string line)
	{
		cheatLines.text = string.IsNullOrEmpty(cheatLines.text) ? line : cheatLines.text + "\n" + line;
		cheatLines.gameObject.SetActive(true);
	}

	public void SetMonsterDensity(int density)
	{
		monstersToSpawn = density;
		AddCheatLine("Monster Density: " + density);
	}

	public void SetRoomCTF()
	{
		SetNextRoom(GetHero().ui.prefabMaster.ctfRoom.GetComponent<LevelCreatorRoom>());
		AddCheatLine("Set Room CTF");
	}

	public void SetRoomZaeries()
	{
		SetNextRoom(GetHero().ui.prefabMaster.attackOfTheZaeriesRoom);
		AddCheatLine("Set Room Zaeries");
	}

	public void SetRoomJazza()
	{
		SetNextRoom(GetHero().ui.prefabMaster.jazzaRoom.GetComponent<LevelCreatorRoom>());
		AddCheatLine("Set Room Jazza");
	}

	public void SetRoomHydra()
	{
		SetNextRoom(GetHero().ui.prefabMaster.hydraLairRoom.GetComponent<LevelCreatorRoom>());
		AddCheatLine("Set Room Hydra");
	}

	public void SetRoomKidnapping(Hero newHero)
	{
		hero = newHero;
		SetNextRoom(hero.ui.prefabMaster.kidnappingRoom);
		AddCheatLine("Set Room Kidnapping");
	}

	/// <summary>
	/// The current room's way forward (the passage not leading back to a built room) now leads to
	/// the given room.
	/// </summary>
	public void SetNextRoom(LevelCreatorRoom room)
	{
		foreach (LevelCreatorPassage passage in GetForwardPassages())
		{
			passage.nextRoom = room;
		}
	}

	public List<LevelCreatorPassage> GetForwardPassages()
	{
		List<LevelCreatorPassage> forwardPassages = new List<LevelCreatorPassage>();
		foreach (LevelCreatorPassage passage in GetHero().levelCreator.CurrentRoom.passages)
		{
			if (passage.nextLevelContainer == null)
			{
				forwardPassages.Add(passage);
			}
		}
		return forwardPassages;
	}

	/// <summary>
	/// Puts the heroes at the way forward, ready to walk into the next room.
	/// </summary>
	public void SkipRoom()
	{
		List<LevelCreatorPassage> forwardPassages = GetForwardPassages();
		if (forwardPassages.Count > 0)
		{
			foreach (Hero h in GetHero().ui.gameInfo.heroes)
			{
				h.transform.position = forwardPassages[0].fadeToBlack.transform.position;
			}
		}
		AddCheatLine("Skip Room");
	}

	/// <summary>
	/// +10 max health and full health for every hero, as a sacrificed kitten gives.
	/// </summary>
	public void MaxHealthUp()
	{
		foreach (Hero h in GetHero().ui.gameInfo.heroes)
		{
			h.maxHealth += 10;
			h.health = h.maxHealth;
		}
		AddCheatLine("Max Health Up");
	}

	public void MaxSouls()
	{
		foreach (Hero h in GetHero().ui.gameInfo.heroes)
		{
			h.souls = h.maxSouls;
			HeroCollectablesText.UpdateSoulText(h);
		}
		AddCheatLine("Max Souls");
	}

	public void SpawnChestWithClub()
	{
		ClearChestFlags();
		spawnChestWithClub = true;
		SpawnChest("Spawn Chest With Club");
	}

	public void SpawnChestWithAxe()
	{
		ClearChestFlags();
		spawnChestWithAxe = true;
		SpawnChest("Spawn Chest With Axe");
	}

	public void SpawnChestWithShield()
	{
		ClearChestFlags();
		spawnChestWithShield = true;
		SpawnChest("Spawn Chest With Shield");
	}

	public void SpawnChestWithOutfit()
	{
		ClearChestFlags();
		spawnChestWithOutfit = true;
		SpawnChest("Spawn Chest With Outfit");
	}

	public void SpawnChestWithHeadgear()
	{
		ClearChestFlags();
		spawnChestWithHeadgear = true;
		SpawnChest("Spawn Chest With Headgear");
	}

	public void ClearChestFlags()
	{
		spawnChestWithShield = false;
		spawnChestWithKatana = false;
		spawnChestWithIceWand = false;
		spawnChestWithAxe = false;
		spawnChestWithEmeraldDagger = false;
		spawnChestWithFlamethrower = false;
		spawnChestWithGrenades = false;
		spawnChestWithRocketLauncher = false;
		spawnChestWithClub = false;
		spawnChestWithConsumable = false;
		spawnChestWithHeadgear = false;
		spawnChestWithOutfit = false;
	}

	/// <summary>
	/// A chest appears two units in front of the hero. The flag stays set, so later chests hold
	/// the same kind of item until another chest cheat is used.
	/// </summary>
	public void SpawnChest(string line)
	{
		Hero h = GetHero();
		float facing = (h.transform.localScale.x < 0f) ? -1f : 1f;
		GameObject chest = (GameObject)Instantiate(h.ui.prefabMaster.treasureChest, h.transform.position + new Vector3(2f * facing, 0f, 0f), Quaternion.identity);
		h.levelCreator.AddToCurrentLevel(chest);
		chest.GetComponent<TreasureChest>().Init(h);
		AddCheatLine(line);
	}

	/// <summary>
	/// One of every weapon, rolled at forceItemRarity when set.
	/// </summary>
	public void GiveAllWeapons()
	{
		Hero h = GetHero();
		PrefabMaster prefabMaster = h.ui.prefabMaster;
		List<GameObject> weaponPrefabs = new List<GameObject>();
		weaponPrefabs.Add(prefabMaster.axe);
		weaponPrefabs.Add(prefabMaster.katana);
		weaponPrefabs.Add(prefabMaster.spikedClub);
		weaponPrefabs.Add(prefabMaster.emeraldDagger);
		weaponPrefabs.Add(prefabMaster.flamethrower);
		weaponPrefabs.Add(prefabMaster.iceWand);
		weaponPrefabs.Add(prefabMaster.baseballGrenade);
		weaponPrefabs.Add(prefabMaster.rocketLauncher);
		foreach (GameObject weaponPrefab in weaponPrefabs)
		{
			GameObject weapon = (GameObject)Instantiate(weaponPrefab, h.transform.position, Quaternion.identity);
			EquipmentAttributes equipmentAttributes = weapon.GetComponent<EquipmentAttributes>();
			if (equipmentAttributes != null)
			{
				equipmentAttributes.AssignRandomAttributes(forceItemRarity, h);
			}
			h.inventory.AddItemToInventory(weapon.GetComponent<InventoryItem>());
		}
		AddCheatLine("Give All Weapons");
	}

	public Hero GetHero()
	{
		if (hero == null)
		{
			hero = Hero.GetHero();
		}
		return hero;
	}
}
