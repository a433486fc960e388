/*
 * Writes the game's save data to disk and reads it back. The first test writes each data object
 * under a file name made of a stem plus the ending that TitleEnding reads off a settings file, so
 * the name carries no SaveLoad extension. FileLoader then reads those files back through the five
 * builder objects hung on a SavedJSMessageHandler. The other tests check that a language picked in
 * a menu, options kept in PlayerPrefs, and a running dungeon each come back after a restart.
 * GameTest gives each test a fresh engine and its own data folder, so the wildcard searches here
 * see only files this test wrote.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	/// <summary>
	/// The game's own file name ending after "&lt;name&gt;.csharp", read off a settings file it writes.
	/// </summary>
	static string TitleEnding()
	{
		// The object is only a host for SettingsManager and is destroyed at the end, so the caller
		// gets the name ending and no leftover scene object.
		GameObject go = new GameObject();
		go.AddComponent<SettingsManager>().SaveSettings();
		string start = "SavedSettings." + SaveLoad.FileExtension;
		// The pattern matches the stem, the extension and then any ending. Indexing [0] throws if
		// SaveSettings wrote nothing, so a missing settings file fails the test here rather than
		// later.
		string written = Directory.GetFiles(GameSaver.GetSavePath(), start + ".*")[0];
		// The file is removed so that it can't mix with the save files the caller writes next into
		// the same folder.
		File.Delete(written);
		UnityEngine.Object.DestroyImmediate(go);
		// Returns everything after the stem and extension, including its leading dot. For example,
		// a file named SavedSettings.csharp.x gives ".x".
		return Path.GetFileName(written).Substring(start.Length);
	}

	/// <summary>
	/// The builder's GameObject stays inactive while the component is added and the handler field
	/// is set. Reactivating it afterwards runs Awake and OnEnable only once the handler already
	/// points at it. GetField finds the public field by name, so a misspelled name makes it null
	/// and throws here.
	/// </summary>
	static T Builder<T>(GameObject handler, string field) where T : MonoBehaviour
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T builder = go.AddComponent<T>();
		// The field holds the builder's GameObject, not the component, so the handler reaches the
		// builder through that object.
		typeof(SavedJSMessageHandler).GetField(field).SetValue(handler.GetComponent<SavedJSMessageHandler>(), go);
		go.SetActive(true);
		return builder;
	}

	static void BuildLegacyHandler()
	{
		// The handler stays inactive until all five builder objects are assigned. Its own start-up
		// code therefore never sees an empty builder field.
		GameObject handler = new GameObject("SavedJSMessageHandler");
		handler.SetActive(false);
		// The tag is set before activation so a lookup by tag can find the handler as soon as it
		// is live.
		handler.tag = "SavedJSMessageHandler";
		handler.AddComponent<SavedJSMessageHandler>();
		Builder<SavedGameBuilder>(handler, "savedGameBuilderObject");
		Builder<SavedChallengesBuilder>(handler, "savedChallengesBuilderObject");
		Builder<HighScoreListBuilder>(handler, "highScoreListBuilderObject");
		Builder<SavedLocalAchievementsBuilder>(handler, "savedLocalAchievementsBuilderObject");
		Builder<HeroInputBuilder>(handler, "heroInputBuilderObject");
		handler.SetActive(true);
	}

	/// <summary>
	/// Shields, hats and outfits are built through SavedShield with new(), so all three get the
	/// same fixed name suffix, rarity, equipped flag and one attribute. The loop further down
	/// checks exactly those values. The return type is SavedShield, which is why the hat and outfit
	/// calls cast the result.
	/// </summary>
	static SavedShield SavedGear<T>(string textID, EquipmentAttributeType type, int amount) where T : SavedShield, new()
	{
		T gear = new T { textID = textID, equipmentName = textID + " II", rarity = 2, isEquipped = true };
		gear.attributes.Add(new EquipmentAttribute { attributeType = type, amount = amount });
		return gear;
	}

	[Fact]
	public void J11_LegacyFilesReplayThroughTheBuilders()
	{
		// Each file below is named stem + ending. With an ending of ".x" the saved game becomes
		// SavedGame_1Player.x, with no SaveLoad extension between stem and ending.
		string ending = TitleEnding();
		string folder = GameSaver.GetSavePath() + "/";
		BuildLegacyHandler();

		// Every field gets its own distinct value, so a field that is read into the wrong slot or
		// dropped fails an assert instead of matching by accident.
		SavedGame game = new SavedGame { savedGameVersion = 1, roomsCleared = 7, timeElapsed = 321.5f, challengeType = ChallengeType.EliteChallenge };
		SavedHero hero = new SavedHero { baseDamage = 12, health = 55, maxHealth = 140, coins = 88, souls = 9, maxSouls = 30, coinsEarned = 200, coinsSpent = 112, enemiesSlain = 41, soulGroups = 2 };
		hero.savedPassives.critChance = 4;
		hero.savedPassives.healthOnKill = 3;
		hero.savedConsumables.Add(new SavedConsumable { consumableType = "HealthPotion", quantity = 3, isEquipped = false, weaponWheelSlotIndex = 2 });
		SavedWeapon axe = new SavedWeapon { weaponType = "Axe", equipmentName = "Axe III", rarity = 3, isEquipped = true, weaponWheelSlotIndex = 0 };
		axe.attributes.Add(new EquipmentAttribute { attributeType = EquipmentAttributeType.CritChance, amount = 6 });
		hero.savedWeapons.Add(axe);
		hero.savedShields.Add(SavedGear<SavedShield>("DarsonsShield", EquipmentAttributeType.FireResistance, 10));
		hero.savedHats.Add((SavedHat)SavedGear<SavedHat>("AdventurerHat", EquipmentAttributeType.MaxHealth, 15));
		hero.savedOutfits.Add((SavedOutfit)SavedGear<SavedOutfit>("Ghoulhide", EquipmentAttributeType.AcidResistance, 20));
		game.savedHeroes.Add(hero);
		game.roomSequencesCompleted.Add("KidnappingRoomSequence");
		game.roomNumbersToLevelUpEnemyStats.Add(5);
		game.hydraStats.SetStats(900, 25);
		game.pinwheelStats.SetStats(1, 14);
		// The save result is asserted only here. Later SaveFile calls are trusted to write, and
		// their reads fail if they don't.
		Assert.True(SaveLoad.SaveFile(folder + "SavedGame_1Player" + ending, game));

		// Reads back the one-player game from disk. The loader has to find the file by the
		// ending-style name written above.
		SavedGame loaded = FileLoader.GetSavedGame(1, DataLocation.Disk);
		Assert.Equal(7, loaded.roomsCleared);
		Assert.Equal(321.5f, loaded.timeElapsed);
		Assert.Equal(ChallengeType.EliteChallenge, loaded.challengeType);
		SavedHero h = Assert.Single(loaded.savedHeroes);
		// The twelve values are compared as one array in the same order they were set. A mismatch
		// shows the position of the wrong field.
		Assert.Equal(new[] { 12, 55, 140, 88, 9, 30, 200, 112, 41, 2, 4, 3 }, new[] { h.baseDamage, h.health, h.maxHealth, h.coins, h.souls, h.maxSouls, h.coinsEarned, h.coinsSpent, h.enemiesSlain, h.soulGroups, h.savedPassives.critChance, h.savedPassives.healthOnKill });
		SavedConsumable potion = Assert.Single(h.savedConsumables);
		Assert.Equal(("HealthPotion", 3, 2), (potion.consumableType, potion.quantity, potion.weaponWheelSlotIndex));
		SavedWeapon weapon = Assert.Single(h.savedWeapons);
		Assert.Equal(("Axe", "Axe III", 3, true, 0), (weapon.weaponType, weapon.equipmentName, weapon.rarity, weapon.isEquipped, weapon.weaponWheelSlotIndex));
		Assert.Equal((EquipmentAttributeType.CritChance, 6), (weapon.attributes[0].attributeType, weapon.attributes[0].amount));
		// ConvertAll gives the three lists one element type, List<SavedShield>, so one tuple array
		// can drive a single loop over all three.
		foreach (var (list, textID, type, amount) in new[] {
			(h.savedShields.ConvertAll(s => (SavedShield)s), "DarsonsShield", EquipmentAttributeType.FireResistance, 10),
			(h.savedHats.ConvertAll(s => (SavedShield)s), "AdventurerHat", EquipmentAttributeType.MaxHealth, 15),
			(h.savedOutfits.ConvertAll(s => (SavedShield)s), "Ghoulhide", EquipmentAttributeType.AcidResistance, 20) })
		{
			SavedShield gear = Assert.Single(list);
			// Rebuilds the values SavedGear set: the text ID, the text ID + " II", rarity 2 and
			// equipped.
			Assert.Equal((textID, textID + " II", 2, true), (gear.textID, gear.equipmentName, gear.rarity, gear.isEquipped));
			EquipmentAttribute attribute = Assert.Single(gear.attributes);
			Assert.Equal((type, amount), (attribute.attributeType, attribute.amount));
		}
		Assert.Equal(new[] { "KidnappingRoomSequence" }, loaded.roomSequencesCompleted);
		Assert.Equal(new[] { 5 }, loaded.roomNumbersToLevelUpEnemyStats);
		Assert.Equal((900, 25), (loaded.hydraStats.health, loaded.hydraStats.damage));
		Assert.Equal((1, 14), (loaded.pinwheelStats.health, loaded.pinwheelStats.damage));

		SavedChallenges challenges = new SavedChallenges();
		challenges.savedChallenges.Add(new SavedChallenge { challengeType = ChallengeType.DoubleSpeedChallenge, timeAchieved = 1234.5, highestRoomReached = 9 });
		SaveLoad.SaveFile(folder + "Challenges" + ending, challenges);
		SavedChallenge challenge = Assert.Single(FileLoader.GetSavedChallenges(DataLocation.Disk).savedChallenges);
		Assert.Equal((ChallengeType.DoubleSpeedChallenge, 1234.5, 9), (challenge.challengeType, challenge.timeAchieved, challenge.highestRoomReached));

		HighScoreList scores = new HighScoreList { kittensSacrificed = 2 };
		DateTime when = new DateTime(2016, 3, 4, 5, 6, 7);
		HighScore score = new HighScore { dateTime = when };
		// Takes every int field of HighScore through reflection and numbers them 1, 2, 3 and so
		// on. Each counter gets a distinct value, and any int field added later is covered without
		// changing the test.
		FieldInfo[] counts = Array.FindAll(typeof(HighScore).GetFields(), f => f.FieldType == typeof(int));
		for (int i = 0; i < counts.Length; i++)
			counts[i].SetValue(score, i + 1);
		scores.highScores.Add(score);
		SaveLoad.SaveFile(folder + "HighScoreList_KittensSacrificed_2" + ending, scores);
		HighScoreList scoresLoaded = FileLoader.GetHighScoreList(2, DataLocation.Disk);
		HighScore s = Assert.Single(scoresLoaded.highScores);
		Assert.Equal(2, scoresLoaded.kittensSacrificed);
		// Compares the boxed values field by field in the same reflection order. A swap between
		// two counters shows up as a mismatch.
		Assert.Equal(Array.ConvertAll(counts, f => f.GetValue(score)), Array.ConvertAll(counts, f => f.GetValue(s)));
		// The date is checked on its own because the int-field sweep above leaves it out.
		Assert.Equal(when, s.dateTime);

		SavedLocalAchievements achievements = new SavedLocalAchievements();
		achievements.earnedAchievements.Add(new SavedLocalAchievement { title = "HydraSlain", timeAchieved = 99.25 });
		SaveLoad.SaveFile(folder + "LocalAchievements" + ending, achievements);
		// Achievements are read with no player number or data location, unlike the other loaders.
		SavedLocalAchievement achievement = Assert.Single(FileLoader.GetSavedLocalAchievements().earnedAchievements);
		Assert.Equal(("HydraSlain", 99.25), (achievement.title, achievement.timeAchieved));

		HeroInput input = new HeroInput { playerInputType = LocalCoopSetupInputType.Xbox, invertDPadYAxis = true, invertThumbstickXAxis = true };
		// n numbers the HeroInputOption fields in the order reflection returns them. n++ comes
		// after its use in the string, so the first field gets KeyCode.A and "Button0", the second
		// KeyCode.B and "Button1", and so on.
		int n = 0;
		foreach (FieldInfo f in typeof(HeroInput).GetFields())
			if (f.FieldType == typeof(HeroInputOption))
				f.SetValue(input, new HeroInputOption { keyboardKeyCode = KeyCode.A + n, gamepadButtonString = "Button" + n++ });
		SaveLoad.SaveFile(folder + "HeroInput_Player1" + ending, input);
		// The Hero sits on an inactive object, so its start-up code does not run. GetHeroInput
		// only receives it to know which player's file to read.
		GameObject heroObject = new GameObject("Hero");
		heroObject.SetActive(false);
		HeroInput inputLoaded = FileLoader.GetHeroInput(heroObject.AddComponent<Hero>());
		// moveUp got index 0, jump index 4 and showWeaponWheel index 16 in the reflection order
		// used when the options were filled.
		Assert.Equal((KeyCode.A, "Button0"), (inputLoaded.moveUp.keyboardKeyCode, inputLoaded.moveUp.gamepadButtonString));
		Assert.Equal((KeyCode.A + 4, "Button4"), (inputLoaded.jump.keyboardKeyCode, inputLoaded.jump.gamepadButtonString));
		Assert.Equal((KeyCode.A + 16, "Button16"), (inputLoaded.showWeaponWheel.keyboardKeyCode, inputLoaded.showWeaponWheel.gamepadButtonString));
		Assert.Equal(LocalCoopSetupInputType.Xbox, inputLoaded.playerInputType);
		// Only the two axes set to true above may come back true. The other two must keep their
		// default.
		Assert.Equal(new[] { false, true, true, false }, new[] { inputLoaded.invertDPadXAxis, inputLoaded.invertDPadYAxis, inputLoaded.invertThumbstickXAxis, inputLoaded.invertThumbstickYAxis });
	}

	static void StartTitle()
	{
		// The dungeon name matches the scene J12 waits for after the title scene is loaded.
		EngineHost.RegisterScene("Title", TitleScene.Build);
		EngineHost.RegisterScene("Dungeon-Day14", () => Rig.BuildDungeon());
		EngineHost.LoadScene("Title");
	}

	[Fact]
	public void J12_LanguagePickedInTheDungeonIsSavedAndReadOnTheNextStart()
	{
		// With German as the system language, the first start is expected to pick German. The
		// finally block puts English back for the tests that follow.
		Application.systemLanguage = SystemLanguage.German;
		try
		{
			StartTitle();
			Assert.Equal(Language.German, SettingsManager.Global.savedSettings.language);
			// Frames run for at most 1200 steps until the dungeon scene is loaded. If it never
			// loads, the loop just ends and the menu step below fails.
			for (int i = 0; i < 1200 && Application.loadedLevelName != "Dungeon-Day14"; i++)
				EngineHost.Frame();
			MassiveGui gui = MenuTests.Reveal(Hero.GetHero()).ui.massiveGui;
			MenuTests.Confirm(gui, gui.languagesCat.items.Find(i => i.languageToUse == Language.English));

			// After Restart the language can no longer come from a live object. Reading English
			// while the system language is still German shows that the value came from the saved
			// settings.
			Restart();
			StartTitle();
			Assert.Equal(Language.English, SettingsManager.Global.savedSettings.language);
		}
		finally
		{
			Application.systemLanguage = SystemLanguage.English;
		}
	}

	[Fact]
	public void J13_OptionsSavedToPlayerPrefsSurviveARestartWithoutAQuit()
	{
		// Each of the three options is set through the game's own setter. The test relies on each
		// setter storing its value in PlayerPrefs at once, because no quit hook runs before the
		// reset.
		FpsManager.SetTargetFps(30);
		DevHelper.ToggleXInputPlayerPref();
		GameObject go = new GameObject("AutomaticDeviceSelectionManager");
		go.AddComponent<AutomaticDeviceSelectionManager>().SettingValue = -1;

		// The process ends without OnApplicationQuit: only what SavePlayerPrefs wrote is there.
		EngineHost.Reset();
		EngineHost.SetDataPath(dataFolder);
		// The frame rate is zeroed first, so the 30 checked below has to come from the new
		// FpsManager reading its pref.
		Application.targetFrameRate = 0;
		new GameObject("FpsManager").AddComponent<FpsManager>();
		new GameObject("AutomaticDeviceSelectionManager").AddComponent<AutomaticDeviceSelectionManager>();
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(-1, AutomaticDeviceSelectionManager.Global.SettingValue);
		Assert.Equal(1, PlayerPrefs.GetInt("EnableXInput"));
	}

	/// <summary>
	/// T is only known to be a Component, so textID is set through reflection. The
	/// EquipmentAttributes name ID is set to the same text ID.
	/// </summary>
	static T Gear<T>(string textID) where T : Component
	{
		T gear = Rig.Script<T>(textID);
		typeof(T).GetField("textID").SetValue(gear, textID);
		gear.gameObject.AddComponent<EquipmentAttributes>().stringIDForName = textID;
		return gear;
	}

	/// <summary>
	/// Scene parts the save and load reach that the shared rig leaves out: the hero's starting gear
	/// (a second item, a shield, an outfit, attributes on each), the weapon wheel, the loaded notice,
	/// and the first room with its small key and two locked blocks.
	/// </summary>
	static Hero BuildDungeonForSaves()
	{
		Hero hero = Rig.BuildDungeon();
		// The first inventory item gets an attribute ID, which the save is expected to carry as
		// stringIDForName on the saved weapon.
		hero.inventory.items[0].gameObject.AddComponent<EquipmentAttributes>().stringIDForName = "Weapon_Axe_10";
		HealthPotion potion = Rig.Script<HealthPotion>("HealthPotion");
		potion.quantity = 2;
		hero.inventory.items.Add(potion);
		// The EquipmentManager is linked both ways, hero to manager and manager to hero, and it
		// holds the one shield and the one outfit that are also set as the hero's worn gear.
		hero.em = hero.gameObject.AddComponent<EquipmentManager>();
		hero.em.hero = hero;
		hero.shield = Gear<Shield>("DefaultShield");
		hero.em.shields.Add(hero.shield);
		hero.outfit = Gear<Outfit>("AdventurerOutfit");
		hero.em.outfits.Add(hero.outfit);

		WeaponWheel wheel = Rig.Script<WeaponWheel>("WeaponWheel");
		wheel.hero = hero;
		wheel.wheel = new GameObject("Wheel");
		// Eight empty slots are made. Only slot 3 is tied to the potion, which is why the saved
		// consumable's wheel index is expected to be 3.
		for (int i = 0; i < 8; i++)
		{
			WeaponWheelSlot slot = Rig.Script<WeaponWheelSlot>("Slot" + i);
			slot.weaponWheel = wheel;
			wheel.slots.Add(slot);
		}
		wheel.slots[3].correspondingInventoryItem = potion;
		wheel.gameObject.SetActive(true);
		hero.ui.weaponWheel = wheel;
		// The notice starts inactive, so finding it active after the resume shows that loading
		// succeeded.
		hero.ui.savedGameLoadedOkay = new GameObject("SavedGameLoadedOkay");
		hero.ui.savedGameLoadedOkay.SetActive(false);

		hero.levelCreator.roomsCreated.Add(Rig.WithoutRoom(hero));
		new GameObject("SmallKey").tag = "SmallKey";
		// Each locked block sits under its own door object with a collider, and its trigger is
		// disabled before activation.
		for (int i = 0; i < 2; i++)
		{
			GameObject door = new GameObject("LockedDoor" + i);
			LockedBlockTrigger trigger = Rig.Script<LockedBlockTrigger>("LockedBlockTrigger", "LockedBlock");
			trigger.transform.parent = door.transform;
			trigger.gameObject.AddComponent<BoxCollider2D>();
			trigger.enabled = false;
			trigger.gameObject.SetActive(true);
		}
		// One frame lets the new components run their start-up code before the test changes state.
		EngineHost.Frame();
		return hero;
	}

	[Fact]
	public void J10_RunIsSavedAndResumed()
	{
		Hero hero = BuildDungeonForSaves();
		// These values differ from the fresh build, so seeing them after the restart shows they
		// came from the save.
		hero.health = 37;
		hero.coins = 120;
		hero.souls = 6;
		hero.passives.critChance = 5;
		hero.levelCreator.hydraStats.SetStats(800, 30);
		GameInfo.global.roomSequencesCompleted.Add("VialsRoomSequence");
		string pattern = "SavedGame_1Player." + SaveLoad.FileExtension + ".*";
		// The flag event's banner is carried first; it is not saved, the items after it are.
		hero.inventory.items.Insert(0, Rig.Script<FlagBanner>("FlagBanner"));

		// While the cheat lines are shown, SaveGame must write no file. Hiding them lets the
		// second call write exactly one file.
		hero.ui.devConsole.cheatLines.gameObject.SetActive(true);
		GameSaver.global.SaveGame();
		Assert.Empty(Directory.GetFiles(dataFolder, pattern));
		hero.ui.devConsole.cheatLines.gameObject.SetActive(false);
		GameSaver.global.SaveGame();
		Assert.Single(Directory.GetFiles(dataFolder, pattern));
		SavedHero saved = FileLoader.GetSavedGame(1, DataLocation.Disk).savedHeroes[0];
		// The banner was inserted at index 0, yet the first saved weapon must be the axe, so
		// anything carried before it is skipped.
		Assert.Equal(("Axe", true, "Weapon_Axe_10"), (saved.savedWeapons[0].weaponType, saved.savedWeapons[0].isEquipped, saved.savedWeapons[0].stringIDForName));
		Assert.Equal(("HealthPotion", 2, 3), (saved.savedConsumables[0].consumableType, saved.savedConsumables[0].quantity, saved.savedConsumables[0].weaponWheelSlotIndex));
		Assert.Equal(("DefaultShield", true), (saved.savedShields[0].textID, saved.savedShields[0].isEquipped));
		Assert.Equal(("AdventurerOutfit", true), (saved.savedOutfits[0].textID, saved.savedOutfits[0].isEquipped));

		Restart();
		hero = BuildDungeonForSaves();
		// Revealing the room is the step after which the test expects the saved run to be applied.
		hero.levelCreator.RevealRoom();
		Assert.True(hero.ui.savedGameLoadedOkay.activeSelf);
		Assert.Equal((37, 120, 6, 5), (hero.health, hero.coins, hero.souls, hero.passives.critChance));
		Assert.Equal((800, 30), (hero.levelCreator.hydraStats.health, hero.levelCreator.hydraStats.damage));
		Assert.Contains("VialsRoomSequence", GameInfo.global.roomSequencesCompleted);

		string save = Directory.GetFiles(dataFolder, pattern)[0];
		// The copy drops the extension from the name, so a legacy-style file stands next to the
		// current one. The wildcard check afterwards requires DeleteSavedGameFile to remove both.
		File.Copy(save, save.Replace("." + SaveLoad.FileExtension + ".", "."));
		GameSaver.DeleteSavedGameFile(1);
		Assert.Empty(Directory.GetFiles(dataFolder, "SavedGame_*"));
	}
}
