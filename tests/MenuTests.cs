/*
 * Drives the title menu and the in-game pause menu with key presses against a dungeon built by
 * Rig, and checks what each choice changes: time scale, requested scene, language strings, volume,
 * display and content settings, and punishments. It also checks which of these survive Restart
 * through PlayerPrefs and saved settings. Dungeon and Reveal give a hero with an empty room and
 * the black overlay lifted. ItemWith and CategoryOf find an item and its page, GoTo walks the menu
 * to it as a player would, and Confirm adds the final Return. Tests that change files or global
 * engine settings undo them in finally blocks.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
	/// <summary>
	/// BuildTitleMenu gives this colour to the menu, and J2 expects the highlighted option's text
	/// to take it.
	/// </summary>
	static readonly Color Highlight = new Color(1f, 0.8f, 0f, 1f);

	static T Hidden<T>() where T : Component
	{
		// The object is neither tagged nor listed in a scene, so it stays inactive and the
		// component's Awake does not run; tests use it only as a filled field value.
		return Rig.Script<T>(typeof(T).Name);
	}

	/// <summary>
	/// The overlay is lifted as RevealRoom does.
	/// </summary>
	static Hero Dungeon()
	{
		return Reveal(Rig.BuildDungeon());
	}

	/// <summary>
	/// Order matters: the room is replaced before a frame runs, and the overlay is hidden only
	/// after that frame, then 0.6 s of game time passes so tests start with the screen uncovered.
	/// </summary>
	internal static Hero Reveal(Hero hero)
	{
		Rig.WithoutRoom(hero);
		EngineHost.Frame();
		hero.ui.bigBlackScreenOverlay.HideOverlay(hero);
		EngineHost.RunFor(0.6f);
		return hero;
	}

	static MassiveGuiCategory CategoryOf(MassiveGui gui, MassiveGuiPanelItem item)
	{
		// Returns the first category whose list holds the item, or null when none does.
		return gui.categories.Find(c => c.items.Contains(item));
	}

	static MassiveGuiPanelItem ItemWith(MassiveGui gui, MassiveGuiPanelItemAction action)
	{
		// Categories are searched in list order and the first match wins; null means no page has
		// an item with that action.
		foreach (MassiveGuiCategory c in gui.categories)
		{
			MassiveGuiPanelItem item = c.items.Find(i => i.action == action);
			if (item != null) return item;
		}
		return null;
	}

	static void Select(MassiveGui gui, MassiveGuiPanelItem item)
	{
		// The press count is capped at the page's item count so the loop always ends; if the item
		// is still not selected after that many presses, the assertion fails. Example: with the
		// selection on item 0 and the target at index 2, two presses reach it.
		for (int i = 0; i < gui.currentCategory.items.Count && gui.currentCategory.selectedItem != item; i++)
			Press(KeyCode.DownArrow);
		Assert.Same(item, gui.currentCategory.selectedItem);
	}

	/// <summary>
	/// Opens the pause menu (or climbs back to its main page), then walks down to the item's page
	/// and selects it, as a player would.
	/// </summary>
	static void GoTo(MassiveGui gui, MassiveGuiPanelItem item)
	{
		// Opening takes time to show, so 0.4 s is run before navigating; J18 shows the menu is
		// visible after that wait.
		if (!gui.IsVisible)
		{
			Press(KeyCode.Escape);
			EngineHost.RunFor(0.4f);
		}
		// Each Escape climbs one level, as J18 shows going from the options page back to the main
		// page.
		while (gui.currentCategory != gui.mainCat)
			Press(KeyCode.Escape);
		System.Collections.Generic.List<MassiveGuiCategory> path = new System.Collections.Generic.List<MassiveGuiCategory>();
		// Walks up parentCategory from the item's page to the main page, inserting at the front so
		// the list runs from the top down. Example: an item on weaponsCat, whose parent is
		// inventoryCat, yields [inventoryCat, weaponsCat].
		for (MassiveGuiCategory c = CategoryOf(gui, item); c != gui.mainCat; c = c.parentCategory)
			path.Insert(0, c);
		foreach (MassiveGuiCategory next in path)
		{
			// The entry that opens the next page is the item whose categoryToActivate is that
			// page; Return enters it, and the assertion stops the walk if it did not.
			Select(gui, gui.currentCategory.items.Find(i => i.categoryToActivate == next));
			Press(KeyCode.Return);
			Assert.Same(next, gui.currentCategory);
		}
		Select(gui, item);
	}

	internal static void Confirm(MassiveGui gui, MassiveGuiPanelItem item)
	{
		GoTo(gui, item);
		Press(KeyCode.Return);
	}

	static void BuildTitleMenu()
	{
		// The object stays inactive while its fields are wired and is activated at the end, so
		// TitleMenu wakes with options, sounds and colour already set.
		GameObject go = new GameObject("TitleMenu");
		go.SetActive(false);
		TitleMenu menu = go.AddComponent<TitleMenu>();
		menu.highlightSound = go.AddComponent<AudioSource>();
		menu.confirmSound = go.AddComponent<AudioSource>();
		menu.highlightColor = Highlight;
		string[] texts = { "START", "OPTIONS", "EXIT" };
		menu.menuOptions = new MenuOption[texts.Length];
		for (int i = 0; i < texts.Length; i++)
		{
			GameObject optionObj = new GameObject(texts[i]);
			optionObj.AddComponent<GUIText>().text = texts[i];
			MenuOption option = optionObj.AddComponent<MenuOption>();
			option.normalText = texts[i];
			option.numberInArray = i;
			menu.menuOptions[i] = option;
		}
		// START starts highlighted, which is why its text first reads "<> START <>".
		menu.highlightedMenuOption = menu.menuOptions[0];
		go.SetActive(true);
	}

	[Fact]
	public void J2_TitleMenuMovesTheHighlightStartLoadsSceneOneExitQuits()
	{
		EngineHost.RegisterScene("Title", BuildTitleMenu);
		EngineHost.RegisterScene("FirstLevel", () => { });
		EngineHost.LoadScene("Title");
		EngineHost.Frame();
		TitleMenu menu = Object.FindObjectOfType<TitleMenu>();
		GUIText start = menu.menuOptions[0].GetComponent<GUIText>();
		Assert.Equal("<> START <>", start.text);

		// S and DownArrow both step down; the test expects the highlight on EXIT after these three
		// presses, with START back to plain text, then on START again after W and UpArrow, in the
		// highlight colour.
		Press(KeyCode.S);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Assert.Equal("EXIT", menu.highlightedMenuOption.normalText);
		Assert.Equal("START", start.text);
		Press(KeyCode.W);
		Press(KeyCode.UpArrow);
		Assert.Equal("<> START <>", start.text);
		Assert.Equal(Highlight, start.color);

		// Return on START requests FirstLevel, and the title menu no longer exists after the
		// switch.
		Press(KeyCode.Return);
		Assert.Equal("FirstLevel", Application.loadedLevelName);
		Assert.Null(Object.FindObjectOfType<TitleMenu>());

		EngineHost.LoadScene("Title");
		// The wheel is held at a negative value for one frame and then cleared; the test expects
		// that step together with S to reach EXIT, where Return requests quitting.
		EngineHost.SetAxis("Mouse ScrollWheel", -0.1f);
		EngineHost.Frame();
		EngineHost.SetAxis("Mouse ScrollWheel", 0f);
		Press(KeyCode.S);
		Press(KeyCode.Return);
		Assert.True(EngineHost.quitRequested);
	}

	[Fact]
	public void J18_PauseMenuOpensPausedNavigatesConfirmsClimbsAndResumes()
	{
		Hero hero = Dungeon();
		MassiveGui gui = hero.ui.massiveGui;
		Assert.Contains(gui.inventoryCat, gui.categories);
		Assert.Same(gui.inventoryCat, gui.weaponsCat.parentCategory);
		Assert.False(gui.IsVisible);

		// The menu needs 0.4 s to become visible, but the game is paused at once with a time scale
		// of 0.
		Press(KeyCode.Escape);
		EngineHost.RunFor(0.4f);
		Assert.True(gui.IsVisible);
		Assert.Equal(0f, Time.timeScale);
		Assert.Same(gui.mainCat, gui.currentCategory);
		var items = gui.mainCat.items;
		Assert.Same(items[0], gui.mainCat.selectedItem);
		Press(KeyCode.S);
		Assert.Same(items[1], gui.mainCat.selectedItem);
		// From items[1], W steps back to items[0] and UpArrow wraps to the last item; the
		// DownArrow after it wraps back to items[0].
		Press(KeyCode.W);
		Press(KeyCode.UpArrow);
		Assert.Same(items[items.Count - 1], gui.mainCat.selectedItem);
		Press(KeyCode.DownArrow);

		MassiveGuiCategory options = items[0].categoryToActivate;
		Press(KeyCode.Return);
		Assert.Same(options, gui.currentCategory);
		Assert.Equal(options.categoryName, gui.titleText.text);
		// Escape on a sub-page only climbs to the main page and leaves the menu open; a second
		// Escape on the main page closes it.
		Press(KeyCode.Escape);
		Assert.Same(gui.mainCat, gui.currentCategory);
		Assert.True(gui.IsVisible);

		Press(KeyCode.Escape);
		// Time resumes as soon as the menu closes, but the menu takes 0.4 s to hide.
		Assert.Equal(1f, Time.timeScale);
		EngineHost.RunFor(0.4f);
		Assert.False(gui.IsVisible);
	}

	[Fact]
	public void J4_NewGameAndQuickRestartDeleteTheRunSaveAndReloadTheDungeon()
	{
		// The dungeon is registered as a scene so New Game and Quick Restart can reload it by
		// name.
		EngineHost.RegisterScene("Dungeon-Day14", () => Rig.BuildDungeon());
		EngineHost.LoadScene("Dungeon-Day14");
		Hero hero = Reveal(Hero.GetHero());
		SettingsManager.Global.SaveSettings();
		string settingsFile = Path.GetFileName(Directory.GetFiles(GameSaver.GetSavePath(), "SavedSettings.*")[0]);
		// A copy of the settings file under the run-save name serves as the save to delete; the
		// Substring keeps the extension, so for example SavedSettings.dat would become
		// SavedGame_1Player.dat.
		File.Copy(Path.Combine(GameSaver.GetSavePath(), settingsFile), Path.Combine(GameSaver.GetSavePath(), "SavedGame_1Player" + settingsFile.Substring("SavedSettings".Length)));
		Assert.Single(Directory.GetFiles(GameSaver.GetSavePath(), "SavedGame_1Player.*"));

		Confirm(hero.ui.massiveGui, ItemWith(hero.ui.massiveGui, MassiveGuiPanelItemAction.CreateNewGame));
		// The save is gone right after confirming and time runs again, but the reload is requested
		// only after 0.6 s, and it brings a new Hero.
		Assert.Empty(Directory.GetFiles(GameSaver.GetSavePath(), "SavedGame_1Player.*"));
		Assert.Equal(1f, Time.timeScale);
		EngineHost.RunFor(0.6f);
		Assert.Equal("Dungeon-Day14", EngineHost.lastRequestedScene);
		Assert.NotSame(hero, Hero.GetHero());

		hero = Hero.GetHero();
		Rig.WithoutRoom(hero);
		EngineHost.Frame();
		YouHaveDied death = hero.ui.youHaveDied;
		death.hero = hero;
		// The death screen is set straight to phase 3, in which E is expected to restart; the
		// reload leaves an object tagged QUICK_RESTART that carries a QuickRestart.
		death.phase = 3;
		death.gameObject.SetActive(true);
		Press(KeyCode.E);
		EngineHost.RunFor(0.6f);
		Assert.NotSame(hero, Hero.GetHero());
		Assert.NotNull(GameObject.FindWithTag("QUICK_RESTART").GetComponent<QuickRestart>());
	}

	[Fact]
	public void J5_ExitGameQuitsOnceTheScreenIsBlack()
	{
		Hero hero = Dungeon();
		MassiveGui gui = hero.ui.massiveGui;
		MassiveGuiPanelItem exit = ItemWith(gui, MassiveGuiPanelItemAction.ExitGame);
		Assert.Same(gui.mainCat, CategoryOf(gui, exit));

		Confirm(gui, exit);
		// Confirming does not quit at once: the black overlay is shown first, and the quit request
		// comes once 0.7 s has passed.
		Assert.False(EngineHost.quitRequested);
		Assert.True(hero.ui.bigBlackScreenOverlay.gameObject.activeSelf);
		EngineHost.RunFor(0.7f);
		Assert.True(EngineHost.quitRequested);
	}

	[Fact]
	public void J19_LanguageMenuSwitchesFallsBackToEnglishAndIsSavedInSettings()
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "AndroidStreamingAssets", "LanguageFiles", "Finnish.txt");
		// The Finnish file sets only the options string; MassiveGui_Video is left empty to test
		// the fallback. The file is deleted in finally so other tests see no Finnish file.
		File.WriteAllText(file, "[Language]\nMassiveGui_Options = Asetukset\nMassiveGui_Video =\n");
		try
		{
			Hero hero = Dungeon();
			MassiveGui gui = hero.ui.massiveGui;
			MassiveGuiPanelItem finnish = gui.languagesCat.items.Find(i => i.languageToUse == Language.Finnish);
			Confirm(gui, finnish);
			Assert.Equal(Language.Finnish, LanguageManager.Global.currentLanguage);
			Assert.Equal("Asetukset", LanguageManager.GetString("MassiveGui_Options"));
			// An empty value falls back to the English text, and an unknown key yields "???".
			Assert.Equal("Video", LanguageManager.GetString("MassiveGui_Video"));
			Assert.Equal("???", LanguageManager.GetString("NoSuchString"));
			// Choosing a language requests a reload of the dungeon scene.
			Assert.Equal("Dungeon-Day14", EngineHost.lastRequestedScene);

			Restart();
			// After Restart only freshly built managers exist, so the language must come back from
			// the saved settings and the language file.
			StartLanguage();
			Assert.Equal(Language.Finnish, SettingsManager.Global.savedSettings.language);
			Assert.Equal("Asetukset", LanguageManager.GetString("MassiveGui_Options"));
		}
		finally
		{
			File.Delete(file);
		}
	}

	static void StartLanguage()
	{
		// Both components are added while the object is inactive, so each one wakes with the other
		// already present.
		GameObject go = new GameObject("Managers");
		go.SetActive(false);
		go.AddComponent<SettingsManager>();
		go.AddComponent<LanguageManager>();
		go.SetActive(true);
	}

	[Fact]
	public void J19_ALanguageWithNoFileStaysEnglish()
	{
		GameObject go = new GameObject("SettingsManager");
		SettingsManager settings = go.AddComponent<SettingsManager>();
		// The choice is saved with languageHasBeenSet, so on the next start French is read back as
		// the chosen language.
		settings.savedSettings.language = Language.French;
		settings.savedSettings.languageHasBeenSet = true;
		settings.SaveSettings();
		Restart();
		StartLanguage();
		Assert.Equal(Language.French, SettingsManager.Global.savedSettings.language);
		// With no French file the saved choice is kept, but the current language and its strings
		// stay English.
		Assert.Equal(Language.English, LanguageManager.Global.currentLanguage);
		Assert.Equal("Options", LanguageManager.GetString("MassiveGui_Options"));
	}

	[Fact]
	public void J20_VolumeStepsAreSavedAndAppliedToMusicAndSoundEffects()
	{
		Hero hero = Dungeon();
		MassiveGui gui = hero.ui.massiveGui;
		VolumeManager vm = hero.ui.vm;
		AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
		vm.PlayMusic(music);
		// Volume is level / 10: the starting 0.6 matches level 6, and level 7 gives 0.7.
		Assert.Equal(0.6f, music.volume, 3);
		GameObject sfxObj = new GameObject("Sfx");
		// The sound effect is placed under the level creator, where the test expects the volume
		// change to reach it.
		sfxObj.transform.parent = hero.levelCreator.transform;
		AudioSourceHelper sfx = sfxObj.AddComponent<AudioSourceHelper>();
		sfx.source = sfxObj.AddComponent<AudioSource>();
		sfx.type = AudioSourceType.SoundEffect;
		sfx.origVolume = 1f;

		GoTo(gui, gui.musicPanelItem);
		// Right, Right, Left is a net gain of one step, from level 6 to level 7.
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		Press(KeyCode.LeftArrow);
		Assert.Equal(7, vm.musicLevel);
		Assert.Equal(0.7f, music.volume, 3);
		Press(KeyCode.DownArrow);
		Assert.Same(gui.soundEffectsPanelItem, gui.currentCategory.selectedItem);
		Press(KeyCode.LeftArrow);
		Press(KeyCode.LeftArrow);
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		Assert.Equal(10, vm.sfxLevel);
		Press(KeyCode.LeftArrow);
		// After the last Left the level is 9, and with origVolume 1 the source plays at 9 / 10 × 1
		// = 0.9.
		Assert.Equal(0.9f, sfx.source.volume, 3);

		Restart();
		// Both levels are expected in PlayerPrefs after Restart.
		Assert.Equal(7, PlayerPrefs.GetInt("MusicVolumeLevel"));
		Assert.Equal(9, PlayerPrefs.GetInt("SfxVolumeLevel"));
	}

	[Fact]
	public void J21_DisplayOptionsAreAppliedAndStored()
	{
		Resolution[] screenResolutions = Screen.resolutions;
		// Only these two resolutions are offered to the menu; the originals are put back in
		// finally.
		Screen.resolutions = new Resolution[] {
			new Resolution { width = 1280, height = 800, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
		try
		{
			GameObject fpsObj = new GameObject("FpsManager");
			// The FPS manager is wired while inactive so it wakes with its counter and the
			// counter's text set.
			fpsObj.SetActive(false);
			FpsManager fps = fpsObj.AddComponent<FpsManager>();
			fps.fpsCounter = new GameObject("FpsCounter").AddComponent<FpsCounter>();
			fps.fpsCounter.text = fps.fpsCounter.gameObject.AddComponent<UnityEngine.UI.Text>();
			fpsObj.SetActive(true);
			Hero hero = Rig.BuildDungeon();
			GameObject terminalObj = new GameObject("VsyncTerminal");
			terminalObj.SetActive(false);
			VsyncTerminal terminal = terminalObj.AddComponent<VsyncTerminal>();
			terminal.dot = terminalObj.AddComponent<SpriteRenderer>();
			terminal.enableSound = terminalObj.AddComponent<AudioSource>();
			terminal.disableSound = terminal.enableSound;
			Collider2D terminalTrigger = terminalObj.AddComponent<BoxCollider2D>();
			// The pool gets a FloatingText from an inactive object before the terminal is
			// activated.
			hero.ui.poolManager.floatingTexts.Add(Hidden<FloatingText>());
			terminalObj.SetActive(true);
			Reveal(hero);
			MassiveGui gui = hero.ui.massiveGui;
			// Defaults before any change: no frame-rate target (-1), counter hidden, vsync on.
			Assert.Equal(-1, Application.targetFrameRate);
			Assert.False(FpsManager.CounterIsEnabled);
			Assert.Equal(1, QualitySettings.vSyncCount);

			Confirm(gui, ItemWith(gui, MassiveGuiPanelItemAction.SetTargetFps_Sixty));
			Assert.Equal(60, Application.targetFrameRate);

			Confirm(gui, ItemWith(gui, MassiveGuiPanelItemAction.ToggleFpsCounter));
			Assert.True(FpsManager.CounterIsEnabled);

			bool locked = SettingsManager.Global.savedSettings.lockCursorToWindow;
			Confirm(gui, ItemWith(gui, MassiveGuiPanelItemAction.ToggleLockCursorToWindow));
			Assert.Equal(!locked, FileLoader.GetSavedSettings(DataLocation.Disk).lockCursorToWindow);
			// Turning the lock on confines the cursor to the window, and turning it off releases
			// it; the new value is also written to the settings on disk.
			Assert.Equal(locked ? CursorLockMode.None : CursorLockMode.Confined, Cursor.lockState);

			// The 1280-wide item is searched on every page, so the test does not depend on which
			// page lists resolutions.
			MassiveGuiPanelItem res1280 = gui.categories.Find(c => c.items.Exists(i => i.resolution.width == 1280)).items.Find(i => i.resolution.width == 1280);
			Assert.Equal(MassiveGuiPanelItemAction.SetResolution, res1280.action);
			Confirm(gui, res1280);
			Assert.Equal(1280, Screen.width);
			Assert.Equal(800, Screen.height);

			MassiveGuiCategory aa = CategoryOf(gui, ItemWith(gui, MassiveGuiPanelItemAction.SetAntiAliasing));
			// The anti-aliasing page is found through any item on it that has the SetAntiAliasing
			// action, then the item for 4 samples is picked.
			Confirm(gui, aa.items.Find(i => i.antiAliasingAmount == 4));
			Assert.Equal(4, QualitySettings.antiAliasing);

			// Four Escapes climb from the anti-aliasing page and close the menu; the 0.4 s lets it
			// finish hiding before the terminal is used.
			Press(KeyCode.Escape);
			Press(KeyCode.Escape);
			Press(KeyCode.Escape);
			Press(KeyCode.Escape);
			EngineHost.RunFor(0.4f);
			// Entering the terminal's trigger and pressing E turns vsync off, which is stored as
			// EnableVsync 0.
			hero.OnTriggerEnter2D(terminalTrigger);
			Press(KeyCode.E);
			Assert.Equal(0, QualitySettings.vSyncCount);

			Restart();
			Assert.Equal(60, PlayerPrefs.GetInt("TargetFPS"));
			Assert.Equal(1, PlayerPrefs.GetInt("ShowFPS"));
			Assert.Equal(4, PlayerPrefs.GetInt("AntiAliasingAmount"));
			Assert.Equal(0, PlayerPrefs.GetInt("EnableVsync"));
		}
		finally
		{
			Screen.resolutions = screenResolutions;
			// The screen also goes back to the first original resolution, and frame rate, vsync
			// and anti-aliasing go back to the defaults asserted above.
			Screen.SetResolution(screenResolutions[0].width, screenResolutions[0].height, true);
			Application.targetFrameRate = -1;
			QualitySettings.vSyncCount = 1;
			QualitySettings.antiAliasing = 0;
		}
	}

	[Fact]
	public void J22_ContentOptionsToggleAndAreStored()
	{
		Hero hero = Dungeon();
		MassiveGui gui = hero.ui.massiveGui;
		Assert.True(SettingsManager.Global.savedSettings.allowBlood);
		Assert.Equal(1, PlayerPrefs.GetInt("AllowScorchMarks"));
		// The decal limit is kept as notches of 50 decals each.
		int notches = PlayerPrefs.GetInt("DecalLimitNotches");

		Confirm(gui, ItemWith(gui, MassiveGuiPanelItemAction.ToggleAllowBlood));
		Assert.False(FileLoader.GetSavedSettings(DataLocation.Disk).allowBlood);
		Confirm(gui, ItemWith(gui, MassiveGuiPanelItemAction.ToggleScorchMarks));
		Assert.Equal(0, PlayerPrefs.GetInt("AllowScorchMarks"));

		GoTo(gui, gui.decalLimitPanelItem);
		Press(KeyCode.LeftArrow);
		// One Left lowers the count by one notch. Example: with 4 notches the limit becomes 3 × 50
		// = 150.
		Assert.Equal((notches - 1) * 50, hero.levelCreator.decalLimit);
		Press(KeyCode.Return);
		// Each Return raises the count by one notch, so the two presses end one above the starting
		// count: from 3 to 5 in the example, which gives a limit of 250.
		Press(KeyCode.Return);
		Assert.Equal(notches + 1, PlayerPrefs.GetInt("DecalLimitNotches"));
		Assert.Equal((notches + 1) * 50, hero.levelCreator.decalLimit);

		bool autoEquip = Hero.AutoEquipBetterLoot();
		Confirm(gui, ItemWith(gui, MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff));
		Assert.Equal(!autoEquip, Hero.AutoEquipBetterLoot());
		MassiveGuiPanelItem byMaxHealth = gui.autoEquipCat.items.Find(i => i.autoEquip_EquipmentAttributeType == EquipmentAttributeType.MaxHealth);
		Confirm(gui, byMaxHealth);
		// The chosen comparison attribute is stored as the enum's integer value.
		Assert.Equal((int)EquipmentAttributeType.MaxHealth, PlayerPrefs.GetInt("ChosenItemComparisonAttributeType"));

		int wheel = PlayerPrefs.GetInt("UpDownNavigatesWeaponWheel");
		Confirm(gui, gui.upDownNavigatesWeaponWheelPanelItem);
		// This setting is stored as 1 or -1, and confirming flips it to the other value.
		Assert.Equal(wheel == 1 ? -1 : 1, PlayerPrefs.GetInt("UpDownNavigatesWeaponWheel"));

		Restart();
		Assert.Equal(0, PlayerPrefs.GetInt("AllowScorchMarks"));
		Assert.Equal(notches + 1, PlayerPrefs.GetInt("DecalLimitNotches"));
		Assert.Equal(!autoEquip, Hero.AutoEquipBetterLoot());
		Assert.Equal((int)EquipmentAttributeType.MaxHealth, PlayerPrefs.GetInt("ChosenItemComparisonAttributeType"));
	}

	[Fact]
	public void J23_PunishmentsToggleInThePunisherMenuAndTheGameReadsThem()
	{
		Hero hero = Dungeon();
		MassiveGui gui = hero.ui.massiveGui;
		Punisher punisher = hero.ui.punisher;
		foreach (PunishmentType type in new[] { PunishmentType.NoMerchants, PunishmentType.RoomsContainDoubleEnemies, PunishmentType.NoHealingPotions })
			punisher.punishments.Add(new Punishment { type = type, prefName = "Punishment_" + type, description = type.ToString() });
		punisher.Init(hero);
		ShowPunishments ending = Hidden<ShowPunishments>();
		ending.punisher = punisher;
		ending.DoEnding();
		// The ending opens the punisher's page after 0.4 s, with one item for each of the three
		// punishments.
		EngineHost.RunFor(0.4f);
		Assert.Same(punisher.punishmentsCat, gui.currentCategory);
		Assert.Equal(3, gui.currentCategory.items.Count);

		// Return toggles the selected punishment; toggling the first two gives 2 active out of 3,
		// which the breadcrumb shows after the page name.
		Press(KeyCode.Return);
		Press(KeyCode.S);
		Press(KeyCode.Return);
		Assert.True(punisher.finalPunishments.NoMerchants());
		Assert.True(punisher.finalPunishments.RoomsContainDoubleEnemies());
		Assert.False(punisher.finalPunishments.NoHealingPotions());
		Assert.Equal(punisher.punishmentsCat.categoryName + "  –  2 / 3", punisher.punishmentsCat.breadcrumbName);
		Press(KeyCode.W);
		// Toggling the first one again turns it off, leaving only RoomsContainDoubleEnemies
		// active.
		Press(KeyCode.Return);
		Assert.False(punisher.finalPunishments.NoMerchants());
		Assert.Equal(1, punisher.finalPunishments.activeCount);

		Restart();
		Punisher next = new GameObject("Punisher").AddComponent<Punisher>();
		next.conversation = Hidden<Conversation>();
		next.hero = Hidden<Hero>();
		next.punishments.AddRange(punisher.punishments);
		// A new punisher built after Restart with the same list is expected to read the stored
		// choices back through UpdateConversation.
		next.UpdateConversation();
		Assert.True(next.finalPunishments.RoomsContainDoubleEnemies());
		Assert.False(next.finalPunishments.NoMerchants());
	}
}
