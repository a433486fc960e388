/*
 * Runs a local co-op setup menu that asks for the player count, then each player's name, then each
 * player's input type, and finally starts the dungeon with a persistent GameInfo object built from
 * those answers. Start sets up the scene and opens the first step. Each InitStep_ method sets
 * currentStep, the directive text and the visible choices or input box. Update reads keyboard and
 * InControl input every frame and moves between steps according to currentStep. The per-player
 * lists playerNames, playerInputTypes, assignedInputDevices and playerJoystickKeycodes grow in
 * step with each other, and their counts tell every step which player is current.
 */
using System.Text;
using UnityEngine;
using System;
using System.Collections.Generic;
using InControl;

/// <summary>
/// Steps go forwards by appending to the per-player lists and backwards by removing their last
/// entries. The Escape handling in Update must undo exactly what the matching forward step added,
/// or the lists fall out of line with each other.
/// </summary>
public class LocalCoopSetup : MonoBehaviour {
	public TouchScreenKeyboard touchscreenKeyboard;
	public LocalCoopSetupCameraShaker cameraShaker;
	public AudioSource errorSound;
	public OnscreenKeyboard onscreenKeyboard;
	public GUIText title;
	public List<GUIText> choices = new List<GUIText>();
	/// <summary>
	/// Filled by AddPossibleJoystickKeycodes in Start with buttons 0 to 19 of joysticks 1 to 4,
	/// which is 80 entries in that order.
	/// </summary>
	public List<KeyCode> possibleJoystickKeycodes = new List<KeyCode>();
	/// <summary>
	/// Keys that the name box listens for. This class only reads the list; Update turns digit keys
	/// into digits and appends every other key by its KeyCode name.
	/// </summary>
	public List<KeyCode> inputKeyCodes = new List<KeyCode>();
	/// <summary>
	/// One trimmed name per confirmed player. Its count plus one is the player number shown on the
	/// name step.
	/// </summary>
	public List<string> playerNames = new List<string>();
	/// <summary>
	/// One entry per player whose input choice was accepted. Its count plus one is the player
	/// number shown by the chooser.
	/// </summary>
	public List<LocalCoopSetupInputType> playerInputTypes = new List<LocalCoopSetupInputType>();
	/// <summary>
	/// One group per accepted input choice. The last group belongs to the player who is being
	/// mapped, and setup ends once its count equals playerNames.Count.
	/// </summary>
	public List<LocalCoopSetupJoystickKeycodes> playerJoystickKeycodes = new List<LocalCoopSetupJoystickKeycodes>();
	/// <summary>
	/// Devices already claimed by a player, with null for keyboard players so the indexes match
	/// playerInputTypes. Update ignores the active device when it appears here.
	/// </summary>
	public List<InputDevice> assignedInputDevices = new List<InputDevice>();
	/// <summary>
	/// Copied into GameInfo by InitStep_LoadDungeon, together with the two index lists below.
	/// </summary>
	public List<WiiUControllerType> wiiUControllerTypes = new List<WiiUControllerType>();
	public List<int> wiiUClassicControllerIndexes = new List<int>();
	public List<int> wiiUProControllerIndexes = new List<int>();
	public GameObject columnPrefab;
	public GameObject mainMenu;
	public GameObject columnsContainer;
	/// <summary>
	/// Chooses which branch of Update runs. Only the InitStep_ methods change it.
	/// </summary>
	public LocalCoopSetupStep currentStep;
	public GUIText directive;
	public GUIText choice0;
	public GUIText choice1;
	public GUIText choice2;
	public GUIText choice3;
	/// <summary>
	/// The highlighted choice. Update moves it with wrap-around and places choiceGlow on it.
	/// </summary>
	public GUIText choice;
	public GUITexture choiceGlow;
	public GUIText buttonToPress;
	public GUIText connectedGamepads;
	public GameObject inputBox;
	public GUIText inputBoxInput;
	/// <summary>
	/// Stays 0 until the player-count step sets it to 2, 3 or 4. After that it caps how many names
	/// are asked for.
	/// </summary>
	public int players = 0;
	public GameObject leftBlockContainer;
	public GameObject rightBlockContainer;
	public GameObject leftWallTileContainer;
	public AudioSource confirmSound;
	public AudioSource escapeSound;
	public AudioSource keyDownSound;
	public AudioSource letsPlay;
	public AudioSource pleaseEnterYourNames;
	public AudioSource pleaseSelectYourInputTypes;
	public AudioSource loading;
	public AudioSource music;
	/// <summary>
	/// Public flag. When it is true, the next Update runs the same back-step as the Escape key and
	/// clears the flag.
	/// </summary>
	public bool needToEscape = false;
	/// <summary>
	/// Public flag. When it is true and the name box is showing, the next Update treats it like
	/// Return and clears it.
	/// </summary>
	public bool needToConfirm = false;

	//*********************************
	// WII U ONLY STUFF
	//*********************************
	[Header("Wii U")]
	public GUIText consoleInstructionText;
	/// <summary>
	/// Counts the entries equal to ClassicController on each read, so it is 0 for an empty list.
	/// </summary>
	public int TotalClassicControllers
	{
		get
		{
			int total = 0;
			for (var i = 0; i < this.wiiUControllerTypes.Count; i++)
			{
				var controllerType = this.wiiUControllerTypes[i];
				if (controllerType == WiiUControllerType.ClassicController)
				{
					total++;
				}
			}
			return total;
		}
	}
	/// <summary>
	/// Counts the ProController entries the same way as TotalClassicControllers.
	/// </summary>
	public int TotalProControllers
	{
		get
		{
			int total = 0;
			for (var i = 0; i < this.wiiUControllerTypes.Count; i++)
			{
				var controllerType = this.wiiUControllerTypes[i];
				if (controllerType == WiiUControllerType.ProController)
				{
					total++;
				}
			}
			return total;
		}
	}

