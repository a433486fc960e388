/*
 * Runs a paused, full-screen menu where one hero views and rebinds controls. ShowControls must be
 * called first: it stores the hero that Update reads, sets the texts, freezes time, puts the arrow
 * on row 0 and enables the object. Update then moves keybindIndex through keybindOptions. Confirm
 * on a rebindable row sets waitingForInput, and later frames write the next key or gamepad button
 * into that row's HeroInputOption and save it. Interact clears a binding, and Escape, Pause,
 * GoBack or a screen touch closes the menu and restores time. ShowPs3Buttons refreshes each row's
 * text and button icon and raises a flag that makes Update finish with UpdateAllTexts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Linq;

public class EditControls : MonoBehaviour
{

	/// <summary>
	/// Panel pieces whose pixelInset OnEnable adjusts for some languages: the first three are
	/// widened, and rightBorder is moved instead of resized.
	/// </summary>
	public GUITexture backgroundTexture;
	public GUITexture topBorder;
	public GUITexture bottomBorder;
	public GUITexture rightBorder;
	public GUIText toChangeMessage;
	/// <summary>
	/// Rows made visible only for keyboard players in ShowControls; when devConsole2 is inactive,
	/// arrow navigation steps over its index.
	/// </summary>
	public GameObject devConsole1;
	public GameObject devConsole2;
	public GUIText title;

	/// <summary>
	/// Index into keybindOptions of the row under the arrow. Update wraps it, so it normally stays
	/// within 0..Count-1, and UpdateArrowPosition derives the arrow's height from it.
	/// </summary>
	public int keybindIndex;

	public GUITexture arrow;
	/// <summary>
	/// Set when a rebindable row is confirmed; while true, Update captures the next key or button
	/// instead of navigating.
	/// </summary>
	public bool waitingForInput = false;

	/// <summary>
	/// Rows in on-screen order, because the arrow offset is computed from the list index.
	/// </summary>
	public List<KeybindOption> keybindOptions = new List<KeybindOption>();

	public AudioSource moveArrowSound;
	public AudioSource preChangeSound;
	public AudioSource cancelSound;
	public AudioSource applySound;
	public AudioSource resetSound;
	public AudioSource switchInputTypeSound;
	public AudioSource errorSound;

	public GUIText visitIxreNex;
		

	public Hero hero;
	public HeroInputOption currentHeroInputOption;

	/// <summary>
	/// Filled in Awake and scanned in order during keyboard capture, so an earlier entry wins if
	/// several keys go down in one frame.
	/// </summary>
	public List<KeyCode> bigListOfKeyCodes = new List<KeyCode>();
	public List<string> bigListOfButtonStrings = new List<string>();

	/// <summary>
	/// Reset at the start of every Update and set by ShowPs3Buttons, so only calls made during the
	/// same Update trigger the closing UpdateAllTexts.
	/// </summary>
	public bool ps3ButtonsHaveBeenShown;

	/// <summary>
	/// Checked alongside Escape, Pause and GoBack to close the menu, and cleared on close so it
	/// does not close the menu again on its next opening.
	/// </summary>
	public bool userTouchedTheScreen;
	

	/// <summary>
	/// Runs each time the object is enabled, so the width follows the language current at that
	/// moment; languages not listed leave the insets as authored.
	/// </summary>
	void OnEnable()
	{
		bool isSpecialLanguage = false;
		int newWidth = 0;

		Language l = LanguageManager.Global.currentLanguage;
		if( l == Language.Spanish )
		{
			isSpecialLanguage = true;
			newWidth = 650;
		} else        
		if( l == Language.Russian )
		{
			isSpecialLanguage = true;
			newWidth = 610;
		} else        
		if( l == Language.German )
		{ 
			isSpecialLanguage = true;
			newWidth = 550;
		} else        
		if( l == Language.Finnish )
		{
			isSpecialLanguage = true;
			newWidth = 600;
		} else
        if( l == Language.PortugueseBrazil )
        {
            isSpecialLanguage = true;
            newWidth = 600;
        }

		// Only the width changes on the three textures; their x, y and height stay as they were.
		if( isSpecialLanguage )
		{
			Rect r = backgroundTexture.pixelInset;
			r.width = newWidth;
			backgroundTexture.pixelInset = r;

			r = topBorder.pixelInset;
			r.width = newWidth;
			topBorder.pixelInset = r;

			r = bottomBorder.pixelInset;
			r.width = newWidth;
			bottomBorder.pixelInset = r;

			r = rightBorder.pixelInset;
			Rect oldBackgroundRect = backgroundTexture.pixelInset;
			// Places the right border at the new right edge, for example a background x of 10 with
			// Spanish width 650 puts the border at x 660.
			r.x = oldBackgroundRect.x + backgroundTexture.pixelInset.width;
			rightBorder.pixelInset = r;
		}

		// Sets this object's own GUIText to the localized menu label.
		GetComponent<GUIText>().text = LanguageManager.GetString( "MassiveGui_Controls" );
	}

	/// <summary>
	/// Fills both lookup lists once per component. Awake runs before the first OnEnable or Update,
	/// so the lists are ready whenever capture starts.
	/// </summary>
	public void Awake()
	{
		// Button labels in the same wording that Update writes after the "Pn " prefix and that
		// ShowPs3Buttons passes to HeroInput.GetButtonMaterialFromButtonName.
		bigListOfButtonStrings.Add( "Back / Select" );
		bigListOfButtonStrings.Add( "Start" );
		bigListOfButtonStrings.Add( "A / Cross" );
		bigListOfButtonStrings.Add( "B / Circle" );
		bigListOfButtonStrings.Add( "X / Square" );
		bigListOfButtonStrings.Add( "Y / Triangle" );
		bigListOfButtonStrings.Add( "Left Bumper / L1" );
		bigListOfButtonStrings.Add( "Left Trigger / L2" );
		bigListOfButtonStrings.Add( "Right Bumper / R1" );
		bigListOfButtonStrings.Add( "Right Trigger / R2" );
		bigListOfButtonStrings.Add( "D-Pad Up" );
		bigListOfButtonStrings.Add( "D-Pad Down" );
		bigListOfButtonStrings.Add( "D-Pad Left" );
		bigListOfButtonStrings.Add( "D-Pad Right" );

		// Escape is not in this list, so during keyboard capture it can only cancel and can never
		// be bound.
		bigListOfKeyCodes.Add( KeyCode.None );
        bigListOfKeyCodes.Add( KeyCode.Backspace );
        bigListOfKeyCodes.Add( KeyCode.Delete );
        bigListOfKeyCodes.Add( KeyCode.Tab );
        bigListOfKeyCodes.Add( KeyCode.Clear );
        bigListOfKeyCodes.Add( KeyCode.Pause );
        bigListOfKeyCodes.Add( KeyCode.Space );
        bigListOfKeyCodes.Add( KeyCode.Keypad0 );
        bigListOfKeyCodes.Add( KeyCode.Keypad1 );
        bigListOfKeyCodes.Add( KeyCode.Keypad2 );
        bigListOfKeyCodes.Add( KeyCode.Keypad3 );
        bigListOfKeyCodes.Add( KeyCode.Keypad4 );
        bigListOfKeyCodes.Add( KeyCode.Keypad5 );
        bigListOfKeyCodes.Add( KeyCode.Keypad6 );
        bigListOfKeyCodes.Add( KeyCode.Keypad7 );
        bigListOfKeyCodes.Add( KeyCode.Keypad8 );
        bigListOfKeyCodes.Add( KeyCode.Keypad9 );
        bigListOfKeyCodes.Add( KeyCode.KeypadPeriod );
        bigListOfKeyCodes.Add( KeyCode.KeypadDivide );
        bigListOfKeyCodes.Add( KeyCode.KeypadMultiply );
        bigListOfKeyCodes.Add( KeyCode.KeypadMinus );
        bigListOfKeyCodes.Add( KeyCode.KeypadPlus );
        bigListOfKeyCodes.Add( KeyCode.KeypadEnter );
        bigListOfKeyCodes.Add( KeyCode.KeypadEquals );
        bigListOfKeyCodes.Add( KeyCode.UpArrow );
        bigListOfKeyCodes.Add( KeyCode.DownArrow );
        bigListOfKeyCodes.Add( KeyCode.RightArrow );
        bigListOfKeyCodes.Add( KeyCode.LeftArrow );
        bigListOfKeyCodes.Add( KeyCode.Insert );
        bigListOfKeyCodes.Add( KeyCode.Home );
        bigListOfKeyCodes.Add( KeyCode.End );
        bigListOfKeyCodes.Add( KeyCode.PageUp );
        bigListOfKeyCodes.Add( KeyCode.PageDown );
        bigListOfKeyCodes.Add( KeyCode.F1 );
        bigListOfKeyCodes.Add( KeyCode.F2 );
        bigListOfKeyCodes.Add( KeyCode.F3 );
        bigListOfKeyCodes.Add( KeyCode.F4 );
        bigListOfKeyCodes.Add( KeyCode.F5 );
        bigListOfKeyCodes.Add( KeyCode.F6 );
        bigListOfKeyCodes.Add( KeyCode.F7 );
        bigListOfKeyCodes.Add( KeyCode.F8 );
        bigListOfKeyCodes.Add( KeyCode.F9 );
        bigListOfKeyCodes.Add( KeyCode.F10 );
        bigListOfKeyCodes.Add( KeyCode.F11 );
        bigListOfKeyCodes.Add( KeyCode.F12 );
        bigListOfKeyCodes.Add( KeyCode.F13 );
        bigListOfKeyCodes.Add( KeyCode.F14 );
        bigListOfKeyCodes.Add( KeyCode.F15 );
        bigListOfKeyCodes.Add( KeyCode.Alpha0 );
        bigListOfKeyCodes.Add( KeyCode.Alpha1 );
        bigListOfKeyCodes.Add( KeyCode.Alpha2 );
        bigListOfKeyCodes.Add( KeyCode.Alpha3 );
        bigListOfKeyCodes.Add( KeyCode.Alpha4 );
        bigListOfKeyCodes.Add( KeyCode.Alpha5 );
        bigListOfKeyCodes.Add( KeyCode.Alpha6 );
        bigListOfKeyCodes.Add( KeyCode.Alpha7 );
        bigListOfKeyCodes.Add( KeyCode.Alpha8 );
        bigListOfKeyCodes.Add( KeyCode.Alpha9 );
        bigListOfKeyCodes.Add( KeyCode.Exclaim );
        bigListOfKeyCodes.Add( KeyCode.DoubleQuote );
        bigListOfKeyCodes.Add( KeyCode.Hash );
        bigListOfKeyCodes.Add( KeyCode.Dollar );
        bigListOfKeyCodes.Add( KeyCode.Ampersand );
        bigListOfKeyCodes.Add( KeyCode.Quote );
        bigListOfKeyCodes.Add( KeyCode.LeftParen );
        bigListOfKeyCodes.Add( KeyCode.RightParen );
        bigListOfKeyCodes.Add( KeyCode.Asterisk );
        bigListOfKeyCodes.Add( KeyCode.Plus );
        bigListOfKeyCodes.Add( KeyCode.Comma );
        bigListOfKeyCodes.Add( KeyCode.Minus );
        bigListOfKeyCodes.Add( KeyCode.Period );
        bigListOfKeyCodes.Add( KeyCode.Slash );
        bigListOfKeyCodes.Add( KeyCode.Colon );
        bigListOfKeyCodes.Add( KeyCode.Semicolon );
        bigListOfKeyCodes.Add( KeyCode.Less );
        bigListOfKeyCodes.Add( KeyCode.Equals );
        bigListOfKeyCodes.Add( KeyCode.Greater );
        bigListOfKeyCodes.Add( KeyCode.Question );
        bigListOfKeyCodes.Add( KeyCode.At );
        bigListOfKeyCodes.Add( KeyCode.LeftBracket );
        bigListOfKeyCodes.Add( KeyCode.Backslash );
        bigListOfKeyCodes.Add( KeyCode.RightBracket );
        bigListOfKeyCodes.Add( KeyCode.Caret );
        bigListOfKeyCodes.Add( KeyCode.Underscore );
        bigListOfKeyCodes.Add( KeyCode.BackQuote );
        bigListOfKeyCodes.Add( KeyCode.A );
        bigListOfKeyCodes.Add( KeyCode.B );
        bigListOfKeyCodes.Add( KeyCode.C );
        bigListOfKeyCodes.Add( KeyCode.D );
        bigListOfKeyCodes.Add( KeyCode.E );
        bigListOfKeyCodes.Add( KeyCode.F );
        bigListOfKeyCodes.Add( KeyCode.G );
        bigListOfKeyCodes.Add( KeyCode.H );
        bigListOfKeyCodes.Add( KeyCode.I );
        bigListOfKeyCodes.Add( KeyCode.J );
        bigListOfKeyCodes.Add( KeyCode.K );
        bigListOfKeyCodes.Add( KeyCode.L );
        bigListOfKeyCodes.Add( KeyCode.M );
        bigListOfKeyCodes.Add( KeyCode.N );
        bigListOfKeyCodes.Add( KeyCode.O );
        bigListOfKeyCodes.Add( KeyCode.P );
        bigListOfKeyCodes.Add( KeyCode.Q );
        bigListOfKeyCodes.Add( KeyCode.R );
        bigListOfKeyCodes.Add( KeyCode.S );
        bigListOfKeyCodes.Add( KeyCode.T );
        bigListOfKeyCodes.Add( KeyCode.U );
        bigListOfKeyCodes.Add( KeyCode.V );
        bigListOfKeyCodes.Add( KeyCode.W );
        bigListOfKeyCodes.Add( KeyCode.X );
        bigListOfKeyCodes.Add( KeyCode.Y );
        bigListOfKeyCodes.Add( KeyCode.Z );
        bigListOfKeyCodes.Add( KeyCode.Numlock );
        bigListOfKeyCodes.Add( KeyCode.CapsLock );
        bigListOfKeyCodes.Add( KeyCode.ScrollLock );
        bigListOfKeyCodes.Add( KeyCode.RightShift );
        bigListOfKeyCodes.Add( KeyCode.LeftShift );
        bigListOfKeyCodes.Add( KeyCode.RightControl );
        bigListOfKeyCodes.Add( KeyCode.LeftControl );
        bigListOfKeyCodes.Add( KeyCode.RightAlt );
        bigListOfKeyCodes.Add( KeyCode.LeftAlt );
        bigListOfKeyCodes.Add( KeyCode.LeftCommand );
        bigListOfKeyCodes.Add( KeyCode.LeftCommand );
        bigListOfKeyCodes.Add( KeyCode.LeftWindows );
        bigListOfKeyCodes.Add( KeyCode.RightCommand );
        bigListOfKeyCodes.Add( KeyCode.RightCommand );
        bigListOfKeyCodes.Add( KeyCode.RightWindows );
        bigListOfKeyCodes.Add( KeyCode.AltGr );
        bigListOfKeyCodes.Add( KeyCode.Help );
        bigListOfKeyCodes.Add( KeyCode.Print );
        bigListOfKeyCodes.Add( KeyCode.SysReq );
        bigListOfKeyCodes.Add( KeyCode.Break );
        bigListOfKeyCodes.Add( KeyCode.Menu );
	}

	/// <summary>
	/// Returns true unconditionally, so every ShowPs3Buttons call guarded by it runs.
	/// </summary>
	public bool WeShouldShowPs3Buttons()
	{
		return true;
	}
	
	/// <summary>
	/// Must run before the first Update, because Update reads hero.ui and hero.input straight away.
	/// </summary>
	public void ShowControls(Hero newHero)
	{
		hero = newHero;

		// The player-specific title appears only in multiplayer; with one hero the title keeps its
		// existing text.
		if( hero.ui.gameInfo.heroes.Count > 1 )
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( LanguageManager.GetString( "EditControls_EditControlsForPlayerName" ) );
			// playerNames is indexed by player.number-1, so player numbers start at 1.
			sb.Replace( "%PLAYER_NAME%", hero.ui.gameInfo.playerNames[ hero.player.number-1 ] );
			title.text = sb.ToString();
		}

		// The dev console rows are shown only for keyboard input. Their activeSelf state is what
		// the navigation in Update checks to skip devConsole2.
		if( hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard )
		{
			devConsole1.SetActive( true );
			devConsole2.SetActive( true );
		}
		else
		{
			devConsole1.SetActive( false );
			devConsole2.SetActive( false );
		}


		StringBuilder curMessage = new StringBuilder();
		curMessage.Append( LanguageManager.GetString( "EditControls_ToChangeAnActionPressKey" ) );
		// The first Replace runs before the second line is appended, so %KEY_1% is filled only in
		// the first sentence and %KEY_2% only in the second.
		curMessage.Replace( "%KEY_1%", "<color=#dfb169>" + hero.input.confirm.GetDisplayName( hero ) + "</color>" );
		curMessage.Append( "\n" );
		curMessage.Append( LanguageManager.GetString( "EditControls_ToUnassignAnActionPressKey" ) );
		curMessage.Replace( "%KEY_2%", "<color=#dfb169>" + hero.input.interact.GetDisplayName( hero ) + "</color>" );
		toChangeMessage.text = curMessage.ToString();

		// Freezes gameplay while the menu is open; the close branch in Update reverses both of
		// these through TimeScaleHelper and prefabMaster.
		hero.ui.prefabMaster.enabled = false;
		Time.timeScale = 0;
		// Every opening starts with the arrow on the first row.
		keybindIndex = 0;
		UpdateArrowPosition();

		if( WeShouldShowPs3Buttons() )
			ShowPs3Buttons();

		hero.ui.HideCornerGUIs();
		// Enabled last, so OnEnable sizes the panel after the texts above have been set.
		gameObject.SetActive( true );
	}

	/// <summary>
	/// Calls UpdateText on every row. Update runs this whenever ShowPs3Buttons marked at least one
	/// row during the same frame.
	/// </summary>
	public void UpdateAllTexts()
	{
		foreach( KeybindOption keybind in keybindOptions )
		{
			keybind.UpdateText();
		}
	}
	
	public void Update()
	{
		// Cleared each frame so the UpdateAllTexts at the end runs only when ShowPs3Buttons ran
		// during this frame.
		ps3ButtonsHaveBeenShown = false;
		MyUI ui = hero.ui;

		if( waitingForInput )
		{
            // Keyboard capture path: any key down either cancels or is looked up in
            // bigListOfKeyCodes.
            if( Input.anyKeyDown && hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard )
            {
                if( Input.GetKeyDown( KeyCode.Escape ) || HeroInput.GetActionDown( MimAction.Pause, hero ) )
                {
                    ui.vm.PlaySoundEffect( cancelSound );
                    waitingForInput = false;
                    keybindOptions[ keybindIndex ].UpdateText();

                    if( WeShouldShowPs3Buttons() )
                        ShowPs3Buttons();
                }
                else if( hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard )
                {
        			// Only the first listed key found down is used, and the loop breaks after it;
        			// a press of an unlisted key leaves the row waiting.
        			for( int i = 0; i < bigListOfKeyCodes.Count; i++ )
        			{
        				KeyCode curKeyCode = bigListOfKeyCodes[ i ];
        				if( Input.GetKeyDown( curKeyCode ) )
        				{
                            // Check and make sure we are not attempting to assign a joystick key to keyboard. We can't do this.
        					bool invalidKeyCode = false;
        					string keyCodeString = curKeyCode.ToString();

                            // Rejects key codes whose names start with "Joystick" and plays the
                            // error sound, which leaves waitingForInput true so the player can try
                            // again.
                            if( keyCodeString.Length >= 8 && keyCodeString.Substring( 0, 8 ) == "Joystick" )
        					{
        						invalidKeyCode = true;
        					}                             
        					else
        					{
        						keybindOptions[ keybindIndex ].GetHeroInputOption().keyboardKeyCode = curKeyCode;
        					}
        					
        					if( invalidKeyCode )
        					{
        						ui.vm.PlaySoundEffect( errorSound );
        						break;
        					}
        					else
        					{
                                // Saves right away so the new binding persists even if the menu is
                                // left by other means.
                                PlayerPrefsManager.SavePlayerPrefs();

        						keybindOptions[ keybindIndex ].UpdateText();

        						if( WeShouldShowPs3Buttons() )
        							ShowPs3Buttons();

        						waitingForInput = false;
        						ui.vm.PlaySoundEffect( applySound );
        						break;
        					}
        				}
        			}
                }
            }
            else if( Input.GetKeyDown( KeyCode.Escape ) || HeroInput.GetActionDown( MimAction.Pause, hero ) )
            {
                ui.vm.PlaySoundEffect( cancelSound );
                waitingForInput = false;
                keybindOptions[ keybindIndex ].UpdateText();

                if( WeShouldShowPs3Buttons() )
                    ShowPs3Buttons();
            }
			else if( hero.inputDevice != null )
			{
				// Prefix such as "P2 " put in front of each stored button string. ShowPs3Buttons
				// later removes the first three characters and adds the current prefix back.
				string devicePlayerNumber = "P" + hero.player.number + " ";

				bool validKeyPressed = false;
				// Only the first pressed control in this chain is taken: triggers, then the d-pad,
				// bumpers, face buttons, the Back family and the Start family.
				if( hero.inputDevice.RightTrigger != null && 
				    hero.inputDevice.RightTrigger.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "Right Trigger / R2";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.LeftTrigger != null && 
				         hero.inputDevice.LeftTrigger.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "Left Trigger / L2";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.DPadUp != null && 
				         hero.inputDevice.DPadUp.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "D-Pad Up";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.DPadDown != null && 
				         hero.inputDevice.DPadDown.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "D-Pad Down";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.DPadLeft != null && 
				         hero.inputDevice.DPadLeft.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "D-Pad Left";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.DPadRight != null && 
				         hero.inputDevice.DPadRight.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "D-Pad Right";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.LeftBumper != null && 
				         hero.inputDevice.LeftBumper.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "Left Bumper / L1";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.RightBumper != null && 
				         hero.inputDevice.RightBumper.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "Right Bumper / R1";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.Action1 != null && 
				         hero.inputDevice.Action1.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "A / Cross";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.Action2 != null && 
				         hero.inputDevice.Action2.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "B / Circle";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.Action3 != null && 
				         hero.inputDevice.Action3.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "X / Square";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.Action4 != null && 
				         hero.inputDevice.Action4.WasPressed )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "Y / Triangle";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.HasControl( InControl.InputControlType.Back ) &&
				         hero.inputDevice.GetControl( InControl.InputControlType.Back ).WasPressed    ||
				         hero.inputDevice.HasControl( InControl.InputControlType.Select ) &&
				         hero.inputDevice.GetControl( InControl.InputControlType.Select ).WasPressed  ||
				         hero.inputDevice.HasControl( InControl.InputControlType.Share ) &&
				         hero.inputDevice.GetControl( InControl.InputControlType.Share ).WasPressed   ||
				         hero.inputDevice.HasControl( InControl.InputControlType.View ) &&
				         hero.inputDevice.GetControl( InControl.InputControlType.View ).WasPressed     )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "Back / Select";
					validKeyPressed = true;
				}
				else if( hero.inputDevice.HasControl( InControl.InputControlType.Start ) &&
				         hero.inputDevice.GetControl( InControl.InputControlType.Start ).WasPressed   ||
				         hero.inputDevice.HasControl( InControl.InputControlType.Menu ) &&
				         hero.inputDevice.GetControl( InControl.InputControlType.Menu ).WasPressed    ||
				         hero.inputDevice.HasControl( InControl.InputControlType.Options ) &&
				         hero.inputDevice.GetControl( InControl.InputControlType.Options ).WasPressed  ||
				         hero.inputDevice.HasControl( InControl.InputControlType.Pause ) &&
				         hero.inputDevice.GetControl( InControl.InputControlType.Pause ).WasPressed     )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = devicePlayerNumber + "Start";
					validKeyPressed = true;
				}

				// Without a recognized press the row keeps waiting, so sticks and other controls
				// are ignored here.
				if( validKeyPressed )
				{
                    PlayerPrefsManager.SavePlayerPrefs();                    

					keybindOptions[ keybindIndex ].UpdateText();
					ShowPs3Buttons();
					waitingForInput = false;
					ui.vm.PlaySoundEffect( applySound );
				}
			}
		}
		else
		{
			// Closing order: save input to file, clear this frame's input through gameInfo,
			// restore time scale 1 and re-enable prefabMaster, then hide this object.
			if( Input.GetKeyDown( KeyCode.Escape ) || HeroInput.GetActionDown( MimAction.Pause, hero ) ||
				HeroInput.GetActionDown( MimAction.GoBack, hero ) ||
				userTouchedTheScreen )
			{
				userTouchedTheScreen = false;
                
                HeroInput.SaveInputToFile( hero );

				hero.ui.gameInfo.ResetInputForThisFrame();
                TimeScaleHelper.SetTimeScale( 1 );
				hero.ui.prefabMaster.enabled = true;
				hero.ui.vm.PlaySoundEffect( hero.ui.editControlsCloseSound );
				hero.ui.ShowCornerGUIs();
				gameObject.SetActive(false);
			}
			else if( Input.GetKeyDown( KeyCode.S ) || Input.GetKeyDown( KeyCode.DownArrow ) || // PC
					 HeroInput.GetActionDown( MimAction.MoveDown, hero ) ||
					 hero.inputAxisHelper.thumbstickDown_getKeyDown       ||
					 hero.inputAxisHelper.dpadDown_getKeyDown             ) // Controller
			{
				// Moving down from the last row wraps to row 0.
				if( keybindIndex < keybindOptions.Count-1 )
				{
					keybindIndex ++;
					// If devConoel1 is enabled and the next one down is devConsole2 and devConsole2 is disabled - hop an extra nudge
					if( keybindOptions[ keybindIndex ].gameObject == devConsole2 && !devConsole2.activeSelf )
					{
						keybindIndex ++;
					}
				}
				else
				{
					keybindIndex = 0;
				}

				hero.ui.vm.PlaySoundEffect( moveArrowSound );

				
				UpdateArrowPosition();
			}
			else if( Input.GetKeyDown( KeyCode.W ) || Input.GetKeyDown( KeyCode.UpArrow ) || // PC
					 HeroInput.GetActionDown( MimAction.MoveUp, hero )  ||
					 hero.inputAxisHelper.thumbstickUp_getKeyDown        ||
					 hero.inputAxisHelper.dpadUp_getKeyDown               ) // Controller
			{
				// Moving up from row 0 wraps to the last row; the hidden-row skip below applies
				// only to a normal step.
				if( keybindIndex > 0 )
				{
					keybindIndex --;
					// If devConoel1 is enabled and the next one up is devConsole2 and devConsole2 is disabled - hop an extra nudge
					if( keybindOptions[ keybindIndex ].gameObject == devConsole2 && !devConsole2.activeSelf )
					{
						keybindIndex --;
					}
				}
				else
				{
					keybindIndex = keybindOptions.Count-1;
				}

				hero.ui.vm.PlaySoundEffect( moveArrowSound );

		
				UpdateArrowPosition();
			}
            else if( Input.GetKeyDown( Game.GetReturnKeyCode() ) || // PC
					 HeroInput.GetActionDown( MimAction.Confirm, hero )                               ) // Controller
			{
				// Resetting re-initializes the hero's input with defaults and sends UpdateText to
				// every child component through BroadcastMessage.
				if( keybindOptions[ keybindIndex ].keyBind == KeyBind.ResetToDefaults )
				{
					hero.input.Init( hero, true );
					BroadcastMessage( "UpdateText" );

					ui.vm.PlaySoundEffect( resetSound );

					if( WeShouldShowPs3Buttons() )
						ShowPs3Buttons();
				}
				else if( !( keybindOptions[ keybindIndex ].keyBind == KeyBind.SwitchInputType ) &&
                         !( keybindOptions[ keybindIndex ].keyBind == KeyBind.SwitchInputDriver ) )
                {
					ui.vm.PlaySoundEffect( preChangeSound );

                    if( hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard )
                    {
    					keybindOptions[ keybindIndex ].GetComponent<GUIText>().text = LanguageManager.GetString( "EditControls_PressAnyKey" );
                    }
                    else
                    {
    					keybindOptions[ keybindIndex ].GetComponent<GUIText>().text = LanguageManager.GetString( "EditControls_PressAnyButton" );
    					// Clears the gamepad icon while waiting; ShowPs3Buttons assigns it again
    					// once a button is stored or capture is cancelled.
    					keybindOptions[ keybindIndex ].buttonIcon.material = null;
                    }

					// Capture starts on the next Update, so the confirm press that set this flag
					// is not itself taken as the new binding.
					waitingForInput = true;
				}
			}
			else if( HeroInput.GetActionDown( MimAction.Interact, hero ) )
			{
				if( hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard )
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().keyboardKeyCode = KeyCode.None;
				}
				else
				{
					keybindOptions[ keybindIndex ].GetHeroInputOption().gamepadButtonString = string.Empty;
				}
                
                PlayerPrefsManager.SavePlayerPrefs();

				keybindOptions[ keybindIndex ].UpdateText();
				ShowPs3Buttons();
				waitingForInput = false;
				ui.vm.PlaySoundEffect( applySound );
			}
		}

		if( ps3ButtonsHaveBeenShown )
		{
			UpdateAllTexts();
		}
	}

	/// <summary>
	/// Sets the arrow's vertical inset from the index: y = -76 - 26 * index, so index 2 gives -128.
	/// </summary>
	public void UpdateArrowPosition()
	{
		float newArrowX = -76 + ( keybindIndex * -26 );

		// Special cases overrides	
		if( keybindIndex >= keybindOptions.Count-1 )
			newArrowX += -14f;

		Rect r = arrow.pixelInset;
		r.y = newArrowX;
		arrow.pixelInset = r;
	}

	/// <summary>
	/// Rebuilds each row's display text and button icon from hero.input. The switch uses
	/// player1ControllerKeyBind for every hero, and the device prefix comes from the current hero's
	/// player number.
	/// </summary>
	public void ShowPs3Buttons()
	{
		GUIText curGuiText = null;

		// Non-keyboard text is indented by seven spaces; keyboard text has no indent.
		string prefix = ( hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard ) ? "       " : string.Empty;
		string devicePlayerNumber = "P" + hero.player.number + " ";

		foreach( KeybindOption keybind in keybindOptions )
		{
			curGuiText = keybind.GetComponent<GUIText>();

			// Reactivates icons that are inactive, such as after the menu had them hidden.
			if( keybind.buttonIcon != null && !keybind.buttonIcon.gameObject.activeSelf )
			{
				keybind.buttonIcon.gameObject.SetActive( true );
			}

			string displayName = null;
			Material material = null;
			bool applicableKeyBindFound = true;
			string gamepadButtonString = null;

			switch( keybind.player1ControllerKeyBind )
			{
			case KeyBind.Player1_Controller_MoveLeft:			displayName = hero.input.moveLeft.GetDisplayName( hero );
																gamepadButtonString = hero.input.moveLeft.gamepadButtonString; break;
			case KeyBind.Player1_Controller_MoveRight:			displayName = hero.input.moveRight.GetDisplayName( hero ); 
																gamepadButtonString = hero.input.moveRight.gamepadButtonString; break;
			case KeyBind.Player1_Controller_Jump:				displayName = hero.input.jump.GetDisplayName( hero ); 
																gamepadButtonString = hero.input.jump.gamepadButtonString; break;
			case KeyBind.Player1_Controller_Interact:			displayName = hero.input.interact.GetDisplayName( hero ); 
																gamepadButtonString = hero.input.interact.gamepadButtonString; 
																break;
			case KeyBind.Player1_Controller_Attack:				displayName = hero.input.attack.GetDisplayName( hero ); 
																gamepadButtonString = hero.input.attack.gamepadButtonString; break;
			case KeyBind.Player1_Controller_Block:				displayName = hero.input.block.GetDisplayName( hero ); 
																gamepadButtonString = hero.input.block.gamepadButtonString; break;
			case KeyBind.Player1_Controller_SwitchWeaponUp:		displayName = hero.input.prevItem.GetDisplayName( hero ); 
																gamepadButtonString = hero.input.prevItem.gamepadButtonString; break;
			case KeyBind.Player1_Controller_SwitchWeaponDown:	displayName = hero.input.nextItem.GetDisplayName( hero ); 
																gamepadButtonString = hero.input.nextItem.gamepadButtonString; break;
			// Breaks with applicableKeyBindFound still true and both strings null, so this row's
			// text becomes just the prefix.
			case KeyBind.Player1_Controller_SwitchInventoryType: break;
			case KeyBind.Player1_Controller_ShowCombatLog:		displayName = hero.input.combatLog.GetDisplayName( hero ); 
 															    gamepadButtonString = hero.input.combatLog.gamepadButtonString; break;
			case KeyBind.Player1_Controller_ShowInventory:		displayName = hero.input.showInventory.GetDisplayName( hero ); 
																gamepadButtonString = hero.input.showInventory.gamepadButtonString; break;
			case KeyBind.Player1_Controller_ShowWeaponWheel:	displayName = hero.input.showWeaponWheel.GetDisplayName( hero ); 
 															    gamepadButtonString = hero.input.showWeaponWheel.gamepadButtonString; break;			
			case KeyBind.Player1_Controller_DevConsole:			displayName = hero.input.devConsole.GetDisplayName( hero ); 
																gamepadButtonString = hero.input.devConsole.gamepadButtonString; break;

			case KeyBind.Player1_Controller_Start:
			case KeyBind.Player1_Controller_Cancel:
			case KeyBind.Player1_Controller_Up:
			case KeyBind.Player1_Controller_Down:
			
			case KeyBind.SwitchInputType:
            case KeyBind.Player1_Controller_Left:
            case KeyBind.Player1_Controller_Right:
            case KeyBind.SwitchInputDriver:
            case KeyBind.ShowCombatLog:
            case KeyBind.ShowInventory:
            case KeyBind.ShowWeaponWheel:
            case KeyBind.DevConsole:
            // These cases and any unlisted value mark the row as not applicable, which leaves its
            // text and icon untouched.
            default:                           applicableKeyBindFound = false;
				break;
			}

			if( applicableKeyBindFound )
			{
				curGuiText.text = prefix + displayName;

				if( keybind.buttonIcon != null )
                {
                    // Removes the stored "Pn " prefix, for example "P2 A / Cross" becomes "A /
                    // Cross"; strings shorter than three characters stay as they are.
                    if( !string.IsNullOrEmpty(gamepadButtonString) && gamepadButtonString.Length >= 3 )
                    {
                        gamepadButtonString = gamepadButtonString.Substring(3);
                    }					
					
					// Looks up the icon with the current hero's prefix, for example "P1 A / Cross"
					// for player 1.
					material = HeroInput.GetButtonMaterialFromButtonName( devicePlayerNumber + gamepadButtonString, hero );
					keybind.buttonIcon.material = material;
					// The Interact icon is also copied to the hero's interaction prompt, so that
					// prompt shows the same button.
					if( keybind.player1ControllerKeyBind == KeyBind.Player1_Controller_Interact )
						hero.interactionText.controllerButton.material = material;
				}

				// Set when at least one row was applicable, which makes the running Update call
				// UpdateAllTexts at its end.
				ps3ButtonsHaveBeenShown = true;
			}
		}
	}

}
