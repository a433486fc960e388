/*
 * Drives the game's input features one engine frame at a time and checks what each step leaves
 * behind. The features covered are key rebinding and its file, device-type choice and pad
 * reassignment from the pause menu, summed pad vibration, the button-prompt lines built for the
 * controller-setup conversation, the co-op setup steps, and touch controls with their layout
 * editor. The helpers at the bottom build the scene parts each test needs. They create objects
 * inactive, fill their fields, and only then activate them, so start-up code sees wired
 * references. Press and Touch each advance whole frames, so every input is seen by at least one
 * Update.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using InControl;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	[Fact]
	public void J24_RebindCapturesAKeySavesItAndInitLoadsItBack()
	{
		Hero hero = Dungeon();
		// The three rows get keybind indices 0 for jump, 1 for attack and 2 for reset. The arrow
		// presses below move between those indices.
		EditControls edit = EditScreen(hero, KeyBind.Player1_Controller_Jump, KeyBind.Player1_Controller_Attack, KeyBind.ResetToDefaults);
		// One frame runs the screen's start-up code before ShowControls opens it.
		EngineHost.Frame();
		edit.ShowControls(hero);
		Assert.True(edit.gameObject.activeSelf);
		// A time scale of 0 shows that opening the screen paused the game.
		Assert.Equal(0f, Time.timeScale);

		// Jump row: Return starts the capture, a joystick button is refused, K becomes the binding.
		Press(KeyCode.Return);
		Assert.True(edit.waitingForInput);
		// The joystick press leaves the screen still waiting, so only keyboard keys can end the
		// capture.
		Press(KeyCode.JoystickButton0);
		Assert.True(edit.waitingForInput);
		Press(KeyCode.K);
		Assert.False(edit.waitingForInput);
		Assert.Equal(KeyCode.K, hero.input.jump.keyboardKeyCode);
		// The row label is redrawn with the new key's name.
		Assert.Equal("K", edit.keybindOptions[0].GetComponent<GUIText>().text);

		// Attack row: Interact (E) clears it.
		Press(KeyCode.DownArrow);
		Assert.Equal(1, edit.keybindIndex);
		Press(KeyCode.E);
		Assert.Equal(KeyCode.None, hero.input.attack.keyboardKeyCode);

		// Reset row restores the defaults; then rebind jump again and close.
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal(KeyCode.Space, hero.input.jump.keyboardKeyCode);
		Assert.Equal(KeyCode.LeftArrow, hero.input.attack.keyboardKeyCode);
		// Two UpArrow presses go from index 2 back to the jump row at 0, where J is captured.
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		Press(KeyCode.Return);
		Press(KeyCode.J);
		// Escape closes the screen, unpauses the game and writes the player's input file, which
		// the file check then counts.
		Press(KeyCode.Escape);
		Assert.False(edit.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Single(Directory.GetFiles(dataFolder, "HeroInput_Player1.csharp.*"));

		// A new hero loads the binding from the file, and the actions answer from it.
		Restart();
		hero = Dungeon();
		Assert.Equal(KeyCode.J, hero.input.jump.keyboardKeyCode);
		// In the frame J goes down, GetActionDown and GetAction both report jump.
		EngineHost.SetKey(KeyCode.J, true);
		EngineHost.Frame();
		Assert.True(HeroInput.GetActionDown(MimAction.Jump, hero));
		Assert.True(HeroInput.GetAction(MimAction.Jump, hero));
		EngineHost.SetKey(KeyCode.J, false);
		// In the next frame J is released and the old default Space is held. Jump reports only
		// GetActionUp, so Space no longer triggers it.
		EngineHost.SetKey(KeyCode.Space, true);
		EngineHost.Frame();
		Assert.True(HeroInput.GetActionUp(MimAction.Jump, hero));
		Assert.False(HeroInput.GetAction(MimAction.Jump, hero));
		Assert.False(HeroInput.GetActionDown(MimAction.Jump, hero));
	}

	[Fact]
	public void J25_DeviceTypeFromTheMenuReassignedPadAndAutomaticSelection()
	{
		// A co-op start leaves /NewGameInfo behind; the menu then offers to reassign devices.
		GameObject newGameInfo = new GameObject("NewGameInfo");
		// The object left behind holds one player on the keyboard, so the menu treats the game as
		// a single player's.
		newGameInfo.AddComponent<GameInfo>().playerNames.Add("Ann");
		newGameInfo.GetComponent<GameInfo>().PlayerInputTypes.Add(LocalCoopSetupInputType.Keyboard);
		Hero hero = Dungeon();
		MenuWiring(hero);
		EngineHost.Frame();
		// types is the live list inside GameInfo, so the asserts below read the changes the menu
		// makes.
		List<LocalCoopSetupInputType> types = hero.ui.gameInfo.PlayerInputTypes;

		// With no pad attached, choosing a gamepad type changes nothing and shows the alert.
		Choose(hero, MassiveGuiPanelItemAction.UseXboxGamepad);
		Assert.Equal(LocalCoopSetupInputType.Keyboard, types[0]);
		Assert.True(hero.ui.massiveGui.alert.gameObject.activeSelf);

		// Once a pad is attached, choosing a gamepad type succeeds and also makes that pad the
		// hero's device.
		InputDevice pad = Pad("Pad 1");
		Choose(hero, MassiveGuiPanelItemAction.UsePlayStationGamepad);
		Assert.Equal(LocalCoopSetupInputType.PlayStation, types[0]);
		Assert.Same(pad, hero.inputDevice);
		Choose(hero, MassiveGuiPanelItemAction.UseXboxGamepad);
		Assert.Equal(LocalCoopSetupInputType.Xbox, types[0]);
		// The chosen type is also written to the hero's input file, which is read back here.
		Assert.Equal(LocalCoopSetupInputType.Xbox, FileLoader.GetHeroInput(hero).playerInputType);

		// Automatic selection: the pad last used becomes the single player's device.
		InputDevice pad2 = Pad("Pad 2");
		// A press and a release over two frames mark the second pad as the one last used, so
		// automatic selection moves the player to it.
		pad2.Action4.SetPressed(true);
		EngineHost.Frame();
		pad2.Action4.SetPressed(false);
		EngineHost.Frame();
		Assert.Same(pad2, hero.inputDevice);

		// Reassign: the prompt waits, paused, for a button, then hands that pad to the player.
		Choose(hero, MassiveGuiPanelItemAction.ReassignController);
		InputDeviceReassigner reassigner = hero.ui.inputDeviceReassigner;
		Assert.True(reassigner.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// The pad pressed while the prompt is open is the first one, and the hero's device moves
		// back to it.
		pad.RightBumper.SetPressed(true);
		EngineHost.Frame();
		Assert.False(reassigner.gameObject.activeSelf);
		Assert.Same(pad, hero.inputDevice);
		Assert.Equal(1f, Time.timeScale);

		// Choosing the keyboard by hand turns automatic selection off (saved), so losing the pad
		// no longer moves the player back to the keyboard.
		Choose(hero, MassiveGuiPanelItemAction.UseKeyboard);
		Assert.Equal(LocalCoopSetupInputType.Keyboard, types[0]);
		Assert.Equal(-1, PlayerPrefs.GetInt("AutomaticallySelectControllerIfDetected"));
		// The type and device are put back by hand. With automatic selection off (-1), the next
		// frame leaves the gamepad type in place.
		types[0] = LocalCoopSetupInputType.Xbox;
		hero.inputDevice = null;
		InputManager.Reset();
		EngineHost.Frame();
		Assert.Equal(LocalCoopSetupInputType.Xbox, types[0]);
		// Setting the value to 1 turns automatic selection back on. With no device present, the
		// next frame moves the player back to the keyboard.
		AutomaticDeviceSelectionManager.Global.SettingValue = 1;
		EngineHost.Frame();
		Assert.Equal(LocalCoopSetupInputType.Keyboard, types[0]);
	}

	[Fact]
	public void J26_LiveRumblesAddUpOnThePadUntilTheyEndAndThePrefStopsThem()
	{
		// Reveal returns the hero it was given, now shown, so the vibration and the menu can run.
		Hero hero = MenuTests.Reveal(Rig.BuildDungeon());
		InputDevice pad = Pad("Pad");
		hero.inputDevice = pad;
		EngineHost.Frame();

		// Two rumbles run at once: 0.5 for 1 s and 0.25 for 0.2 s. Their strengths add up to 0.75
		// on the left motor.
		hero.vibrator.AddVibration(0.5f, 1f);
		hero.vibrator.AddVibration(0.25f, 0.2f);
		EngineHost.Frame();
		Assert.Equal(0.75f, pad.LeftMotorVibration);
		// After 0.5 s only the 1 s rumble is left, so the left motor shows 0.5. After a further 1
		// s that one has ended too, and the right motor is checked at 0.
		EngineHost.RunFor(0.5f);
		Assert.Equal(0.5f, pad.LeftMotorVibration);
		EngineHost.RunFor(1f);
		Assert.Equal(0f, pad.RightMotorVibration);

		MassiveGui gui = hero.ui.massiveGui;
		// Confirming the vibration item turns the option off. The three Escape presses back out of
		// the menu, and 0.4 s lets it finish closing before the pref is read.
		MenuTests.Confirm(gui, gui.inputOptionsCat.items.Find(i => i.action == MassiveGuiPanelItemAction.AllowVibration));
		Press(KeyCode.Escape);
		Press(KeyCode.Escape);
		Press(KeyCode.Escape);
		EngineHost.RunFor(0.4f);
		Assert.Equal(0, PlayerPrefs.GetInt("Hero0_AllowVibration"));
		hero.vibrator.AddVibration(0.5f, 1f);
		EngineHost.Frame();
		// Once the pref is 0, a new rumble never reaches the pad.
		Assert.Equal(0f, pad.LeftMotorVibration);
	}

	[Fact]
	public void J28_InteractingWithTheWizardBuildsOnePressLinePerButton()
	{
		Hero hero = Dungeon();
		GameObject npc = new GameObject("IxreNex");
		// The NPC is built inactive and its conversation disabled, so the asserts below show that
		// the interaction, not the setup, turned the conversation on.
		npc.SetActive(false);
		IxreNex ixreNex = npc.AddComponent<IxreNex>();
		ixreNex.conversation = npc.AddComponent<Conversation>();
		ixreNex.conversation.enabled = false;
		ixreNex.talkingPoint = npc.AddComponent<TalkingPoint>();
		GameObject go = new GameObject("ControllerSetup");
		go.SetActive(false);
		BoxCollider2D trigger = go.AddComponent<BoxCollider2D>();
		SaveControllerButtons ending = go.AddComponent<SaveControllerButtons>();
		ControllerSetup setup = go.AddComponent<ControllerSetup>();
		setup.ixreNex = ixreNex;
		// Each ControllerSetupButton field gets a display name made from its field name. A
		// two-letter name is fully upper-cased, so r3 gives R3. Any longer name gets only its
		// first letter capitalised, so select gives Select.
		foreach (FieldInfo f in typeof(ControllerSetup).GetFields())
			if (f.FieldType == typeof(ControllerSetupButton))
				f.SetValue(setup, new ControllerSetupButton { displayName = f.Name.Length == 2 ? f.Name.ToUpper() : char.ToUpper(f.Name[0]) + f.Name.Substring(1) });
		npc.SetActive(true);
		go.SetActive(true);
		EngineHost.Frame();
		// The setup component stays disabled until the hero interacts.
		Assert.False(setup.enabled);

		// The trigger entry is called directly, and the E press then counts as the interaction.
		hero.OnTriggerEnter2D(trigger);
		Press(KeyCode.E);

		List<ConversationSentence> lines = ixreNex.conversation.sentences;
		// The expected count is made of three fixed groups, and the first button line is at index
		// 7. If the number of buttons or the fixed lines change, these indices move.
		Assert.Equal(7 + 16 + 3, lines.Count);
		Assert.Equal("Please press D-PAD UP.", lines[7].words);
		Assert.Equal("Please press SELECT.", lines[11].words);
		Assert.Equal("Please press R3.", lines[22].words);
		Assert.Same(ending, ixreNex.conversation.ending);
		Assert.Same(ixreNex.conversation, hero.currentConversation);
		Assert.True(ixreNex.conversation.enabled);
		Assert.True(setup.enabled);
		// The trigger is turned off after use, and the camera container is disabled while the
		// conversation runs.
		Assert.False(trigger.enabled);
		Assert.False(hero.ui.cameraContainer.enabled);
	}

	[Fact]
	public void J27_CoopSetupStepsSaveNamesAndStartOneHeroPerPlayer()
	{
		// The stored name is what player 1's input box starts with.
		PlayerPrefs.SetString("PreviousPlayerName1", "Ann");
		EngineHost.RegisterScene("LocalCoopSetup", CoopSetupScene);
		EngineHost.RegisterScene("Dungeon-Day14", CoopDungeonScene);
		EngineHost.LoadScene("LocalCoopSetup");
		EngineHost.Frame();
		LocalCoopSetup setup = UnityEngine.Object.FindObjectOfType<LocalCoopSetup>();
		Assert.Equal(3, setup.choices.Count);

		// Return on the first choice selects two players, which opens name entry for player 1.
		Press(KeyCode.Return);
		Assert.Equal(2, setup.players);
		Assert.Equal("Ann", setup.inputBoxInput.text);
		// With no stored name for player 2, the box starts with a default. Up to 20 Backspace
		// presses clear it.
		Press(KeyCode.Return);
		Assert.Equal("Player 2", setup.inputBoxInput.text);
		for (int i = 0; i < 20 && setup.inputBoxInput.text.Length > 0; i++)
			Press(KeyCode.Backspace);
		// Holding LeftShift makes the B press type a capital letter. The O press after the release
		// types a lower-case one.
		EngineHost.SetKey(KeyCode.LeftShift, true);
		Press(KeyCode.B);
		EngineHost.SetKey(KeyCode.LeftShift, false);
		Press(KeyCode.O);
		Press(KeyCode.Return);
		Assert.Equal(new List<string> { "Ann", "Bo" }, setup.playerNames);

		// Player 1 takes the keyboard (third choice); player 2 is then offered the pads only.
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal(LocalCoopSetupStep.PlayerChooseInputType, setup.currentStep);
		Assert.Equal(2, setup.choices.Count);
		// Escape takes back player 1's choice. The list empties and all three choices come back.
		Press(KeyCode.Escape);
		Assert.Empty(setup.playerInputTypes);
		Assert.Equal(3, setup.choices.Count);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);

		// The newly attached pad is added to the connected-pads text on the next frame.
		InputDevice pad = Pad("Pad 1");
		EngineHost.Frame();
		Assert.EndsWith("\nPad 1", setup.connectedGamepads.text);
		// Player 2 claims the pad with Action1. The extra frames let the setup save its prefs and
		// start the dungeon scene.
		pad.Action1.SetPressed(true);
		EngineHost.Frame();
		pad.Action1.SetPressed(false);
		EngineHost.Frame();
		EngineHost.Frame();

		Assert.Equal("Bo", PlayerPrefs.GetString("PreviousPlayerName2"));
		Assert.Equal("None", PlayerPrefs.GetString("Player2_PS3Controller_Start"));
		GameInfo newGameInfo = GameObject.Find("/NewGameInfo").GetComponent<GameInfo>();
		Assert.Equal(GameMode.LocalCoop, newGameInfo.gameMode);
		MyUI ui = MyUI.GetUI();
		Assert.Equal(2, ui.gameInfo.heroes.Count);
		Hero hero1 = GameObject.Find("/Hero").GetComponent<Hero>();
		Hero hero2 = GameObject.Find("/Hero2").GetComponent<Hero>();
		Assert.Equal(1, hero1.player.number);
		Assert.Equal(2, hero2.player.number);
		Assert.Equal("Ann", hero1.player.displayName);
		Assert.Equal("Bo", hero2.player.displayName);
		// The keyboard player has no device. The pad belongs only to player 2.
		Assert.Null(hero1.inputDevice);
		Assert.Same(pad, hero2.inputDevice);
		Assert.Equal(new List<LocalCoopSetupInputType> { LocalCoopSetupInputType.Keyboard, LocalCoopSetupInputType.Xbox }, ui.gameInfo.PlayerInputTypes);
		Assert.Equal(2, ui.playerHudManager.huds.Count);
		Assert.Same(hero2, ui.playerHudManager.huds[1].hero);
		Assert.False(ui.singleplayerHUD.activeSelf);
	}

	[Fact]
	public void J29_TouchMovesAndJumpsKeysTakeOverAndTheEditorSavesTheLayout()
	{
		// The tagged object is what the test relies on to put the hero into touch mode, as the
		// next assert checks.
		new GameObject("IS_ANDROID").tag = "IS_ANDROID";
		Hero hero = Dungeon();
		MobileButtonArea buttons = MobileControls(hero);
		MobileMovementArea movement = buttons.movementArea;
		EngineHost.Frame();
		Assert.Equal(MobileInputType.Touch, hero.mobileInputType);

		// Slider: a thumb dragged right past half the roll threshold moves the hero right.
		Touch(TouchPhase.Began, 300f, 300f);
		Touch(TouchPhase.Moved, 400f, 300f);
		Assert.True(HeroInput.GetAction(MimAction.MoveRight, hero));
		Assert.False(HeroInput.GetAction(MimAction.MoveLeft, hero));
		// Static stick: a touch left of the pad moves left at once.
		SettingsManager.Global.savedSettings.mobileMovementTouchType = MobileMovementTouchType.Static;
		Touch(TouchPhase.Began, 200f, 270f);
		Assert.True(HeroInput.GetAction(MimAction.MoveLeft, hero));
		// Lower right, right of the attack split: jump.
		Touch(TouchPhase.Began, 1800f, 200f);
		Assert.True(HeroInput.GetActionDown(MimAction.Jump, hero));
		// Calling SetTouches with no arguments clears all touches, so later frames see none.
		EngineHost.SetTouches();

		// A key press hands the hero to the keyboard; a touch takes it back.
		Press(KeyCode.Space);
		Assert.Equal(MobileInputType.Keyboard, hero.mobileInputType);
		Assert.Null(hero.mobileButtonArea);
		Touch(TouchPhase.Began, 1000f, 500f);
		EngineHost.SetTouches();
		EngineHost.Frame();
		Assert.Equal(MobileInputType.Touch, hero.mobileInputType);
		Assert.Same(buttons, hero.mobileButtonArea);

		// The layout editor pauses, the interact button is dragged up, and closing saves it.
		MobileButtonPositionEditor editor = buttons.mobileButtonPositionEditor;
		editor.gameObject.SetActive(true);
		Assert.Equal(0f, Time.timeScale);
		// The touch starts where the interact button is: 85% across a 1920-wide screen and at its
		// current share of the 1080 height. It is then dragged up to 0.75 of the height.
		Touch(TouchPhase.Began, 1920f * 0.85f, 1080f * buttons.interactButtonVerticalPercentage);
		Touch(TouchPhase.Moved, 1920f * 0.86f, 1080f * 0.75f);
		EngineHost.SetTouches();
		EngineHost.Frame();
		// The precision argument compares to three decimal places, which allows for float rounding
		// in the drag.
		Assert.Equal(0.75f, buttons.interactButtonVerticalPercentage, 3);
		editor.gameObject.SetActive(false);
		Assert.Equal(1f, Time.timeScale);
		// After Restart no object is left, so both values can only come from PlayerPrefs. The
		// group height was never dragged.
		Restart();
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("MobileInteractButtonVerticalPercentage"), 3);
		Assert.Equal(0.333f, PlayerPrefs.GetFloat("MobileButtonGroupVerticalPercentage"), 3);
	}

	// ---------------------------------------------------------------- wiring a scene would hold

	/// <summary>
	/// The co-op setup scene: its camera, the screen's texts and choices (each with a shadow), the
	/// on-screen keyboard, and the managers the title scene left behind.
	/// </summary>
	static void CoopSetupScene()
	{
		// The MainCamera tag is set so that a lookup of the main camera finds this camera.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// The settings object stays inactive until both components are on it, so neither starts
		// without the other.
		GameObject settings = new GameObject("SettingsManager");
		settings.SetActive(false);
		settings.AddComponent<SettingsManager>();
		settings.AddComponent<LanguageManager>();
		settings.SetActive(true);

		GameObject go = new GameObject("LocalCoopSetup");
		go.SetActive(false);
		LocalCoopSetup setup = Rig.Add<LocalCoopSetup>(go.transform);
		// Each of the four choice texts gets a TextShadow child.
		foreach (GUIText choice in new GUIText[] { setup.choice0, setup.choice1, setup.choice2, setup.choice3 })
			new GameObject("TextShadow").AddComponent<GUIText>().transform.parent = choice.transform;
		// The clip is given a length of 2 s.
		setup.letsPlay.clip = new AudioClip { length = 2f };
		// The letters A to Z, in KeyCode order, are the keys the name box accepts.
		for (KeyCode letter = KeyCode.A; letter <= KeyCode.Z; letter++)
			setup.inputKeyCodes.Add(letter);
		// The on-screen keyboard is made with a single key, which is also its current key.
		GameObject keyboard = new GameObject("OnscreenKeyboard");
		keyboard.SetActive(false);
		keyboard.transform.parent = go.transform;
		setup.onscreenKeyboard = Rig.Add<OnscreenKeyboard>(keyboard.transform);
		setup.onscreenKeyboard.localCoopSetup = setup;
		GameObject key = new GameObject("KeyboardKey A");
		key.transform.parent = keyboard.transform;
		key.AddComponent<UnityEngine.UI.Image>();
		setup.onscreenKeyboard.currentKey = Rig.Add<OnscreenKeyboardKey>(key.transform);
		setup.cameraShaker = camera.AddComponent<LocalCoopSetupCameraShaker>();
		// The shaker is disabled before the setup object is activated, so it does not shake at
		// start.
		setup.cameraShaker.enabled = false;
		// Activation comes last, once every field the setup reads is filled.
		go.SetActive(true);
	}

	/// <summary>
	/// The dungeon with what GameModeInitialiser reaches for co-op: the HUD row, player markers and
	/// columns, the hero's glow and listener, and the Hero prefab (the scene's Hero).
	/// </summary>
	static void CoopDungeonScene()
	{
		Hero hero = Dungeon();
		MyUI ui = hero.ui;
		hero.gameObject.AddComponent<AudioListener>();
		// Each part is made as an inactive child by Child, so nothing starts before
		// GameModeInitialiser builds the co-op scene.
		hero.multiplayerGlow = Child<HeroMultiplayerGlow>(hero.gameObject, "MultiplayerGlow");
		hero.player.indicatorPoint = Child<Transform>(hero.gameObject, "IndicatorPoint").gameObject;
		hero.player.indicatorPointNonMelee = Child<Transform>(hero.gameObject, "IndicatorPointNonMelee").gameObject;
		ui.playerHudManager = Child<PlayerHudManager>(ui.gameObject, "PlayerHudManager");
		PlayerHud hud = Child<PlayerHud>(ui.playerHudManager.gameObject, "PlayerHud");
		hud.interactionText = Child<InteractionText>(hud.gameObject, "InteractionText");
		hud.itemPopUp = Child<PlayerHudItemPopUp>(hud.gameObject, "ItemPopUp");
		ui.playerHudManager.huds.Add(hud);
		for (int i = 0; i < 4; i++)
			ui.playerIndicators.Add(Child<PlayerIndicator>(ui.gameObject, "PlayerIndicator" + i));
		// The scene's hero object is registered as the Hero prefab, so co-op heroes are made from
		// it.
		Resources.AddAsset("Prefabs/Hero", hero.gameObject);
		Resources.AddAsset("Prefabs/PlayerColumn", Child<PlayerColumn>(ui.gameObject, "PlayerColumn").gameObject);
		// GameModeInitialiser is created last, after every object it reaches exists.
		new GameObject("GameModeInitialiser").AddComponent<GameModeInitialiser>();
	}

	/// <summary>
	/// An inactive child holding one filled component.
	/// </summary>
	static T Child<T>(GameObject parent, string name) where T : Component
	{
		// Transform can't go through Rig.Script, because every GameObject already has one. A bare
		// object's own transform is taken instead.
		T t = typeof(T) == typeof(Transform) ? (T)(Component)new GameObject(name).transform : Rig.Script<T>(name);
		// The child is made inactive before it is parented, so it never starts until its caller
		// activates it.
		t.gameObject.SetActive(false);
		t.transform.parent = parent.transform;
		return t;
	}

	/// <summary>
	/// The touch controls under the UI: the button area (with its interact and group panels), the
	/// movement area, the position editor (closed), and the handler that picks the input type.
	/// </summary>
	static MobileButtonArea MobileControls(Hero hero)
	{
		MyUI ui = hero.ui;
		// The black bars are off and the tutorial object is active but disabled. A rowless edit
		// screen is created so the UI has one.
		ui.cutsceneBlackBars.SetActive(false);
		ui.tutorial.enabled = false;
		ui.tutorial.gameObject.SetActive(true);
		EditScreen(hero);
		GameObject root = new GameObject("MobileStuff");
		// The root stays inactive while the areas are wired to each other and to the hero.
		root.SetActive(false);
		MobileButtonArea buttons = Child<MobileButtonArea>(root, "MobileButtonArea");
		buttons.hero = hero;
		MobileMovementArea movement = Child<MobileMovementArea>(root, "MobileMovementArea");
		movement.hero = hero;
		movement.box = movement.gameObject.AddComponent<BoxCollider2D>();
		movement.mobileButtonArea = buttons;
		// This is the roll threshold the slider drag in J29 is measured against.
		movement.thumbRollThreshold = 0.05f;
		buttons.movementArea = movement;
		MobileButtonPositionEditor editor = Child<MobileButtonPositionEditor>(root, "MobileButtonPositionEditor");
		editor.hero = hero;
		editor.mobileButtonArea = buttons;
		buttons.mobileButtonPositionEditor = editor;
		// The editor's handles are parented under the panels they move, so dragging a handle
		// repositions that panel.
		editor.interactContainer.transform.parent = buttons.interactPanel;
		editor.interactCircle.transform.parent = buttons.interactPanel;
		editor.groupContainer = buttons.panel;
		buttons.panel.AddComponent<RectTransform>();
		editor.groupCircle.transform.parent = buttons.panel.transform;
		editor.staticMovementCircle.transform.parent = movement.movementTrianglesStatic;
		MobileInputTypeHandler handler = Child<MobileInputTypeHandler>(root, "MobileInputTypeHandler");
		handler.hero = hero;
		hero.mobileButtonArea = buttons;
		hero.mobileMovementArea = movement;
		// Every child except the editor is activated, so the editor starts closed. The root is
		// activated last.
		foreach (Transform t in root.transform)
			if (t != editor.transform) t.gameObject.SetActive(true);
		root.SetActive(true);
		return buttons;
	}

	/// <summary>
	/// One frame with a single touch in this phase.
	/// </summary>
	static void Touch(TouchPhase phase, float x, float y)
	{
		EngineHost.SetTouches(new Touch { phase = phase, position = new Vector2(x, y) });
		EngineHost.Frame();
	}

	static InputDevice Pad(string name)
	{
		// The pad has face buttons, D-pad, left stick, bumpers, triggers and Start. Only controls
		// listed here can be pressed on it.
		InputDevice pad = new InputDevice(name, InputControlType.Action1, InputControlType.Action2, InputControlType.Action3, InputControlType.Action4,
			InputControlType.DPadUp, InputControlType.DPadDown, InputControlType.DPadLeft, InputControlType.DPadRight,
			InputControlType.LeftStickUp, InputControlType.LeftStickDown, InputControlType.LeftStickLeft, InputControlType.LeftStickRight,
			InputControlType.LeftBumper, InputControlType.RightBumper, InputControlType.LeftTrigger, InputControlType.RightTrigger, InputControlType.Start);
		// Attaching the device makes it visible to InputManager in the next frame.
		InputManager.AttachDevice(pad);
		return pad;
	}

	static Hero Dungeon()
	{
		Hero hero = Rig.BuildDungeon();
		// The room WithoutRoom returns is not kept here, unlike in the save test.
		Rig.WithoutRoom(hero);
		return hero;
	}

	/// <summary>
	/// What the menu's input actions reach that the rig leaves empty: the device reassigner prompt.
	/// </summary>
	static void MenuWiring(Hero hero)
	{
		GameObject reassigner = new GameObject("InputDeviceReassigner");
		reassigner.SetActive(false);
		reassigner.transform.parent = hero.ui.transform;
		hero.ui.inputDeviceReassigner = Rig.Add<InputDeviceReassigner>(reassigner.transform);
	}

	/// <summary>
	/// Opens the pause menu at the item with this action and confirms it with Return.
	/// </summary>
	static void Choose(Hero hero, MassiveGuiPanelItemAction action)
	{
		MassiveGui gui = hero.ui.massiveGui;
		// A menu still sliding down gets 0.5 s to finish. A closed menu is slid up and given the
		// same 0.5 s.
		if (gui.slidingDown)
			EngineHost.RunFor(0.5f);
		if (!gui.gameObject.activeSelf)
		{
			gui.SlideUp();
			EngineHost.RunFor(0.5f);
		}
		// Takes the first category that holds the action. If no category holds it, category is
		// null and the next line throws.
		MassiveGuiCategory category = gui.categories.Find(c => c.items.Exists(i => i.action == action));
		category.SetAsCurrentCategory();
		category.SetSelectedItem(category.items.Find(i => i.action == action));
		// The confirm key comes from Game.GetReturnKeyCode rather than a fixed key.
		Press(Game.GetReturnKeyCode());
	}

	/// <summary>
	/// The edit-controls screen under the UI, inactive, with one row per key bind.
	/// </summary>
	static EditControls EditScreen(Hero hero, params KeyBind[] rows)
	{
		GameObject go = new GameObject("EditControls");
		// The screen stays inactive until its rows are added, and ShowControls opens it.
		go.SetActive(false);
		go.transform.parent = hero.ui.transform;
		go.AddComponent<GUIText>();
		EditControls edit = Rig.Add<EditControls>(go.transform);
		foreach (KeyBind bind in rows)
		{
			// Each row is named after its bind and has a GUIText label, which J24 reads back.
			GameObject row = new GameObject(bind.ToString());
			row.transform.parent = go.transform;
			row.AddComponent<GUIText>();
			KeybindOption option = Rig.Add<KeybindOption>(row.transform);
			// The same bind is set both as the row's bind and as its player-1 controller bind.
			option.keyBind = bind;
			option.player1ControllerKeyBind = bind;
			edit.keybindOptions.Add(option);
		}
		hero.ui.editControls = edit;
		return edit;
	}
}