	//*********************************

	public void RepositionBlockContainers()
	{
		// Moves the left container's x to the world x of the screen's left edge and the right
		// container's x to the right edge, keeping y and z. Update calls this every frame, so the
		// containers follow changes to the camera or the screen size.
		var newPos = this.leftBlockContainer.transform.position;
		newPos.x = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;
		this.leftBlockContainer.transform.position = newPos;
		newPos = this.rightBlockContainer.transform.position;
		newPos.x = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
		this.rightBlockContainer.transform.position = newPos;
	}

	/// <summary>
	/// Sets the title, drops any NewGameInfo left from an earlier run, lays out wall tiles, applies
	/// the saved volumes and opens the player-count step.
	/// </summary>
	public void Start()
	{
		// A KEYBOARD_COOP tagged object switches the setup to keyboard-only mode. The same tag
		// check recurs in Update, EnableInputBox and InitStep_PlayerChooseInputType.
		if (GameObject.FindWithTag("KEYBOARD_COOP") != null)
		{
			this.title.text = LanguageManager.GetString("LocalCoop_TallowmereKeyboardCoopSetup");
		}
		else
		{
			this.title.text = LanguageManager.GetString("LocalCoop_TallowmereLocalCoopSetup");
		}

		// Find GameInfo GameObject and destroy it if it already exists
		var gameInfo = GameObject.Find("/NewGameInfo");
		// InitStep_LoadDungeon creates a fresh NewGameInfo, so an old one must not survive into
		// this run.
		if (gameInfo != null)
		{
			GameObject.Destroy(gameInfo);
		}

		AudioListener.volume = 1;

		// Clones the template tile again and again, with clone n placed n * 3 world units right of
		// the template. The loop stops once the newest clone reaches twice the screen width in
		// screen pixels; for example, at 100 pixels per unit and a 1920-pixel screen it stops at
		// about 39 clones.
		bool more = true;
		int amount = 0;
		while (more)
		{
			var tile = Instantiate(leftWallTileContainer, this.leftWallTileContainer.transform.position, Quaternion.identity);
			amount++;
			// Clones are parented beside the template, not under it.
			tile.transform.parent = this.leftWallTileContainer.transform.parent;
			var newPos = tile.transform.position;
			newPos.x += amount * 3;
			tile.transform.position = newPos;
			var screenPos = Camera.main.WorldToScreenPoint(tile.transform.position);
			if (screenPos.x >= Screen.width * 2)
			{
				more = false;
			}
		}

		// A missing preference counts as level 10. Each level is multiplied by 0.1 to give a
		// volume, so level 10 gives 1.0 and level 7 gives 0.7.
		int soundVolumeLevel = PlayerPrefs.HasKey("SfxVolumeLevel") ? PlayerPrefs.GetInt("SfxVolumeLevel") : 10;
		int musicVolumeLevel = PlayerPrefs.HasKey("MusicVolumeLevel") ? PlayerPrefs.GetInt("MusicVolumeLevel") : 10;

		this.confirmSound.volume = soundVolumeLevel * 0.1f;
		this.escapeSound.volume = soundVolumeLevel * 0.1f;
		this.keyDownSound.volume = soundVolumeLevel * 0.1f;

		AddPossibleJoystickKeycodes();

		// The menu is shown and the columns are hidden before the first step fills the menu in.
		columnsContainer.SetActive(false);
		mainMenu.SetActive(true);

		this.InitStep_HowManyPlayers();

		// Music
		this.music.volume = musicVolumeLevel * 0.1f;
		// Starts the music after a delay equal to the length in seconds of the letsPlay clip.
		this.Invoke("PlayMusic", this.letsPlay.clip.length);
	}

	public void PlayMusic()
	{
		this.music.Play();
	}

