// The dungeon scene's managers and its Hero as the engine would load them: objects wired inactive,
// then activated (the Hero first, as Find sees a loaded scene whole), so each Awake sees its fields.
// Fields get what a scene holds: empty lists and strings, serialized classes, and blank placeholders
// for art, text and sound. Of the Resources prefabs only FloatingText is given; a test adds others
// with Rig.Prefab and Resources.AddAsset.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// BuildDungeon wires objects with Script, Add and Prefab, which all pass through Fill; objects
/// passed in a scene list are activated together at the end, and the rest stay inactive until the
/// game or a test turns them on.
/// </summary>
public static class Rig
{
	/// <summary>
	/// Created on the first call to Prefab and kept inactive, so every prefab made by this class
	/// sits under it.
	/// </summary>
	static GameObject prefabs;

	public static Hero BuildDungeon()
	{
		// This object is created active and before anything else, so the tag can already be found
		// when the scene wakes.
		new GameObject("IS_DESKTOP").tag = "IS_DESKTOP";
		// Collects the objects to activate together at the end; objects not added here stay
		// inactive until something turns them on.
		List<GameObject> scene = new List<GameObject>();
		Script<SettingsManager>("SettingsManager", null, scene);
		Script<LanguageManager>("LanguageManager", null, scene);

		Hero hero = Script<Hero>("Hero", "Hero", scene);
		hero.gameObject.layer = 13;
		hero.thisHero = hero;
		hero.stats = Add<HeroStats>(hero);
		hero.inventory = Add<Inventory>(hero);
		hero.gameObject.AddComponent<Rigidbody2D>();
		hero.gameObject.AddComponent<BoxCollider2D>();
		Add<HeroHealthWarning>(hero);
		hero.vibrator = Add<Vibrator>(hero);
		hero.vibrator.hero = hero;
		foreach (Type t in new Type[] { typeof(HeroIsFlinching), typeof(HeroIsStunned), typeof(ScreenIsShaking), typeof(ObjectIsFlipping), typeof(HeroIsWalking), typeof(HeroIsWaypointing) })
			Fill((Behaviour)hero.gameObject.AddComponent(t), true).enabled = false;
		hero.GetComponent<HeroIsFlinching>().hero = hero;
		hero.inputAxisHelper = Add<HeroInputAxisHelper>(hero);
		hero.inputAxisHelper.hero = hero;
		// reviveTrigger is a blank child from Fill and is turned off here.
		hero.reviveTrigger.SetActive(false);
		Axe axe = Script<Axe>("Axe", null, null);
		axe.transform.parent = hero.transform;
		// The axe is not listed; it is activated on its own, but wakes only once its parent, the
		// inactive hero, is activated.
		axe.gameObject.SetActive(true);
		axe.hero = hero;
		hero.inventory.items.Add(axe);
		hero.inventory.equippedItem = axe;
		hero.interactionText = Script<InteractionText>("InteractionText", null, null);
		hero.homeTownMerchant = Script<Merchant>("HomeTownMerchant", null, scene);

		Script<Game>("Game", null, scene);
		Script<PlayerPrefsManager>("PlayerPrefsManager", null, scene);
		Script<AutomaticDeviceSelectionManager>("AutomaticDeviceSelectionManager", null, scene);
		GameInfo gameInfo = Script<GameInfo>("GameInfo", null, scene);
		gameInfo.PlayerInputTypes.Add(LocalCoopSetupInputType.Keyboard);
		gameInfo.totalPlayers = 1;
		Script<ChallengeManager>("ChallengeManager", "ChallengeManager", scene);
		Script<GameSaver>("GameSaver", null, scene);
		VersionChecker versionChecker = Script<VersionChecker>("VersionChecker", "VersionChecker", scene);
		versionChecker.thisVersion = 194;
		Script<NewsParser>("NewsParser", "NewsParser", scene);
		PrefabEnabler prefabEnabler = Script<PrefabEnabler>("PrefabEnabler", "PrefabEnabler", scene);
		// GetFields without flags returns public fields only, so every public bool flag on
		// PrefabEnabler is set to true.
		foreach (FieldInfo f in typeof(PrefabEnabler).GetFields())
			if (f.FieldType == typeof(bool)) f.SetValue(prefabEnabler, true);
		PrefabMaster prefabMaster = Script<PrefabMaster>("PrefabMaster", "PrefabMaster", scene);
		// No placeholders here, so the level creator's GameObject and engine-typed fields that are
		// still empty stay null.
		LevelCreator levelCreator = Script<LevelCreator>("LevelCreator", "LevelCreator", scene, false);
		levelCreator.gameObject.AddComponent<AudioSource>();
		hero.levelCreator = levelCreator;

		MyUI ui = Script<MyUI>("UI", "UI", scene);
		hero.ui = ui;
		ui.gameInfo = gameInfo;
		ui.prefabMaster = prefabMaster;
		ui.interactionText = hero.interactionText;
		ui.vm = Script<VolumeManager>("VolumeManager", null, scene);
		ui.vm.ui = ui;
		ui.heroBloodRadiusOverlay = Script<HeroBloodRadiusOverlay>("HeroBloodRadiusOverlay", null, scene);
		ui.heroCollectablesInstructions = Script<HeroCollectablesInstructions>("HeroCollectablesInstructions", null, scene);
		ui.heroCollectablesInstructions.gameObject.AddComponent<GUIText>();
		ui.heroCollectablesInstructions.enabled = false;
		// Not listed, so the overlay stays inactive until it is shown; J5 checks that it becomes
		// active.
		ui.bigBlackScreenOverlay = Script<BigBlackScreenOverlay>("BigBlackScreenOverlay", null, null);
		ui.collectablesText = Script<HeroCollectablesText>("HeroCollectablesText", null, scene);
		ui.collectablesText.instructionsText.gameObject.AddComponent<GUITexture>();
		ui.homeTownManager = Script<HomeTownManager>("HomeTownManager", null, scene);
		ui.fontManager = Add<FontManager>(ui);
		// Built with the default arguments: no tag and not listed, so it stays inactive.
		ui.playerColumnManager = Script<PlayerColumnManager>("PlayerColumnManager");
		ui.achievementHelper = Script<AchievementHelper>("AchievementHelper", null, scene).gameObject;
		ui.tutorial = Script<Tutorial>("Tutorial");
		ui.tutorial.ui = ui;
		ui.heroEquipmentText.SetActive(false);
		ui.heroEquipmentText.AddComponent<GUIText>();
		Fill(ui.heroEquipmentText.AddComponent<HeroEquipmentText>(), true);
		ui.heroEquipmentTextFadeOut = Fill(ui.heroEquipmentText.AddComponent<HeroEquipmentTextFadeOut>(), true);
		ui.heroEquipmentTextFadeOut.enabled = false;
		Fill(ui.heroHealthText.AddComponent<HeroHealthText>(), true);
		ui.highScoresGUI = Script<HighScoresGUI>("HighScoresGUI", null, null);
		ui.poolManager = Script<PoolManager>("PoolManager", null, scene);
		ui.combatLog = Script<CombatLog>("CombatLog", null, null);
		ui.devConsole = Script<DevConsole>("DevConsole", null, scene);
		ui.devConsole.cheatLines.gameObject.SetActive(false);
		ui.devConsole.window.SetActive(false);
		ui.youHaveDied = Script<YouHaveDied>("YouHaveDied", null, null);
		ui.loadingBar = Script<LoadingBar>("LoadingBar", null, scene);
		ui.damageIndicator = Script<DamageIndicator>("DamageIndicator", null, null);
		ui.bigRoomText = Script<BigRoomText>("BigRoomText", null, null);
		ui.cameraContainer = Script<CameraContainer>("CameraContainer", "CameraContainer", scene);
		ui.cameraContainer.hero = hero;
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.gameObject.tag = "MainCamera";
		camera.transform.parent = ui.cameraContainer.transform;
		ui.cameraContainer.cameras.Add(camera);
		ui.waypointManager = Add<WaypointManager>(ui);
		ui.keyIconGlow = Script<GuiIconGlow>("KeyIconGlow", null, scene);
		ui.coinIconGlow = Script<GuiIconGlow>("CoinIconGlow", null, scene);
		ui.soulIconGlow = Script<GuiIconGlow>("SoulIconGlow", null, scene);
		FloatingText floatingText = Prefab<FloatingText>("FloatingText");
		floatingText.rigidbodyPrefab = Prefab<Rigidbody2D>("FloatingTextAnchor").gameObject;
		// The FloatingText prefab is also registered with Resources under Prefabs/FloatingText.
		Resources.AddAsset("Prefabs/FloatingText", floatingText.gameObject);
		ui.punisher = Script<Punisher>("Punisher", null, scene);
		ui.punisher.conversation = Script<Conversation>("PunisherConversation", null, null);
		ui.roomName.AddComponent<GUIText>();
		Fill(ui.roomName.AddComponent<RoomNumber>(), true);
		ui.challengeInfo = Script<RoomNumber>("ChallengeInfo", null, null);
		ui.challengeInfo.gameObject.AddComponent<GUIText>();
		ui.newCanvas = Script<NewCanvas>("NewCanvas", null, scene);
		ui.newCanvas.hero = hero;
		ui.weaponWheel = Script<WeaponWheel>("WeaponWheel", null, scene);
		ui.weaponWheel.hero = hero;
		ui.weaponWheel.wheel.SetActive(false);

		// The menu and its panels are not listed, so they start inactive; J18 expects the menu to
		// be hidden at first.
		MassiveGui massiveGui = Script<MassiveGui>("MassiveGui", null, null);
		// One rarity colour is supplied, because Fill would leave this list empty.
		massiveGui.panelItemBackgroundRarityColors.Add(Color.white);
		massiveGui.categoryPrefab = Prefab<MassiveGuiCategory>("MassiveGuiCategory").gameObject;
		massiveGui.leftPanel = Script<MassiveGuiPanelLeft>("MassiveGuiPanelLeft", null, null);
		massiveGui.leftPanel.massiveGui = massiveGui;
		massiveGui.leftPanel.selector = Script<MassiveGuiPanelItemSelector>("MassiveGuiPanelItemSelector", null, null);
		massiveGui.leftPanel.selector.panel = massiveGui.leftPanel;
		massiveGui.leftPanel.itemPrefab = Prefab<MassiveGuiPanelItem>("MassiveGuiPanelItem").gameObject;
		massiveGui.rightPanel = Script<MassiveGuiPanelRight>("MassiveGuiPanelRight", null, null);
		massiveGui.rightPanel.massiveGui = massiveGui;
		massiveGui.rightPanel.canvasTextRectTransform.gameObject.AddComponent<UnityEngine.UI.Text>();
		massiveGui.breadcrumbTrail = Script<MassiveGuiBreadcrumbTrail>("MassiveGuiBreadcrumbTrail", null, null);
		massiveGui.breadcrumbTrail.massiveGui = massiveGui;
		massiveGui.alert = Script<MassiveGuiAlert>("MassiveGuiAlert", null, null);
		massiveGui.alert.transform.parent = massiveGui.transform;
		ui.massiveGui = massiveGui;

		// Objects are activated in the order they were listed.
		foreach (GameObject go in scene) go.SetActive(true);
		return hero;
	}

	/// <summary>
	/// No room is generated (its prefabs are art): an empty one, filled as a scene object is, stands
	/// in as the current room.
	/// </summary>
	public static LevelCreatorRoom WithoutRoom(Hero hero)
	{
		// Cancelling the pending CreateNewLevel call stops room generation from running later and
		// overwriting the room set here.
		hero.levelCreator.CancelInvoke("CreateNewLevel");
		LevelCreatorRoom room = Fill(new GameObject("Room").AddComponent<LevelCreatorRoom>(), true);
		room.gameObject.AddComponent<AudioSource>();
		// The new room, filled and given an AudioSource, becomes the level creator's current level
		// container.
		hero.levelCreator.currentLevelContainer = room.gameObject;
		return room;
	}

	/// <summary>
	/// A scene object holding one game script, inactive until the scene is activated (when listed).
	/// </summary>
	public static T Script<T>(string name, string tag = null, List<GameObject> scene = null, bool placeholders = true) where T : Component
	{
		GameObject go = new GameObject(name);
		// The tag is set only when one is given.
		if (tag != null) go.tag = tag;
		// The object is turned off before the component is added, so the component's Awake waits
		// until the object is activated.
		go.SetActive(false);
		if (scene != null) scene.Add(go);
		return Fill(go.AddComponent<T>(), placeholders);
	}