	/// <summary>
	/// Adds without any duplicate check, so a second call would repeat all 80 entries.
	/// </summary>
	public void AddPossibleJoystickKeycodes()
	{
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button0);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button1);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button2);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button3);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button4);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button5);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button6);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button7);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button8);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button9);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button10);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button11);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button12);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button13);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button14);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button15);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button16);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button17);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button18);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button19);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button0);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button1);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button2);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button3);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button4);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button5);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button6);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button7);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button8);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button9);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button10);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button11);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button12);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button13);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button14);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button15);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button16);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button17);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button18);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button19);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button0);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button1);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button2);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button3);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button4);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button5);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button6);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button7);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button8);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button9);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button10);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button11);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button12);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button13);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button14);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button15);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button16);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button17);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button18);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button19);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button0);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button1);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button2);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button3);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button4);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button5);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button6);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button7);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button8);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button9);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button10);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button11);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button12);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button13);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button14);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button15);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button16);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button17);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button18);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button19);
	}

	/// <summary>
	/// Chooses the step after a player's input choice or a mapped press. Keyboard players, and
	/// groups whose buttonsFinal count equals their buttons count, move on to the next player or to
	/// loading; any other group goes back to button mapping. It needs at least one entry in
	/// playerInputTypes.
	/// </summary>
	public void FinishSettingUpCurrentPlayerInput(LocalCoopSetupJoystickKeycodes currentKeycodeGroup)
	{
		var inputType = this.playerInputTypes[this.playerInputTypes.Count - 1];
		bool done = (currentKeycodeGroup.buttonsFinal.Count == currentKeycodeGroup.buttons.Count);
		if ( (inputType == LocalCoopSetupInputType.Keyboard) || done)
		{

			// The save only runs once the mapping is complete, because SaveJoystickButtons reads
			// buttonsFinal[0] through buttonsFinal[15].
			if (done)
			{
				// Finished assigning buttons. Save to PlayerPrefs
				SaveJoystickButtons();
			}


			// Every named player has a keycode group. For example, 3 names and 3 groups start
			// loading, while 3 names and 2 groups ask player 3 for an input type.
			if (this.playerJoystickKeycodes.Count == this.playerNames.Count)
			{
				this.InitStep_LoadDungeon();
			}
			else
			{
				this.InitStep_PlayerChooseInputType();
			}
		}
		else
		{
			InitStep_PlayerMapButtons();
		}
	}

	/// <summary>
	/// Runs its phases in order: escape handling, the gamepad list, button mapping, choice
	/// navigation and confirmation, glow placement, then typing in the name box. Escape, a mapped
	/// press and a confirmed choice each end the frame early, so one press never acts twice.
	/// </summary>
	public void Update()
	{
		var isEscaping = false;

		// ----- New Input system
		InputDevice inputDevice = null;

		// Get pressed InputDevice. We use it later to process input.
		if (!this.assignedInputDevices.Contains(InputManager.ActiveDevice))
		{
			// inputDevice stays null while the active device belongs to a player. Every later
			// device check tests for null, so such a pad cannot navigate, confirm or type.
			inputDevice = InputManager.ActiveDevice;
		}

		// Only while the onscreen keyboard is showing does the left trigger toggle its caps lock.
		if (this.onscreenKeyboard.gameObject.activeSelf)
		{
			if (inputDevice != null && inputDevice.LeftTrigger != null && inputDevice.LeftTrigger.WasPressed)
			{
				onscreenKeyboard.ToggleCapslock();
			}
		}

		// ----- End new Input system

		var chosen = false;
		var printLabel = false;

		// Called every frame so the side blocks stay at the screen edges.
		RepositionBlockContainers();

		// Escape
		bool wantsToEscape = false;
		wantsToEscape = Input.GetKeyDown(KeyCode.Escape);
		// Action2 is read from InputManager.ActiveDevice and not from inputDevice, so an already
		// claimed pad can still go back a step.
		if (isEscaping || this.needToEscape || 
			wantsToEscape ||
			(InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action2 != null && InputManager.ActiveDevice.Action2.WasPressed)
			)
		{
			this.needToEscape = false;
			this.escapeSound.Play();

			// Each branch undoes one forward step and opens the step before it.
			if (this.currentStep == LocalCoopSetupStep.HowManyPlayers)
			{
				this.ResetGameObjects();
				this.directive.text = LanguageManager.GetString("LocalCoop_ReturningToTheDungeon");
				this.consoleInstructionText.gameObject.SetActive(false);
				this.choiceGlow.gameObject.SetActive(false);
				// Leaving from the first step loads the dungeon scene without creating a
				// NewGameInfo.
				Application.LoadLevel("Dungeon-Day14");
			}
			else if (this.currentStep == LocalCoopSetupStep.PlayerEnterName)
			{
				// For example, with 2 names the second name is removed, and
				// InitStep_PlayerEnterName asks again for player 2 because it computes Count + 1.
				// With no names left, the player-count question returns.
				if (this.playerNames.Count > 0)
				{
					this.playerNames.RemoveAt(this.playerNames.Count - 1);
					this.InitStep_PlayerEnterName();
				}
				else
				{
					this.InitStep_HowManyPlayers();
				}
			}
			else if (this.currentStep == LocalCoopSetupStep.PlayerChooseInputType)
			{
				// The last player's input type, device and keycode group are removed together so
				// the three lists keep equal lengths. With no input types yet, the last name is
				// removed; playerNames is never empty here because the chooser only opens after
				// all names are entered.
				if (this.playerInputTypes.Count > 0)
				{
					this.playerInputTypes.RemoveAt(this.playerInputTypes.Count - 1);
					this.assignedInputDevices.RemoveAt(this.assignedInputDevices.Count - 1);
					this.playerJoystickKeycodes.RemoveAt(this.playerJoystickKeycodes.Count - 1);
					this.InitStep_PlayerChooseInputType();
				}
				else
				{
					this.playerNames.RemoveAt(this.playerNames.Count - 1);
					this.InitStep_PlayerEnterName();
				}
			}
			else if (this.currentStep == LocalCoopSetupStep.PlayerMapButtons)
			{
				// If any button is mapped, the last mapping is removed from both buttonsFinal and
				// axisNames and the same player is prompted again.
				var removedLast = false;
				if (this.playerJoystickKeycodes.Count > 0)
				{
					var currentPlayerKeycodeGroup = this.playerJoystickKeycodes[this.playerJoystickKeycodes.Count - 1];
					if (currentPlayerKeycodeGroup.buttonsFinal.Count > 0)
					{
						currentPlayerKeycodeGroup.buttonsFinal.RemoveAt(currentPlayerKeycodeGroup.buttonsFinal.Count - 1);
						currentPlayerKeycodeGroup.axisNames.RemoveAt(currentPlayerKeycodeGroup.axisNames.Count - 1);
						InitStep_PlayerMapButtons();
					}
					else
					{
						removedLast = true;
					}
				}
				else
				{
					removedLast = true;
				}

				// This is reached when no button has been mapped yet. The input type, assigned
				// device and keycode group for this player are dropped together, and the chooser
				// is shown again for the same player.
				if (removedLast)
				{
					this.playerInputTypes.RemoveAt(this.playerInputTypes.Count - 1);
					this.assignedInputDevices.RemoveAt(this.assignedInputDevices.Count - 1);
					this.playerJoystickKeycodes.RemoveAt(this.playerJoystickKeycodes.Count - 1);
					this.InitStep_PlayerChooseInputType();
				}
			}

			return;
		}

		// The text is rebuilt from empty each frame, so unplugged pads disappear from the list.
		this.connectedGamepads.text = string.Empty;

		if (GameObject.FindWithTag("KEYBOARD_COOP") != null)
		{
			this.connectedGamepads.text = string.Empty;
		}
		else
		{
			// Shows a header followed by one joystick name per line, or a warning when Unity
			// reports no joysticks.
			var joystickNames = Input.GetJoystickNames();
			if (joystickNames.Length > 0)
			{
				this.connectedGamepads.text += "\n\n\n" + LanguageManager.GetString("LocalCoop_GamepadsDetected_Colon");
				int i = 1;
				foreach (var gamepad in joystickNames)
				{
					this.connectedGamepads.text += "\n" + gamepad;
					i++;
				}
			}
			else
			{
				this.connectedGamepads.text += "\n\n" + LanguageManager.GetString("LocalCoop_WarningNoGamepadsDetected");
			}
		}

		// ---------------------
		// map buttons
		// ---------------------
		if (this.currentStep == LocalCoopSetupStep.PlayerMapButtons)
		{
			// The player being mapped owns the last keycode group. Its next prompt is
			// buttons[buttonsFinal.Count], so buttonsFinal.Count must be below buttons.Count here.
			printLabel = false;
			var currentPlayerIndex = this.playerJoystickKeycodes.Count;
			var currentPlayerKeycodeGroup = this.playerJoystickKeycodes[currentPlayerIndex - 1];

			//button
			var controllerSetupButton = new ControllerSetupButton();
			controllerSetupButton.displayName = 
				currentPlayerKeycodeGroup.buttons[currentPlayerKeycodeGroup.buttonsFinal.Count].displayName;
			if (inputDevice != null)
			{
				// Accepts Action1, or Start, Menu, Options or Pause on devices that have them.
				// HasControl is checked before GetControl so an absent control is never read.
				if (inputDevice.Action1 != null && inputDevice.Action1.WasPressed ||
				    (inputDevice.HasControl(InputControlType.Start) && inputDevice.GetControl(InputControlType.Start).WasPressed) ||
				    (inputDevice.HasControl(InputControlType.Menu) && inputDevice.GetControl(InputControlType.Menu).WasPressed) ||
				    (inputDevice.HasControl(InputControlType.Options) && inputDevice.GetControl(InputControlType.Options).WasPressed) ||
				    (inputDevice.HasControl(InputControlType.Pause) && inputDevice.GetControl(InputControlType.Pause).WasPressed))
				{
					currentPlayerKeycodeGroup.inputDevice = inputDevice;
					printLabel = true;

					// From the next frame on this device counts as claimed, so inputDevice is null
					// whenever it is the active one.
					this.assignedInputDevices.Add(inputDevice);

					// A short rumble confirms the press on the pad itself.
					inputDevice.Vibrate(0.5f, 0.15f);

					this.confirmSound.Play();
				}
			}

			if (printLabel)
			{
				// Returning here keeps the same Action1 press from also confirming a choice below.
				FinishSettingUpCurrentPlayerInput(currentPlayerKeycodeGroup);
				return;
			}
		}

		// Choices
		if (this.choices.Count > 0)
		{
			// needsLeft and needsRight are never set to true, so only down and up keys or stick
			// and d-pad presses move the choice.
			var needsLeft = false;
			var needsRight = false;
			var needsDown = false;
			var needsUp = false;

			// do we need to go forwards or backwards?
			needsDown = Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S);
			needsUp = Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W);

			// Moves to the next choice with wrap-around. With 3 choices and index 2, seek becomes
			// 3, which equals Count, so it wraps to 0. If choice is not in the list, IndexOf gives
			// -1 and seek becomes 0.
			if (needsRight || needsDown || 
				(inputDevice != null && inputDevice.LeftStickDown != null && inputDevice.LeftStickDown.WasPressed) ||
				(inputDevice != null && inputDevice.DPadDown != null && inputDevice.DPadDown.WasPressed))
			{
				var seek = this.choices.IndexOf(this.choice) + 1;
				if (this.choices.Count == seek)
				{
					seek = 0;
				}
				this.SelectChoice(this.choices[seek]);
			}
			else
			{
				if (needsLeft || needsUp ||
				    (inputDevice != null && inputDevice.LeftStickUp != null && inputDevice.LeftStickUp.WasPressed) ||
				    (inputDevice != null && inputDevice.DPadUp != null && inputDevice.DPadUp.WasPressed))
				{
					// Moves to the previous choice with wrap-around. From index 0, seek becomes -1
					// and wraps to Count - 1.
					var seek = this.choices.IndexOf(this.choice) - 1;
					if (seek < 0)
					{
						seek = this.choices.Count - 1;
					}
					this.SelectChoice(this.choices[seek]);
				}
			}
		}

		// check for chosen OR if needsConfirm
		var needsConfirmChoice = false;
		// Keyboard confirmation uses Return or E. A pad confirms with Action1.
		var needsChosenKey = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E);
		if (this.choices.Count > 0)
		{
			if (needsConfirmChoice || needsChosenKey || (inputDevice != null && inputDevice.Action1 != null && inputDevice.Action1.WasPressed))
			{
				var acceptedChoice = true;

				// The highlighted text is compared against the localized labels. If none of them
				// match, players keeps its old value.
				if (this.currentStep == LocalCoopSetupStep.HowManyPlayers)
				{
					if (this.choice.text == LanguageManager.GetString("LocalCoop_NumberOfPlayers_Two"))
					{
						this.players = 2;
					}
					else if (this.choice.text == LanguageManager.GetString("LocalCoop_NumberOfPlayers_Three"))
					{
						this.players = 3;
					}
					else if (this.choice.text == LanguageManager.GetString("LocalCoop_NumberOfPlayers_Four"))
					{
						this.players = 4;
					}

					this.InitStep_PlayerEnterName();
				}
				else if (this.currentStep == LocalCoopSetupStep.PlayerChooseInputType)
				{
					// A new keycode group is created for the player being asked.
					var newLocalJoystickGroup = new LocalCoopSetupJoystickKeycodes();

					// Gamepad options are accepted only from a pad's Action1 press with no Return
					// or E in the same frame, and they bind that pad. The keyboard option is
					// accepted only from Return or E. Any other combination is rejected with a
					// shake.
					if (needsConfirmChoice)
					{
						// don't change anything.
					}
					else if (!needsChosenKey && this.choice.text == LanguageManager.GetString("LocalCoop_PlayStationGamepad") && inputDevice != null && inputDevice.Action1 != null && inputDevice.Action1.WasPressed)
					{
						this.playerInputTypes.Add(LocalCoopSetupInputType.PlayStation);
						newLocalJoystickGroup.inputDevice = inputDevice;

						this.assignedInputDevices.Add(inputDevice);
					}
					else 
					if (!needsChosenKey && (this.choice.text == LanguageManager.GetString("LocalCoop_XboxGamepad") || this.choice.text == "Xbox Gamepad with TattieBogle driver") && inputDevice != null && inputDevice.Action1 != null && inputDevice.Action1.WasPressed)
					{
						this.playerInputTypes.Add(LocalCoopSetupInputType.Xbox);
						newLocalJoystickGroup.inputDevice = inputDevice;

						this.assignedInputDevices.Add(inputDevice);
					}
					else
					if (needsChosenKey && (this.choice.text == LanguageManager.GetString("LocalCoop_KeyboardAndMouse") || this.choice.text == LanguageManager.GetString("LocalCoop_Keyboard")))
					{
						// Storing null keeps assignedInputDevices the same length as
						// playerInputTypes.
						this.assignedInputDevices.Add(null);
						this.playerInputTypes.Add(LocalCoopSetupInputType.Keyboard);
					}
					else
					{
						acceptedChoice = false;
						this.ShakeWithError();
					}

					// The new group is added before FinishSettingUpCurrentPlayerInput runs,
					// because that method compares the group count with the name count.
					if (acceptedChoice)
					{
						newLocalJoystickGroup.Setup(LocalCoopSetupInputType.Keyboard);
						this.playerJoystickKeycodes.Add(newLocalJoystickGroup);

						this.FinishSettingUpCurrentPlayerInput(newLocalJoystickGroup);
					}
				}

				// The confirm sound plays only on acceptance. chosen is still set when the choice
				// is rejected, so the frame ends either way.
				if (acceptedChoice)
				{
					this.confirmSound.Play();
				}

				chosen = true;
			}
		}

		if (this.choices.Count > 0)
		{
			// Only the glow's y changes, to 18 pixels below the screen-rect centre of the
			// highlighted text. For example, a centre at y 300 puts the inset at y 282, and x,
			// width and height stay the same.
			this.choiceGlow.pixelInset = new Rect(this.choiceGlow.pixelInset.x, this.choice.GetScreenRect().center.y - 18, this.choiceGlow.pixelInset.width, this.choiceGlow.pixelInset.height);
			if (!this.choiceGlow.gameObject.activeSelf)
			{
				this.choiceGlow.gameObject.SetActive(true);
			}
		}
		else
		{
			if (this.choiceGlow.gameObject.activeSelf)
			{
				this.choiceGlow.gameObject.SetActive(false);
			}
		}

		// Don't let the user backspace/escape back onto the choice screen
		if (chosen)
		{
			return;
		}

		// The name box is only handled on frames where no choice was confirmed.
		if (this.inputBox.activeSelf)
		{
			// input validate
			if (this.inputBoxInput.text.Length < 18)
			{
				// Typing works only while the text is under 18 characters. If several keys are
				// pressed in the same frame, each one is appended in list order.
				foreach (var keyCode in this.inputKeyCodes)
				{
					if (Input.GetKeyDown(keyCode))
					{
						// Digit keys are mapped by hand because their KeyCode names, such as
						// Alpha0, are not the characters themselves.
						if (keyCode == KeyCode.Alpha0)
						{
							this.inputBoxInput.text += "0";
							this.keyDownSound.Play();
						}
						else if (keyCode == KeyCode.Alpha1)
						{
							this.inputBoxInput.text += "1";
							this.keyDownSound.Play();
						}
						else if (keyCode == KeyCode.Alpha2)
						{
							this.inputBoxInput.text += "2";
							this.keyDownSound.Play();
						}
						else if (keyCode == KeyCode.Alpha3)
						{
							this.inputBoxInput.text += "3";
							this.keyDownSound.Play();
						}
						else if (keyCode == KeyCode.Alpha4)
						{
							this.inputBoxInput.text += "4";
							this.keyDownSound.Play();
						}
						else if (keyCode == KeyCode.Alpha5)
						{
							this.inputBoxInput.text += "5";
							this.keyDownSound.Play();
						}
						else if (keyCode == KeyCode.Alpha6)
						{
							this.inputBoxInput.text += "6";
							this.keyDownSound.Play();
						}
						else if (keyCode == KeyCode.Alpha7)
						{
							this.inputBoxInput.text += "7";
							this.keyDownSound.Play();
						}
						else if (keyCode == KeyCode.Alpha8)
						{
							this.inputBoxInput.text += "8";
							this.keyDownSound.Play();
						}
						else if (keyCode == KeyCode.Alpha9)
						{
							this.inputBoxInput.text += "9";
							this.keyDownSound.Play();
						}
						else if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
						{
							this.inputBoxInput.text += keyCode.ToString().ToUpper();
							this.keyDownSound.Play();
						}
						else
						{
							this.inputBoxInput.text += keyCode.ToString().ToLower();
							this.keyDownSound.Play();
						}
					}
				}
			}

			if (Input.GetKeyDown(KeyCode.Space))
			{
				// A space is added only if the text is empty or does not already end in a space,
				// which prevents doubled spaces. A leading space is removed by Trim on confirm.
				if (this.inputBoxInput.text.Length == 0 || this.inputBoxInput.text.Substring(this.inputBoxInput.text.Length - 1, 1) != " ")
				{
					this.inputBoxInput.text += " ";
					this.keyDownSound.Play();
				}
			}

			// backspace
			var needsBackspace = false;
			needsBackspace = Input.GetKeyDown(KeyCode.Backspace);
			// Backspace or a pad's Action3 removes the last character. Empty text is left as it
			// is.
			if (needsBackspace || (inputDevice != null && inputDevice.Action3 != null && inputDevice.Action3.WasPressed))
			{
				if (this.inputBoxInput.text.Length > 0)
				{
					this.inputBoxInput.text = 
						this.inputBoxInput.text.Substring(0, this.inputBoxInput.text.Length - 1);
					
					this.keyDownSound.Play();
				}
			}

			// check for confirmation and that user does not exit
			var needsConfirm = false;
			needsConfirm = Input.GetKeyDown(KeyCode.Return);
			// Return, a pad's Start or the needToConfirm flag confirms the name. Empty text shakes
			// with an error instead.
			if (needsConfirm || (inputDevice != null && inputDevice.HasControl(InputControlType.Start) && inputDevice.GetControl(InputControlType.Start).WasPressed) || this.needToConfirm)
			{
				this.needToConfirm = false;
				if (this.inputBoxInput.text.Length != 0)
				{
					if (this.currentStep == LocalCoopSetupStep.PlayerEnterName)
					{
						this.confirmSound.Play();

						// For example, with players set to 3 the second name gives a count of 2,
						// which is below 3, so player 3 is asked next. The third name moves on to
						// the input chooser.
						this.playerNames.Add(this.inputBoxInput.text.Trim());

						if (this.playerNames.Count < this.players)
						{
							this.InitStep_PlayerEnterName();
						}
						else
						{
							this.InitStep_PlayerChooseInputType();
						}
					}
				}
				else
				{
					this.ShakeWithError();
				}
			}
		}
	}

	public void CancelVibrations()
	{
		// Keyboard players hold null here and are skipped.
		foreach (var inputDevice in this.assignedInputDevices)
		{
			if (inputDevice != null)
			{
				inputDevice.Vibrate(0);
			}
		}
	}

	public void ShakeWithError()
	{
		this.cameraShaker.Shake();
		this.errorSound.Play();
	}

	/// <summary>
	/// Only records the choice and plays a click. Update moves the glow to the new choice on its
	/// next pass.
	/// </summary>
	public void SelectChoice(GUIText newChoice)
	{
		this.choice = newChoice;
		this.keyDownSound.Play();
	}

	/// <summary>
	/// The label needs a child named TextShadow that carries a GUIText, and it mirrors the same
	/// text there. Showing the label undoes the hiding done by ClearChoices.
	/// </summary>
	public void SetChoiceText(GUIText choice, string newString)
	{
		choice.text = newString;
		
		choice.transform.Find("TextShadow").GetComponent<GUIText>().text = newString;

		choice.gameObject.SetActive(true);
	}

	/// <summary>
	/// All four labels are hidden; SetChoiceText shows again those that a step uses.
	/// </summary>
	public void ClearChoices()
	{
		// clean up
		this.choices.Clear();
		this.choice0.gameObject.SetActive(false);
		this.choice1.gameObject.SetActive(false);
		this.choice2.gameObject.SetActive(false);
		this.choice3.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears the text first, so callers fill it in afterwards. Outside keyboard-only mode it moves
	/// the directive and box up and shows the onscreen keyboard; ResetGameObjects moves them back
	/// down.
	/// </summary>
	public void EnableInputBox()
	{
		this.inputBoxInput.text = string.Empty;
		this.inputBox.SetActive(true);
		if (GameObject.FindWithTag("KEYBOARD_COOP") == null)
		{
			// reposition directive
			this.onscreenKeyboard.useAnyInputDevice = true;
			this.directive.transform.localPosition = new Vector3(directive.transform.localPosition.x, 1.3f, directive.transform.localPosition.z);
			
			// reposition input box
			this.inputBox.transform.localPosition = new Vector3(inputBox.transform.localPosition.x, 1.24f, inputBox.transform.localPosition.z);
			
			// enable onscreen keyboard
			this.onscreenKeyboard.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Each InitStep_ method calls this first, so every step starts with no choices, no input box,
	/// no onscreen keyboard and no button prompt.
	/// </summary>
	public void ResetGameObjects()
	{
		this.inputBox.SetActive(false);
		this.onscreenKeyboard.gameObject.SetActive(false);
		
		this.ClearChoices();
		this.directive.transform.localPosition = new Vector3(directive.transform.localPosition.x, 1.156498f, directive.transform.localPosition.z);
		this.inputBox.transform.localPosition = new Vector3(inputBox.transform.localPosition.x, 1.09f, inputBox.transform.localPosition.z);
		this.buttonToPress.gameObject.SetActive(false);
	}

	/// <summary>
	/// Offers 2, 3 or 4 players with the first option highlighted. The Update confirm branch turns
	/// the chosen text into the players value.
	/// </summary>
	public void InitStep_HowManyPlayers()
	{
		this.ResetGameObjects();

		this.currentStep = LocalCoopSetupStep.HowManyPlayers;
		this.directive.text = LanguageManager.GetString("LocalCoop_HowManyPlayers");

		this.choices.Add(this.choice0);
		this.choices.Add(this.choice1);
		this.choices.Add(this.choice2);

		this.SetChoiceText(this.choice0, LanguageManager.GetString("LocalCoop_NumberOfPlayers_Two"));
		this.SetChoiceText(this.choice1, LanguageManager.GetString("LocalCoop_NumberOfPlayers_Three"));
		this.SetChoiceText(this.choice2, LanguageManager.GetString("LocalCoop_NumberOfPlayers_Four"));

		this.SelectChoice(this.choices[0]);
	}

	public void InitStep_PlayerEnterName()
	{
		this.ResetGameObjects();
		
		this.currentStep = LocalCoopSetupStep.PlayerEnterName;
		
		// get current number
		var currentPlayerNum = this.playerNames.Count + 1;
		
		// %NUMBER% in the localized text is replaced by the player number; for player 2 it becomes
		// "2".
		var sb = new StringBuilder();
		sb.Append(LanguageManager.GetString("LocalCoop_PleaseEnterPlayerXName"));
		sb.Replace("%NUMBER%", currentPlayerNum.ToString());
		this.directive.text = sb.ToString();
		// Called before the prefill below, because EnableInputBox empties the text.
		this.EnableInputBox();

		// inject what was written previously
		if (playerNames.Count >= currentPlayerNum && playerNames[currentPlayerNum - 1].Length > 0) // we are revisiting a name entry after a change of mind
		{
			this.inputBoxInput.text = playerNames[currentPlayerNum - 1];
		}
		else // new name
		{
			// New entries are prefilled from the PreviousPlayerName key that InitStep_LoadDungeon
			// wrote for that slot. With no saved name, the localized "Player X" text is used.
			if (PlayerPrefs.HasKey("PreviousPlayerName" + currentPlayerNum))
			{
				this.inputBoxInput.text = PlayerPrefs.GetString("PreviousPlayerName" + currentPlayerNum);
			}
			else
			{
				sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("LocalCoop_PlayerX"));
				sb.Replace("%NUMBER%", currentPlayerNum.ToString());
				this.inputBoxInput.text = sb.ToString();
			}
		}
	}

	/// <summary>
	/// The player number comes from the count of input types, and the name comes from playerNames
	/// at the same index.
	/// </summary>
	public void InitStep_PlayerChooseInputType()
	{
		this.ResetGameObjects();
		// get current number
		var currentPlayerNum = this.playerInputTypes.Count + 1;
		
		var sb = new StringBuilder();
		sb.Append(LanguageManager.GetString("LocalCoop_PlayerXNameChooseYourInputType"));
		sb.Replace("%NUMBER%", currentPlayerNum.ToString());
		sb.Replace("%NAME%", this.playerNames[currentPlayerNum - 1]);

		this.directive.text = sb.ToString();

		this.currentStep = LocalCoopSetupStep.PlayerChooseInputType;

		// Keyboard-only mode offers a single option. Otherwise the keyboard option is listed only
		// while no player has chosen keyboard, which allows at most one keyboard player.
		if (GameObject.FindWithTag("KEYBOARD_COOP") != null)
		{
			this.choices.Add(this.choice0);
		}
		else
		{
			this.choices.Add(this.choice0);
			this.choices.Add(this.choice1);
			if (!KeyboardHasBeenChosen()) 
			{
				this.choices.Add(this.choice2);
			}
		}
		
		// set choice text. Order must be same as what was set up above.
		if (GameObject.FindWithTag("KEYBOARD_COOP") != null)
		{
			SetChoiceText(this.choice0, LanguageManager.GetString("LocalCoop_Keyboard"));
		}
		else
		{
			if (!KeyboardHasBeenChosen())
			{
				SetChoiceText(this.choice0, LanguageManager.GetString("LocalCoop_XboxGamepad"));
				SetChoiceText(this.choice1, LanguageManager.GetString("LocalCoop_PlayStationGamepad"));
				SetChoiceText(this.choice2, LanguageManager.GetString("LocalCoop_KeyboardAndMouse"));
			}
			else
			{
				SetChoiceText(this.choice0, LanguageManager.GetString("LocalCoop_XboxGamepad"));
				SetChoiceText(this.choice1, LanguageManager.GetString("LocalCoop_PlayStationGamepad"));
			}
		}
		
		// The first option starts highlighted at every visit, including after going back.
		this.SelectChoice(choices[0]);
	}

	/// <summary>
	/// True once any earlier player has chosen keyboard input.
	/// </summary>
	bool KeyboardHasBeenChosen()
	{
		return this.playerInputTypes.Contains(LocalCoopSetupInputType.Keyboard);
	}

	/// <summary>
	/// The player number is the count of keycode groups, and the prompt is the group's next
	/// unmapped button, shown in upper case.
	/// </summary>
	public void InitStep_PlayerMapButtons()
	{
		this.ResetGameObjects();
		this.currentStep = LocalCoopSetupStep.PlayerMapButtons;
		var currentPlayerNum = this.playerJoystickKeycodes.Count;
		var currentPlayerKeycodeGroup = this.playerJoystickKeycodes[currentPlayerNum - 1];
		var controllerSetupButton = currentPlayerKeycodeGroup.buttons[currentPlayerKeycodeGroup.buttonsFinal.Count];

		var sb = new StringBuilder();
		sb.Append(LanguageManager.GetString("LocalCoop_PlayerXNamePleasePress"));
		sb.Replace("%NUMBER%", currentPlayerNum.ToString());
		sb.Replace("%NAME%", this.playerNames[currentPlayerNum - 1]);

		this.directive.text = sb.ToString();
		this.buttonToPress.text = controllerSetupButton.displayName.ToUpper();
		this.buttonToPress.gameObject.SetActive(true);
	}

	/// <summary>
	/// Builds a NewGameInfo object that lasts into the dungeon scene, fills it from the per-player
	/// lists, saves each name under PreviousPlayerName1, PreviousPlayerName2 and so on, then loads
	/// the scene.
	/// </summary>
	public void InitStep_LoadDungeon()
	{
		PlayerPrefsManager.SavePlayerPrefs();

		this.ResetGameObjects();
		this.directive.text = LanguageManager.GetString("LocalCoop_Loading_Dots");
		this.consoleInstructionText.gameObject.SetActive(false);
		this.currentStep = LocalCoopSetupStep.LoadingDungeon;
		
		var newGameInfo = new GameObject();
		newGameInfo.name = "NewGameInfo";
		// Without DontDestroyOnLoad, LoadLevel would destroy the object before the dungeon could
		// read it. The Start method of this scene removes any copy that is left over.
		DontDestroyOnLoad(newGameInfo);
		
		var gameInfo = newGameInfo.AddComponent<GameInfo>();
		gameInfo.gameMode = GameMode.LocalCoop;

		// totalPlayers comes from the name count, not from players, although both are equal once
		// all names are confirmed.
		gameInfo.totalPlayers = this.playerNames.Count;
		
		int currentPlayerNum = 1;
		foreach (var playerName in this.playerNames)
		{
			gameInfo.playerNames.Add(playerName);
			PlayerPrefs.SetString("PreviousPlayerName" + currentPlayerNum, playerName);
			currentPlayerNum++;
		}
		
		PlayerPrefsManager.SavePlayerPrefs();

		foreach (var playerInputType in this.playerInputTypes)
		{
			gameInfo.PlayerInputTypes.Add(playerInputType);
		}
		foreach (var playerJoystickKeycodes in this.playerJoystickKeycodes)
		{
			gameInfo.playerJoystickKeycodes.Add(playerJoystickKeycodes);
		}

		foreach (var wiiUControllerType in this.wiiUControllerTypes)
		{
			gameInfo.wiiUControllerTypes.Add(wiiUControllerType);
		}
		foreach (var wiiUClassicControllerIndex in this.wiiUClassicControllerIndexes)
		{
			gameInfo.wiiUClassicControllerIndexes.Add(wiiUClassicControllerIndex);
		}
		foreach (var wiiUProControllerIndex in this.wiiUProControllerIndexes)
		{
			gameInfo.wiiUProControllerIndexes.Add(wiiUProControllerIndex);
		}
		
		Application.LoadLevel("Dungeon-Day14");
	}

	/// <summary>
	/// Saves the last player's first 16 mapped buttons by position. For example, for player 2,
	/// buttonsFinal[0] is stored under Player2_PS3Controller_Up and buttonsFinal[15] under
	/// Player2_PS3Controller_R3. It needs at least 16 entries in buttonsFinal.
	/// </summary>
	public void SaveJoystickButtons()
	{
		var playerCount = this.playerJoystickKeycodes.Count;
		var localKeycodesGroup = this.playerJoystickKeycodes[playerCount - 1];

		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Up", localKeycodesGroup.buttonsFinal[0].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Down", localKeycodesGroup.buttonsFinal[1].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Left", localKeycodesGroup.buttonsFinal[2].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Right", localKeycodesGroup.buttonsFinal[3].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Select", localKeycodesGroup.buttonsFinal[4].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Start", localKeycodesGroup.buttonsFinal[5].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Triangle", localKeycodesGroup.buttonsFinal[6].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Circle", localKeycodesGroup.buttonsFinal[7].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Cross", localKeycodesGroup.buttonsFinal[8].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_Square", localKeycodesGroup.buttonsFinal[9].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_L1", localKeycodesGroup.buttonsFinal[10].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_L2", localKeycodesGroup.buttonsFinal[11].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_L3", localKeycodesGroup.buttonsFinal[12].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_R1", localKeycodesGroup.buttonsFinal[13].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_R2", localKeycodesGroup.buttonsFinal[14].keyCode.ToString());
		PlayerPrefs.SetString("Player" + playerCount + "_PS3Controller_R3", localKeycodesGroup.buttonsFinal[15].keyCode.ToString());
	}
}