	/// <summary>
	/// Another game script on the owner's object, filled as a scene object is.
	/// </summary>
	public static T Add<T>(Component owner, bool placeholders = true) where T : Component
	{
		return Fill(owner.gameObject.AddComponent<T>(), placeholders);
	}

	/// <summary>
	/// A prefab stands outside the scene: an active object under the inactive "Prefabs", so it never
	/// wakes, while its copies do. Filled as a scene object is; without placeholders where its
	/// GameObject fields are references rather than art.
	/// </summary>
	public static T Prefab<T>(string name, bool placeholders = true) where T : Component
	{
		// The shared parent is created the first time a prefab is made.
		if (prefabs == null)
		{
			prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
		}
		GameObject go = new GameObject(name);
		// The child stays active itself, but under an inactive parent it never wakes; copies made
		// from it are active and do wake.
		go.transform.parent = prefabs.transform;
		return Fill(go.AddComponent<T>(), placeholders);
	}

	/// <summary>
	/// What a scene gives each empty public field: an empty list, array or string, a new serialized
	/// class, and (with placeholders) a blank child object for engine-typed fields (GameObject,
	/// GUIText, AudioSource, SpriteRenderer ...).
	/// </summary>
	static T Fill<T>(T owner, bool placeholders) where T : Component
	{
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			// The cast to object skips UnityEngine.Object's overloaded equality, so a field only
			// counts as empty when it is truly null. Fields that already hold a value are left
			// alone, and private fields are filled only if they carry SerializeField.
			if ((object)f.GetValue(owner) != null || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
			// The order of checks matters: string and List<> are handled before the general class
			// case.
			if (t == typeof(string))
				f.SetValue(owner, "");
			else if (t.IsArray)
				f.SetValue(owner, Array.CreateInstance(t.GetElementType(), 0));
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				f.SetValue(owner, Activator.CreateInstance(t));
			else if (t.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null)
				f.SetValue(owner, Activator.CreateInstance(t));
			else if (placeholders && t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && !t.IsAbstract
				&& (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && (!typeof(MonoBehaviour).IsAssignableFrom(t) || t.Namespace == "UnityEngine.UI")))
			{
				// The child is named after the field and parented to the owner, so it shares the
				// owner's active state.
				GameObject go = new GameObject(f.Name);
				go.transform.parent = owner.transform;
				f.SetValue(owner, t == typeof(GameObject) ? (object)go : go.AddComponent(t));
			}
		}
		return owner;
	}
}
