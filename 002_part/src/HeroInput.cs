/*
 * Keeps one player's control bindings and answers per-frame questions about whether a game action
 * is held, newly pressed or released. Each action pairs a Unity KeyCode with a gamepad button name
 * that carries a per-player prefix such as "P1 ". Init fills these from a saved file or from
 * defaults, and it must run before any query. GetAction, GetActionDown and GetActionUp read
 * keyboard, mouse or on-screen mobile controls when the hero's input type is Keyboard. For other
 * input types they resolve the gamepad name through GetButton, GetButtonDown or GetButtonUp
 * against the hero's InControl device. The two lookups at the end turn the same button names into
 * xbox or ps3 materials and sprites held by the UI.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using InControl;

/// <summary>
/// Serializable so SaveLoad.SaveFile can write the whole binding set, including playerInputType and
/// the invert flags. The instance that FileLoader.GetHeroInput returns to Init is only used as a
/// source of values: Init copies its fields into fresh options and does not keep the loaded object.
/// </summary>
[Serializable]
public class HeroInput
{
    /// <summary>
    /// One option per action, each holding a keyboardKeyCode and a gamepadButtonString. Init
    /// replaces every option with a new instance, so a reference to an option taken before Init no
    /// longer tracks this object's bindings.
    /// </summary>
    public HeroInputOption moveUp;
    public HeroInputOption moveDown;
    public HeroInputOption moveLeft;
    public HeroInputOption moveRight;
    public HeroInputOption jump;
    public HeroInputOption attack;
    public HeroInputOption interact;
    public HeroInputOption block;
    public HeroInputOption prevItem;
    public HeroInputOption nextItem;
    public HeroInputOption showInventory;
    public HeroInputOption combatLog;
    public HeroInputOption devConsole;
    public HeroInputOption confirm;
    public HeroInputOption goBack;
    public HeroInputOption pause;
	/// <summary>
	/// Set up separately in Init because a loaded file may lack it. In that case this action gets
	/// default bindings even when every other action keeps the values from the file.
	/// </summary>
	public HeroInputOption showWeaponWheel;

	/// <summary>
	/// Saved along with the bindings. SaveInputToFile refreshes it from hero.GetPlayerInputType()
	/// just before writing, and in singleplayer Init reads it back to choose the player's input
	/// type.
	/// </summary>
	public LocalCoopSetupInputType playerInputType;

	/// <summary>
	/// Each flag swaps two opposite directions. The DPad pair is consulted by GetButton,
	/// GetButtonDown and GetButtonUp and by the movement fallbacks. The thumbstick pair is read
	/// only by the movement fallbacks in GetAction and GetActionDown.
	/// </summary>
	public bool invertDPadXAxis, invertDPadYAxis, invertThumbstickXAxis, invertThumbstickYAxis;

	/// <summary>
	/// Reports whether any action other than movement and item cycling was pressed this frame, and
	/// optionally counts the Escape key directly. The chain short-circuits, so once one press is
	/// found the remaining actions are not queried. This matters because GetActionDown for Attack
	/// stamps hero.timeLastAttacked when it fires. If Escape or Jump is down, Attack is never
	/// evaluated and the timestamp stays unchanged.
	/// </summary>
	public static bool AnyActionDown( Hero hero, bool includeKeyCodeEscape )
	{
		bool anyActionDown = false;
		
		if ( includeKeyCodeEscape )
		{
			// Reads Escape through Input directly rather than through the goBack or pause
			// bindings, so Escape counts here even when those actions are bound to other keys.
			anyActionDown |= Input.GetKeyDown( KeyCode.Escape );
		}
		
		anyActionDown = anyActionDown || GetActionDown( MimAction.Jump, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.Attack, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.Interact, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.ShieldBlock, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.ShowInventory, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.CombatLog, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.DevConsole, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.Confirm, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.GoBack, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.Pause, hero );
		anyActionDown = anyActionDown || GetActionDown( MimAction.ShowWeaponWheel, hero );

		// A reset frame overrides everything, including the Escape check, so callers see no press
		// at all during that frame.
		if ( hero.ui.gameInfo.inputWasResetThisFrame )
		{
			anyActionDown = false;
		}
		
		return anyActionDown;
	}

	/// <summary>
	/// Writes hero.input to a per-player file under Application.persistentDataPath and returns
	/// whatever SaveLoad.SaveFile reported. A false result is logged as a warning and passed back
	/// to the caller.
	/// </summary>
	public static bool SaveInputToFile( Hero hero )
	{
		bool success;
		// Example for player 2: persistentDataPath + "/HeroInput_Player2." +
		// SaveLoad.FileExtension + ".tallowmere". Each local player therefore keeps a separate
		// file.
		string filePath = Application.persistentDataPath + "/HeroInput_Player" + hero.player.number + "." + SaveLoad.FileExtension + ".tallowmere";
		// Captures the input type the hero is currently using, so that Init can restore it in
		// singleplayer on the next load.
		hero.input.playerInputType = hero.GetPlayerInputType();
		success = SaveLoad.SaveFile( filePath, hero.input );
		
		if ( success )
		{
			Debug.Log( filePath + " saved successfully" );
		}
		else
		{
			Debug.LogWarning( "Failed to save HeroInput" );
		}
		
		return success;
	}
	
	/// <summary>
	/// Rebuilds every binding for the given hero. When useDefaults is false it asks FileLoader for
	/// a saved copy and falls back to defaults when that copy is unusable; when useDefaults is true
	/// the file is never read. The query methods read hero.input's options and their fields without
	/// null checks, so this must run first.
	/// </summary>
	public void Init( Hero hero, bool useDefaults )
	{
		// Example: player 1 gives "P1 ", so the default jump name becomes "P1 A / Cross". The
		// button query methods rebuild the same prefix from hero.player.number, so a name carrying
		// another player's number never matches there.
		string defaultPlayerXboxControllerPrefix = "P" + hero.player.number + " ";

		moveUp = new HeroInputOption();
		moveDown = new HeroInputOption();
		moveLeft = new HeroInputOption();
		moveRight = new HeroInputOption();
		attack = new HeroInputOption();
		jump = new HeroInputOption();
		interact = new HeroInputOption();
		block = new HeroInputOption();
		prevItem = new HeroInputOption();
		nextItem = new HeroInputOption();
		showInventory = new HeroInputOption();
		combatLog = new HeroInputOption();
		devConsole = new HeroInputOption();
		confirm = new HeroInputOption();
		goBack = new HeroInputOption();
		pause = new HeroInputOption();
		
		// The invert flags start false and are overwritten only on the file path further down.
		// Default bindings therefore always mean no inversion.
		invertDPadXAxis = false;
		invertDPadYAxis = false;
		invertThumbstickXAxis = false;
		invertThumbstickYAxis = false;

		showWeaponWheel = new HeroInputOption();

		// Tracks whether the weapon wheel needs defaults on its own. This can be true even while
		// the rest of the bindings come from the file.
		bool initializeShowWeaponWheel = false;
		HeroInput inputFile = null;

		if ( !useDefaults )
		{
			// The loaded object is only read for values below; this instance keeps the fresh
			// options created above.
			inputFile = FileLoader.GetHeroInput( hero );
			
			// The jump gamepad name serves as the validity test. A missing file, a missing jump
			// option, or a null or empty jump name discards the whole file. All bindings then use
			// defaults, and the input-type restore and invert flags below are skipped.
			if ( inputFile == null || inputFile.jump == null || inputFile.jump.gamepadButtonString == null || inputFile.jump.gamepadButtonString.Length == 0 )
			{
				useDefaults = true;
			}

			// This check is independent of the one above. A file that passes the jump test but has
			// no showWeaponWheel entry keeps its other bindings, and only this action falls back
			// to defaults.
			if ( inputFile == null || inputFile.showWeaponWheel == null )
			{
				initializeShowWeaponWheel = true;
			}
		}

		// The input type is restored from the file only in singleplayer and only when the file is
		// usable. In other modes, or on defaults, PlayerInputTypes is left as it is.
		if ( !useDefaults && hero.ui.gameInfo.gameMode == GameMode.Singleplayer )
		{
			// A saved gamepad type is kept only while InControl reports at least one device. With
			// no device, or with a saved Keyboard type, the slot hero.player.number - 1 (index 0
			// for player 1) is set to Keyboard.
			if ( inputFile.playerInputType != LocalCoopSetupInputType.Keyboard && InputManager.Devices.Count > 0 )
			{
				hero.ui.gameInfo.PlayerInputTypes[hero.player.number - 1] = inputFile.playerInputType;
			}
			else
			{
				hero.ui.gameInfo.PlayerInputTypes[hero.player.number - 1] = LocalCoopSetupInputType.Keyboard;
			}
		}

		if ( !useDefaults )
		{
			// These copies happen only when the file passed the jump test above.
			invertDPadXAxis = inputFile.invertDPadXAxis;
			invertDPadYAxis = inputFile.invertDPadYAxis;
			invertThumbstickXAxis = inputFile.invertThumbstickXAxis;
			invertThumbstickYAxis = inputFile.invertThumbstickYAxis;
		}

		// Each pair below takes the file's value when useDefaults is false and the default
		// otherwise. The keyboard defaults are W, A, S and D to move, Space to jump, and Left and
		// Right arrows to attack and block. The gamepad defaults are prefixed names for the D-pad,
		// face buttons, shoulder buttons and triggers.
		moveUp.keyboardKeyCode = useDefaults ? KeyCode.W : inputFile.moveUp.keyboardKeyCode;
		moveUp.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "D-Pad Up" ) : inputFile.moveUp.gamepadButtonString;
		moveDown.keyboardKeyCode = useDefaults ? KeyCode.S : inputFile.moveDown.keyboardKeyCode;
		moveDown.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "D-Pad Down" ) : inputFile.moveDown.gamepadButtonString;
		moveLeft.keyboardKeyCode = useDefaults ? KeyCode.A : inputFile.moveLeft.keyboardKeyCode;
		moveLeft.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "D-Pad Left" ) : inputFile.moveLeft.gamepadButtonString;
		moveRight.keyboardKeyCode = useDefaults ? KeyCode.D : inputFile.moveRight.keyboardKeyCode;
		moveRight.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "D-Pad Right" ) : inputFile.moveRight.gamepadButtonString;
		jump.keyboardKeyCode = useDefaults ? KeyCode.Space : inputFile.jump.keyboardKeyCode;
		jump.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "A / Cross" ) : inputFile.jump.gamepadButtonString;
		attack.keyboardKeyCode = useDefaults ? KeyCode.LeftArrow : inputFile.attack.keyboardKeyCode;
		attack.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "X / Square" ) : inputFile.attack.gamepadButtonString;
		interact.keyboardKeyCode = useDefaults ? KeyCode.E : inputFile.interact.keyboardKeyCode;
		interact.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "Y / Triangle" ) : inputFile.interact.gamepadButtonString;
		block.keyboardKeyCode = useDefaults ? KeyCode.RightArrow : inputFile.block.keyboardKeyCode;
		block.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "Right Trigger / R2" ) : inputFile.block.gamepadButtonString;
		prevItem.keyboardKeyCode = useDefaults ? KeyCode.UpArrow : inputFile.prevItem.keyboardKeyCode;
		// prevItem and nextItem default to the same D-pad names as moveUp and moveDown. On a
		// gamepad, one press can therefore satisfy both the movement query and the item query;
		// callers decide which applies.
		prevItem.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "D-Pad Up" ) : inputFile.prevItem.gamepadButtonString;
		nextItem.keyboardKeyCode = useDefaults ? KeyCode.DownArrow : inputFile.nextItem.keyboardKeyCode;
		nextItem.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "D-Pad Down" ) : inputFile.nextItem.gamepadButtonString;
		showInventory.keyboardKeyCode = useDefaults ? KeyCode.I : inputFile.showInventory.keyboardKeyCode;
		showInventory.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "Back / Select" ) : inputFile.showInventory.gamepadButtonString;
		combatLog.keyboardKeyCode = useDefaults ? KeyCode.Tab : inputFile.combatLog.keyboardKeyCode;
		combatLog.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "Left Bumper / L1" ) : inputFile.combatLog.gamepadButtonString;
		devConsole.keyboardKeyCode = useDefaults ? KeyCode.BackQuote : inputFile.devConsole.keyboardKeyCode;
		// The dev console has no default gamepad button. GetActionDown skips the gamepad lookup
		// whenever this name equals string.Empty.
		devConsole.gamepadButtonString = useDefaults ? ( string.Empty ) : inputFile.devConsole.gamepadButtonString;
		// The default confirm key comes from Game.GetReturnKeyCode() rather than a fixed KeyCode.
		confirm.keyboardKeyCode = useDefaults ? Game.GetReturnKeyCode() : inputFile.confirm.keyboardKeyCode;
		confirm.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "A / Cross" ) : inputFile.confirm.gamepadButtonString;
		// goBack defaults to Escape and the prefixed B / Circle name. Pause below also defaults to
		// Escape, so with default bindings one Escape press reports both actions.
		goBack.keyboardKeyCode = useDefaults ? KeyCode.Escape : inputFile.goBack.keyboardKeyCode;
		goBack.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "B / Circle" ) : inputFile.goBack.gamepadButtonString;

		// Pause defaults to the prefixed Start name on the gamepad. Its saved values are used when
		// the file is usable.
		if ( GameObject.FindWithTag( "IS_ANDROID" ) != null && GameObject.FindWithTag( "IS_AMAZON_FIRE_TV" ) == null )
		{
			pause.keyboardKeyCode = useDefaults ? KeyCode.Escape : inputFile.pause.keyboardKeyCode;
			pause.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "Start" ) : inputFile.pause.gamepadButtonString;
		}
		else
		{
			pause.keyboardKeyCode = useDefaults ? KeyCode.Escape : inputFile.pause.keyboardKeyCode;
			pause.gamepadButtonString = useDefaults ? ( defaultPlayerXboxControllerPrefix + "Start" ) : inputFile.pause.gamepadButtonString;
		}

		// When a scene object tagged IS_AMAZON_FIRE_TV exists, the weapon wheel gets no default
		// key (KeyCode.None); otherwise it defaults to LeftShift. A saved key is kept in either
		// case unless the file lacked this option.
		if ( GameObject.FindWithTag( "IS_AMAZON_FIRE_TV" ) != null )
		{
			showWeaponWheel.keyboardKeyCode = (useDefaults || initializeShowWeaponWheel) ? KeyCode.None : inputFile.showWeaponWheel.keyboardKeyCode;
		}
		else
		{
			showWeaponWheel.keyboardKeyCode = (useDefaults || initializeShowWeaponWheel) ? KeyCode.LeftShift : inputFile.showWeaponWheel.keyboardKeyCode;
		}

		// The gamepad default is B / Circle, the same name as goBack's default, so a single press
		// can report both actions.
		showWeaponWheel.gamepadButtonString = (useDefaults || initializeShowWeaponWheel) ? ( defaultPlayerXboxControllerPrefix + "B / Circle" ) : inputFile.showWeaponWheel.gamepadButtonString;
	}

	/// <summary>
	/// Maps a prefixed gamepad button name to a control on the hero's InControl device and reports
	/// whether it went down this frame (WasPressed). It returns false when the hero has no device,
	/// in an input-reset frame, and when the name matches none of the known names for this player's
	/// prefix. Examples of unmatched names are an empty string and a "P2 " name queried for player
	/// 1.
	/// </summary>
	public static bool GetButtonDown( string button, Hero hero )
	{
		bool down = false;

		//If a prefix should be added, add it
		string defaultPlayerXboxControllerPrefix = "P" + hero.player.number + " ";

		if ( hero.inputDevice != null )
		{
			// The Axis spelling and the slash spelling of a trigger name read the same control, so
			// either stored form reports the trigger.
			if ( button == defaultPlayerXboxControllerPrefix + "Left Trigger Axis" )
			{
				down |= hero.inputDevice.LeftTrigger != null ? ( hero.inputDevice.LeftTrigger.WasPressed ) : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Left Trigger / L2" )
			{
				down |= hero.inputDevice.LeftTrigger != null ? ( hero.inputDevice.LeftTrigger.WasPressed ) : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Right Trigger Axis" )
			{
				down |= hero.inputDevice.RightTrigger != null ? hero.inputDevice.RightTrigger.WasPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Right Trigger / R2" )
			{
				down |= hero.inputDevice.RightTrigger != null ? hero.inputDevice.RightTrigger.WasPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Left Bumper / L1" )
			{
				down |= hero.inputDevice.LeftBumper != null ? hero.inputDevice.LeftBumper.WasPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Right Bumper / R1" )
			{
				down |= hero.inputDevice.RightBumper != null ? hero.inputDevice.RightBumper.WasPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Up" )
			{
				// With invertDPadYAxis set, the up name reads the physical down direction and the
				// down name reads up. The X flag swaps left and right the same way below.
				if ( hero.input.invertDPadYAxis )
				{
					down |= hero.inputDevice.DPadDown != null ? hero.inputDevice.DPadDown.WasPressed : false;
				}
				else
				{
					down |= hero.inputDevice.DPadUp != null ? hero.inputDevice.DPadUp.WasPressed : false;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Down" )
			{
				if ( hero.input.invertDPadYAxis )
				{
					down |= hero.inputDevice.DPadUp != null ? hero.inputDevice.DPadUp.WasPressed : false;
				}
				else
				{
					down |= hero.inputDevice.DPadDown != null ? hero.inputDevice.DPadDown.WasPressed : false;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Left" )
			{
				if ( hero.input.invertDPadXAxis )
				{
					down |= hero.inputDevice.DPadRight != null ? hero.inputDevice.DPadRight.WasPressed : false;
				}
				else
				{
					down |= hero.inputDevice.DPadLeft != null ? hero.inputDevice.DPadLeft.WasPressed : false;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Right" )
			{
				if ( hero.input.invertDPadXAxis )
				{
					down |= hero.inputDevice.DPadLeft != null ? hero.inputDevice.DPadLeft.WasPressed : false;
				}
				else
				{
					down |= hero.inputDevice.DPadRight != null ? hero.inputDevice.DPadRight.WasPressed : false;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Back / Select" )
			{
				// Devices expose this button under different control types. The first of Back,
				// Select, Share and View that the device has is used, and the rest are ignored
				// even if they are also present.
				if ( hero.inputDevice.HasControl( InputControlType.Back ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Back ).WasPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Select ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Select ).WasPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Share ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Share ).WasPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.View ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.View ).WasPressed;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Start" )
			{
				// The same first-present fallback applies here, in the order Start, Menu, Options,
				// Pause.
				if ( hero.inputDevice.HasControl( InputControlType.Start ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Start ).WasPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Menu ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Menu ).WasPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Options ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Options ).WasPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Pause ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Pause ).WasPressed;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "A / Cross" )
			{
				// Action1 to Action4 are InControl's face buttons, matched here to A / Cross, B /
				// Circle, X / Square and Y / Triangle in that order.
				down |= hero.inputDevice.Action1 != null ? hero.inputDevice.Action1.WasPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "B / Circle" )
			{
				down |= hero.inputDevice.Action2 != null ? hero.inputDevice.Action2.WasPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "X / Square" )
			{
				down |= hero.inputDevice.Action3 != null ? hero.inputDevice.Action3.WasPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Y / Triangle" )
			{
				down |= hero.inputDevice.Action4 != null ? hero.inputDevice.Action4.WasPressed : false;
			}
		}

		// Applied after the lookup, so a reset frame hides presses from every binding and every
		// device.
		if ( hero.ui.gameInfo.inputWasResetThisFrame )
		{
			down = false;
		}

		return down;
	}

	/// <summary>
	/// Uses the same name-to-control mapping as GetButtonDown, but reports whether the control is
	/// held now (IsPressed) rather than newly pressed. It therefore stays true on every frame the
	/// button is down.
	/// </summary>
	public static bool GetButton( string button, Hero hero )
	{
		bool down = false;

		//If a prefix should be added, add it
		string defaultPlayerXboxControllerPrefix = "P" + hero.player.number + " ";

		if ( hero.inputDevice != null )
		{
			// Unmatched names, and a null device, leave down false, as in GetButtonDown.
			if ( button == defaultPlayerXboxControllerPrefix + "Left Trigger Axis" )
			{
				down |= hero.inputDevice.LeftTrigger != null ? ( hero.inputDevice.LeftTrigger.IsPressed ) : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Left Trigger / L2" )
			{
				down |= hero.inputDevice.LeftTrigger != null ? ( hero.inputDevice.LeftTrigger.IsPressed ) : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Right Trigger Axis" )
			{
				down |= hero.inputDevice.RightTrigger != null ? hero.inputDevice.RightTrigger.IsPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Right Trigger / R2" )
			{
				down |= hero.inputDevice.RightTrigger != null ? hero.inputDevice.RightTrigger.IsPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Left Bumper / L1" )
			{
				down |= hero.inputDevice.LeftBumper != null ? hero.inputDevice.LeftBumper.IsPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Right Bumper / R1" )
			{
				down |= hero.inputDevice.RightBumper != null ? hero.inputDevice.RightBumper.IsPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Up" )
			{
				// D-pad inversion applies to held state as well, so an inverted up binding stays
				// true while the physical down direction is held.
				if ( hero.input.invertDPadYAxis )
				{
					down |= hero.inputDevice.DPadDown != null ? hero.inputDevice.DPadDown.IsPressed : false;
				}
				else
				{
					down |= hero.inputDevice.DPadUp != null ? hero.inputDevice.DPadUp.IsPressed : false;
				}	
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Down" )
			{
				if ( hero.input.invertDPadYAxis )
				{
					down |= hero.inputDevice.DPadUp != null ? hero.inputDevice.DPadUp.IsPressed : false;
				}
				else
				{
					down |= hero.inputDevice.DPadDown != null ? hero.inputDevice.DPadDown.IsPressed : false;
				}	
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Left" )
			{
				if ( hero.input.invertDPadXAxis )
				{
					down |= hero.inputDevice.DPadRight != null ? hero.inputDevice.DPadRight.IsPressed : false;
				}
				else
				{
					down |= hero.inputDevice.DPadLeft != null ? hero.inputDevice.DPadLeft.IsPressed : false;
				}	
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Right" )
			{
				if ( hero.input.invertDPadXAxis )
				{
					down |= hero.inputDevice.DPadLeft != null ? hero.inputDevice.DPadLeft.IsPressed : false;
				}
				else
				{
					down |= hero.inputDevice.DPadRight != null ? hero.inputDevice.DPadRight.IsPressed : false;
				}	
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Back / Select" )
			{
				if ( hero.inputDevice.HasControl( InputControlType.Back ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Back ).IsPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Select ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Select ).IsPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Share ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Share ).IsPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.View ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.View ).IsPressed;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Start" )
			{
				if ( hero.inputDevice.HasControl( InputControlType.Start ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Start ).IsPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Menu ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Menu ).IsPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Options ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Options ).IsPressed;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Pause ) )
				{
					down |= hero.inputDevice.GetControl( InputControlType.Pause ).IsPressed;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "A / Cross" )
			{
				down |= hero.inputDevice.Action1 != null ? hero.inputDevice.Action1.IsPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "B / Circle" )
			{
				down |= hero.inputDevice.Action2 != null ? hero.inputDevice.Action2.IsPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "X / Square" )
			{
				down |= hero.inputDevice.Action3 != null ? hero.inputDevice.Action3.IsPressed : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Y / Triangle" )
			{
				down |= hero.inputDevice.Action4 != null ? hero.inputDevice.Action4.IsPressed : false;
			}
		}

		// A reset frame also masks a held button. Reporting resumes on the next frame if the
		// button is still held.
		if ( hero.ui.gameInfo.inputWasResetThisFrame )
		{
			down = false;
		}

		return down;
	}

	/// <summary>
	/// Mirror of GetButton for the frame a control is released (WasReleased). Name matching, D-pad
	/// inversion, the Back and Start fallbacks and the reset masking are identical.
	/// </summary>
	public static bool GetButtonUp( string button, Hero hero )
	{
		bool up = false;

		//If a prefix should be added, add it
		string defaultPlayerXboxControllerPrefix = "P" + hero.player.number + " ";

		if ( hero.inputDevice != null )
		{
			if ( button == defaultPlayerXboxControllerPrefix + "Left Trigger Axis" )
			{
				up |= hero.inputDevice.LeftTrigger != null ? ( hero.inputDevice.LeftTrigger.WasReleased ) : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Left Trigger / L2" )
			{
				up |= hero.inputDevice.LeftTrigger != null ? ( hero.inputDevice.LeftTrigger.WasReleased ) : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Right Trigger Axis" )
			{
				up |= hero.inputDevice.RightTrigger != null ? hero.inputDevice.RightTrigger.WasReleased : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Right Trigger / R2" )
			{
				up |= hero.inputDevice.RightTrigger != null ? hero.inputDevice.RightTrigger.WasReleased : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Left Bumper / L1" )
			{
				up |= hero.inputDevice.LeftBumper != null ? hero.inputDevice.LeftBumper.WasReleased : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Right Bumper / R1" )
			{
				up |= hero.inputDevice.RightBumper != null ? hero.inputDevice.RightBumper.WasReleased : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Up" )
			{
				// Inversion applies to releases too, so with invertDPadYAxis set, releasing the
				// physical down direction ends an inverted up press.
				if ( hero.input.invertDPadYAxis )
				{
					up |= hero.inputDevice.DPadDown != null ? hero.inputDevice.DPadDown.WasReleased : false;
				}
				else
				{
					up |= hero.inputDevice.DPadUp != null ? hero.inputDevice.DPadUp.WasReleased : false;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Down" )
			{
				if ( hero.input.invertDPadYAxis )
				{
					up |= hero.inputDevice.DPadUp != null ? hero.inputDevice.DPadUp.WasReleased : false;
				}
				else
				{
					up |= hero.inputDevice.DPadDown != null ? hero.inputDevice.DPadDown.WasReleased : false;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Left" )
			{
				if ( hero.input.invertDPadXAxis )
				{
					up |= hero.inputDevice.DPadRight != null ? hero.inputDevice.DPadRight.WasReleased : false;
				}
				else
				{
					up |= hero.inputDevice.DPadLeft != null ? hero.inputDevice.DPadLeft.WasReleased : false;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "D-Pad Right" )
			{
				if ( hero.input.invertDPadXAxis )
				{
					up |= hero.inputDevice.DPadLeft != null ? hero.inputDevice.DPadLeft.WasReleased : false;
				}
				else
				{
					up |= hero.inputDevice.DPadRight != null ? hero.inputDevice.DPadRight.WasReleased : false;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Back / Select" )
			{
				if ( hero.inputDevice.HasControl( InputControlType.Back ) )
				{
					up |= hero.inputDevice.GetControl( InputControlType.Back ).WasReleased;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Select ) )
				{
					up |= hero.inputDevice.GetControl( InputControlType.Select ).WasReleased;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Share ) )
				{
					up |= hero.inputDevice.GetControl( InputControlType.Share ).WasReleased;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.View ) )
				{
					up |= hero.inputDevice.GetControl( InputControlType.View ).WasReleased;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Start" )
			{
				if ( hero.inputDevice.HasControl( InputControlType.Start ) )
				{
					up |= hero.inputDevice.GetControl( InputControlType.Start ).WasReleased;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Menu ) )
				{
					up |= hero.inputDevice.GetControl( InputControlType.Menu ).WasReleased;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Options ) )
				{
					up |= hero.inputDevice.GetControl( InputControlType.Options ).WasReleased;
				}
				else if ( hero.inputDevice.HasControl( InputControlType.Pause ) )
				{
					up |= hero.inputDevice.GetControl( InputControlType.Pause ).WasReleased;
				}
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "A / Cross" )
			{
				up |= hero.inputDevice.Action1 != null ? hero.inputDevice.Action1.WasReleased : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "B / Circle" )
			{
				up |= hero.inputDevice.Action2 != null ? hero.inputDevice.Action2.WasReleased : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "X / Square" )
			{
				up |= hero.inputDevice.Action3 != null ? hero.inputDevice.Action3.WasReleased : false;
			}
			else if ( button == defaultPlayerXboxControllerPrefix + "Y / Triangle" )
			{
				up |= hero.inputDevice.Action4 != null ? hero.inputDevice.Action4.WasReleased : false;
			}
		}

		// A release that happens in a reset frame is dropped and is not reported on a later frame.
		if ( hero.ui.gameInfo.inputWasResetThisFrame )
		{
			up = false;
		}

		return up;
	}

	/// <summary>
	/// Reports whether an action is currently held. considerXboxController2AnyPlayerControl is a
	/// local false, so the keyboard switch runs only for a Keyboard input type. The gamepad switch
	/// runs only for other types and only when nothing was found. In effect, each call uses one
	/// switch or the other.
	/// </summary>
	public static bool GetAction( MimAction action, Hero hero )
	{
		bool result = false;
		HeroInput input = hero.input;
		bool considerXboxController2AnyPlayerControl = false;

		if ( hero.GetPlayerInputType( ) == LocalCoopSetupInputType.Keyboard || ( considerXboxController2AnyPlayerControl && hero.ui.gameInfo.heroes.Count == 1 ) )
		{
			switch ( action )
			{
				case MimAction.MoveUp:
					// A hero with an on-screen button area takes the touch state instead of the
					// bound key. The key is not read in that case.
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.triangleUp;
					}
					else
					{
						result |= Input.GetKey( input.moveUp.keyboardKeyCode );
					}
					break;
				case MimAction.MoveDown:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.triangleDown;
					}
					else
					{
						result |= Input.GetKey( input.moveDown.keyboardKeyCode );
					}
					break;
				case MimAction.MoveLeft:
					// Left and right movement read the separate movement area rather than the
					// button area.
					if ( hero.mobileMovementArea != null )
					{
						result |= hero.mobileMovementArea.movingLeft;
					}
					else
					{
						result |= Input.GetKey( input.moveLeft.keyboardKeyCode );
					}
					break;
				case MimAction.MoveRight:
					if ( hero.mobileMovementArea != null )
					{
						result |= hero.mobileMovementArea.movingRight;
					}
					else
					{
						result |= Input.GetKey( input.moveRight.keyboardKeyCode );
					}
					break;
				case MimAction.Jump:
					result |= Input.GetKey( input.jump.keyboardKeyCode );
					break;
				case MimAction.Attack:
					// The left mouse button (0) is read before the mobile check, but it only
					// counts when there is no button area. In that case either it or the bound key
					// reports an attack.
					bool mouseButtonWasPressed = Input.GetMouseButton( 0 );
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.attack;
					}
					else
					{
						if ( Input.GetKey( input.attack.keyboardKeyCode ) || mouseButtonWasPressed )
						{
							result = true;
						}
					}
					break;
				case MimAction.Interact:
					result |= Input.GetKey( input.interact.keyboardKeyCode );
					break;
				case MimAction.ShieldBlock:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.shield;
					}
					else
					{
						// The right mouse button (1) also holds block when there is no button
						// area.
						result |= ( Input.GetKey( input.block.keyboardKeyCode ) || Input.GetMouseButton( 1 ) );
					}
					break;
				case MimAction.PrevItem:
					result |= Input.GetKey( input.prevItem.keyboardKeyCode );
					break;
				case MimAction.NextItem:
					result |= Input.GetKey( input.nextItem.keyboardKeyCode );
					break;
				case MimAction.ShowInventory:
					result |= Input.GetKey( input.showInventory.keyboardKeyCode );
					break;
				case MimAction.CombatLog:
					result |= Input.GetKey( input.combatLog.keyboardKeyCode );
					break;
				case MimAction.DevConsole:
					result |= Input.GetKey( input.devConsole.keyboardKeyCode );
					break;
				case MimAction.Confirm:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.confirm;
					}
					else
					{
						result |= Input.GetKey( input.confirm.keyboardKeyCode );
					}
					break;
				case MimAction.GoBack:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.escape;
					}
					else
					{
						result |= Input.GetKey( input.goBack.keyboardKeyCode );
					}
					break;
				case MimAction.Pause:
					result |= Input.GetKey( input.pause.keyboardKeyCode );
					break;
				case MimAction.ShowWeaponWheel:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.wheel;
					}
					else
					{
						// Holding the middle mouse button (KeyCode.Mouse2) opens the wheel in
						// addition to the bound key.
						result |= Input.GetKey( input.showWeaponWheel.keyboardKeyCode ) || Input.GetKey( KeyCode.Mouse2 );
					}
					break;
			}
		}

		// For a Keyboard hero this block is skipped even if a device is connected, so gamepad
		// input never reaches a keyboard player through this method.
		if ( !result && hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard )
		{
			switch ( action )
			{
				case MimAction.MoveUp:
					// Movement first tries the bound name, then falls back to the raw D-pad and
					// left stick directions with their invert flags. The stick therefore moves the
					// hero even when the binding names a face button. Example: with
					// invertThumbstickYAxis set, pushing the stick down satisfies MoveUp.
					result |= GetButton( input.moveUp.gamepadButtonString, hero );

					if ( !result && hero.inputDevice != null )
					{
						result |= ( ( hero.input.invertDPadYAxis ) ? hero.inputDevice.DPadDown.IsPressed : hero.inputDevice.DPadUp.IsPressed ) || ( ( hero.input.invertThumbstickYAxis ) ? hero.inputDevice.LeftStickDown.IsPressed : hero.inputDevice.LeftStickUp.IsPressed );
					}
					break;
				case MimAction.MoveDown:
					result |= GetButton( input.moveDown.gamepadButtonString, hero );

					if ( !result && hero.inputDevice != null )
					{
						result |= ( ( hero.input.invertDPadYAxis ) ? hero.inputDevice.DPadUp.IsPressed : hero.inputDevice.DPadDown.IsPressed ) || ( ( hero.input.invertThumbstickYAxis ) ? hero.inputDevice.LeftStickUp.IsPressed : hero.inputDevice.LeftStickDown.IsPressed );
					}
					break;
				case MimAction.MoveLeft:
					result |= GetButton( input.moveLeft.gamepadButtonString, hero );

					if ( !result && hero.inputDevice != null )
					{
						result |= ( ( hero.input.invertDPadXAxis ) ? hero.inputDevice.DPadRight.IsPressed : hero.inputDevice.DPadLeft.IsPressed ) || ( ( hero.input.invertThumbstickXAxis ) ? hero.inputDevice.LeftStickRight.IsPressed : hero.inputDevice.LeftStickLeft.IsPressed );
					}
					break;
				case MimAction.MoveRight:
					result |= GetButton( input.moveRight.gamepadButtonString, hero );

					if ( !result && hero.inputDevice != null )
					{
						result |= ( ( hero.input.invertDPadXAxis ) ? hero.inputDevice.DPadLeft.IsPressed : hero.inputDevice.DPadRight.IsPressed )|| ( ( hero.input.invertThumbstickXAxis ) ? hero.inputDevice.LeftStickLeft.IsPressed : hero.inputDevice.LeftStickRight.IsPressed );
					}
					break;
				case MimAction.Jump:
					result |= GetButton( input.jump.gamepadButtonString, hero );
					break;
				case MimAction.Attack:
					result |= GetButton( input.attack.gamepadButtonString, hero );
					break;
				case MimAction.Interact:
					// Interact is the one gamepad-branch case that prefers an on-screen button
					// area over the device.
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.interact;
					}
					else
					{
						result |= GetButton( input.interact.gamepadButtonString, hero );
					}
					break;
				case MimAction.ShieldBlock:
					result |= GetButton( input.block.gamepadButtonString, hero );
					break;
				case MimAction.PrevItem:
					result |= GetButton( input.prevItem.gamepadButtonString, hero );
					break;
				case MimAction.NextItem:
					result |= GetButton( input.nextItem.gamepadButtonString, hero );
					break;
				case MimAction.ShowInventory:
					result |= GetButton( input.showInventory.gamepadButtonString, hero );
					break;
				case MimAction.CombatLog:
					result |= GetButton( input.combatLog.gamepadButtonString, hero );
					break;
				case MimAction.DevConsole:
					result |= GetButton( input.devConsole.gamepadButtonString, hero );
					break;
				case MimAction.Confirm:
					result |= GetButton( input.confirm.gamepadButtonString, hero );
					break;
				case MimAction.GoBack:
					result |= GetButton( input.goBack.gamepadButtonString, hero );
					break;
				case MimAction.Pause:
					result |= GetButton( input.pause.gamepadButtonString, hero );
					break;
				case MimAction.ShowWeaponWheel:
					result |= GetButton( input.showWeaponWheel.gamepadButtonString, hero );
					break;
			}
		}

		return result;
	}

	/// <summary>
	/// Reports the frame an action is released, using the same keyboard-or-gamepad split as
	/// GetAction. It has no raw D-pad or stick fallback for movement, so a movement release is seen
	/// only through the bound button name. Release flags from the button area are used only for
	/// Attack and ShieldBlock.
	/// </summary>
	public static bool GetActionUp( MimAction action, Hero hero )
	{
		bool result = false;
		HeroInput input = hero.input;
		bool considerXboxController2AnyPlayerControl = false;

		if ( hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard || ( considerXboxController2AnyPlayerControl && hero.ui.gameInfo.heroes.Count == 1 ) )
		{
			switch ( action )
			{
				case MimAction.MoveUp:
					result |= Input.GetKeyUp( input.moveUp.keyboardKeyCode );
					break;
				case MimAction.MoveDown:
					result |= Input.GetKeyUp( input.moveDown.keyboardKeyCode );
					break;
				case MimAction.MoveLeft:
					result |= Input.GetKeyUp( input.moveLeft.keyboardKeyCode );
					break;
				case MimAction.MoveRight:
					result |= Input.GetKeyUp( input.moveRight.keyboardKeyCode );
					break;
				case MimAction.Jump:
					result |= Input.GetKeyUp( input.jump.keyboardKeyCode );
					break;
				case MimAction.Attack:
					// Releasing the left mouse button counts like releasing the bound key when no
					// button area is present.
					bool mouseButtonWasReleased = Input.GetMouseButtonUp( 0 );
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.attackUp;
					}
					else
					{
						if ( Input.GetKeyUp( input.attack.keyboardKeyCode ) || mouseButtonWasReleased )
						{
							result = true;
						}
					}
					break;
				case MimAction.Interact:
					result |= Input.GetKeyUp( input.interact.keyboardKeyCode );
					break;
				case MimAction.ShieldBlock:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.shieldUp;
					}
					else
					{
						// Releasing the right mouse button also ends a block.
						result |= ( Input.GetKeyUp( input.block.keyboardKeyCode ) || Input.GetMouseButtonUp( 1 ) );
					}
					break;
				case MimAction.PrevItem:
					result |= Input.GetKeyUp( input.prevItem.keyboardKeyCode );
					break;
				case MimAction.NextItem:
					result |= Input.GetKeyUp( input.nextItem.keyboardKeyCode );
					break;
				case MimAction.ShowInventory:
					result |= Input.GetKeyUp( input.showInventory.keyboardKeyCode );
					break;
				case MimAction.CombatLog:
					result |= Input.GetKeyUp( input.combatLog.keyboardKeyCode );
					break;
				case MimAction.DevConsole:
					result |= Input.GetKeyUp( input.devConsole.keyboardKeyCode );
					break;
				case MimAction.Confirm:
					result |= Input.GetKeyUp( input.confirm.keyboardKeyCode );
					break;
				case MimAction.GoBack:
					result |= Input.GetKeyUp( input.goBack.keyboardKeyCode );
					break;
				case MimAction.Pause:
					result |= Input.GetKeyUp( input.pause.keyboardKeyCode );
					break;
				case MimAction.ShowWeaponWheel:
					// Releasing the middle mouse button also counts, matching the hold check in
					// GetAction.
					result |= Input.GetKeyUp( input.showWeaponWheel.keyboardKeyCode ) || Input.GetKeyUp( KeyCode.Mouse2 );
					break;
			}
		}

		// As in GetAction, this block runs only for non-Keyboard types and only when the keyboard
		// switch did not run.
		if ( !result && hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard )
		{
			switch ( action )
			{
				case MimAction.MoveUp:
					result |= GetButtonUp( input.moveUp.gamepadButtonString, hero );
					break;
				case MimAction.MoveDown:
					result |= GetButtonUp( input.moveDown.gamepadButtonString, hero );
					break;
				case MimAction.MoveLeft:
					result |= GetButtonUp( input.moveLeft.gamepadButtonString, hero );
					break;
				case MimAction.MoveRight:
					result |= GetButtonUp( input.moveRight.gamepadButtonString,	hero );
					break;
				case MimAction.Jump:
					result |= GetButtonUp( input.jump.gamepadButtonString, hero );
					break;
				case MimAction.Attack:
					result |= GetButtonUp( input.attack.gamepadButtonString, hero );
					break;
				case MimAction.Interact:
					result |= GetButtonUp( input.interact.gamepadButtonString, hero );
					break;
				case MimAction.ShieldBlock:
					result |= GetButtonUp( input.block.gamepadButtonString, hero );
					break;
				case MimAction.PrevItem:
					result |= GetButtonUp( input.prevItem.gamepadButtonString, hero );
					break;
				case MimAction.NextItem:
					result |= GetButtonUp( input.nextItem.gamepadButtonString, hero );
					break;
				case MimAction.ShowInventory:
					result |= GetButtonUp( input.showInventory.gamepadButtonString, hero );
					break;
				case MimAction.CombatLog:
					result |= GetButtonUp( input.combatLog.gamepadButtonString, hero );
					break;
				case MimAction.DevConsole:
					result |= GetButtonUp( input.devConsole.gamepadButtonString, hero );
					break;	
				case MimAction.Confirm:
					result |= GetButtonUp( input.confirm.gamepadButtonString, hero );
					break;
				case MimAction.GoBack:
					result |= GetButtonUp( input.goBack.gamepadButtonString, hero );
					break;
				case MimAction.Pause:
					result |= GetButtonUp( input.pause.gamepadButtonString, hero );
					break;
				case MimAction.ShowWeaponWheel:
					result |= GetButtonUp( input.showWeaponWheel.gamepadButtonString, hero );
					break;
			}
		}

		return result;
	}

	/// <summary>
	/// Reports whether an action was newly pressed this frame. It uses the same split as GetAction,
	/// and the keyboard branch reads more of the button area's *Down flags. Attack is rate limited,
	/// and a keyboard, mouse or touch attack that fires writes hero.timeLastAttacked. A second
	/// Attack query in the same frame then returns false whenever attackRateLimit is positive.
	/// </summary>
	public static bool GetActionDown( MimAction action, Hero hero )
	{
		bool result = false;
		HeroInput input = hero.input;
		bool considerXboxController2AnyPlayerControl = false;
		
		if ( hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard || ( considerXboxController2AnyPlayerControl && hero.ui.gameInfo.heroes.Count == 1 ) )
		{
			switch ( action )
			{
				case MimAction.MoveUp:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.triangleUp_Down;
					}
					else
					{
						result |= Input.GetKeyDown( input.moveUp.keyboardKeyCode );
					}
					break;
				case MimAction.MoveDown:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.triangleDown_Down;
					}
					else
					{
						result |= Input.GetKeyDown( input.moveDown.keyboardKeyCode );
					}
					break;
				// Left and right have no touch path in this method and always read the bound keys.
				case MimAction.MoveLeft:
					result |= Input.GetKeyDown( input.moveLeft.keyboardKeyCode );
					break;
				case MimAction.MoveRight:
					result |= Input.GetKeyDown( input.moveRight.keyboardKeyCode );
					break;
				case MimAction.Jump:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.jumpDown;
					}
					else
					{
						result |= Input.GetKeyDown( input.jump.keyboardKeyCode );
					}
					break;
				case MimAction.Attack:
					// Example: attackRateLimit 0.5 and timeLastAttacked 10.0. At Time.time 10.3
					// the test is 10.0 <= 9.8, which is false, so no attack is reported even if
					// the key is pressed. At 10.6 it is 10.0 <= 10.1, which is true. A tutorial at
					// position 3 bypasses the limit.
					if ( hero.timeLastAttacked <= Time.time - hero.attackRateLimit || ( hero.ui.tutorial.enabled && hero.ui.tutorial.position == 3 ) )
					{
						bool mouseButtonWasPressed = Input.GetMouseButtonDown( 0 );
						if ( hero.mobileButtonArea != null )
						{
							result |= hero.mobileButtonArea.attackDown;
						}
						else
						{
							if ( Input.GetKeyDown( input.attack.keyboardKeyCode ) || mouseButtonWasPressed )
							{
								result = true;
							}
						}
						// Stamps the time and returns at once. When the limit blocks, input is
						// never read, result stays false and the switch simply breaks.
						if ( result )
						{
							hero.timeLastAttacked = Time.time;
							return result;
						}
					}
					break;
				case MimAction.Interact:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.interactDown;
					}
					else
					{
						result |= Input.GetKeyDown( input.interact.keyboardKeyCode );
					}
					break;
				case MimAction.ShieldBlock:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.shieldDown;
					}
					else
					{
						result |= Input.GetKeyDown( input.block.keyboardKeyCode );
					}
					break;
				case MimAction.PrevItem:
					result |= Input.GetKeyDown( input.prevItem.keyboardKeyCode );
					break;
				case MimAction.NextItem:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.nextItemDown;
					}
					else
					{
						result |= Input.GetKeyDown( input.nextItem.keyboardKeyCode );
					}
					break;
				case MimAction.ShowInventory:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.showInventoryDown;
					}
					else
					{
						result |= Input.GetKeyDown( input.showInventory.keyboardKeyCode );
					}
					break;
				case MimAction.CombatLog:
					result |= Input.GetKeyDown( input.combatLog.keyboardKeyCode );
					break;
				case MimAction.DevConsole:
					result |= Input.GetKeyDown( input.devConsole.keyboardKeyCode );
					break;
				case MimAction.Confirm:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.confirmDown;
					}
					else
					{
						result |= Input.GetKeyDown( input.confirm.keyboardKeyCode );
					}
					break;
				case MimAction.GoBack:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.escapeDown;
					}
					else
					{
						result |= Input.GetKeyDown( input.goBack.keyboardKeyCode );
					}
					break;
				case MimAction.Pause:
					if ( hero.mobileButtonArea != null )
					{
						result |= hero.mobileButtonArea.pauseDown;
					}
					else
					{
						result |= Input.GetKeyDown( input.pause.keyboardKeyCode );
					}
					break;
				case MimAction.ShowWeaponWheel:
					// The wheel is selected by mobileInputType rather than by whether a button
					// area exists. Keyboard reads the bound key. Touch reads wheelDown only when
					// the button area exists, tested through Unity's object-to-bool conversion.
					// Any other value leaves result false. The middle mouse button is not counted
					// here, unlike in GetAction and GetActionUp.
					if ( hero.mobileInputType == MobileInputType.Keyboard )
					{
						result |= Input.GetKeyDown( input.showWeaponWheel.keyboardKeyCode );
					}
					else if ( hero.mobileInputType == MobileInputType.Touch && hero.mobileButtonArea )
					{
						result |= hero.mobileButtonArea.wheelDown;
					}
					break;
			}
		}

		// For a Keyboard hero this block is skipped, so a keyboard player never gets gamepad
		// presses from here.
		if ( !result && hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard )
		{
			switch ( action )
			{
				case MimAction.MoveUp:
					result |= GetButtonDown( input.moveUp.gamepadButtonString, hero );

					// The same raw D-pad and stick fallback as in GetAction, but using WasPressed,
					// so a stick push reports only on the frame it begins.
					if ( !result && hero.inputDevice != null )
					{
						result |= ( ( hero.input.invertDPadYAxis ) ? hero.inputDevice.DPadDown.WasPressed : hero.inputDevice.DPadUp.WasPressed ) || ( ( hero.input.invertThumbstickYAxis ) ? hero.inputDevice.LeftStickDown.WasPressed : hero.inputDevice.LeftStickUp.WasPressed );
					}
					break;
				case MimAction.MoveDown:
					result |= GetButtonDown( input.moveDown.gamepadButtonString, hero);

					if ( !result && hero.inputDevice != null )
					{
						result |= ( ( hero.input.invertDPadYAxis ) ? hero.inputDevice.DPadUp.WasPressed : hero.inputDevice.DPadDown.WasPressed )|| ( ( hero.input.invertThumbstickYAxis ) ? hero.inputDevice.LeftStickUp.WasPressed: hero.inputDevice.LeftStickDown.WasPressed );
					}
					break;
				case MimAction.MoveLeft:
					result |= GetButtonDown( input.moveLeft.gamepadButtonString, hero );

					if ( !result && hero.inputDevice != null )
					{
						result |= ( ( hero.input.invertDPadXAxis ) ? hero.inputDevice.DPadRight.WasPressed : hero.inputDevice.DPadLeft.WasPressed ) || ( ( hero.input.invertThumbstickXAxis ) ? hero.inputDevice.LeftStickRight.WasPressed: hero.inputDevice.LeftStickLeft.WasPressed );
					}
					break;
				case MimAction.MoveRight:
					result |= GetButtonDown( input.moveRight.gamepadButtonString, hero );

					if ( !result && hero.inputDevice != null )
					{
						result |= ( ( hero.input.invertDPadXAxis ) ? hero.inputDevice.DPadLeft.WasPressed : hero.inputDevice.DPadRight.WasPressed ) || ( ( hero.input.invertThumbstickXAxis ) ? hero.inputDevice.LeftStickLeft.WasPressed : hero.inputDevice.LeftStickRight.WasPressed );
					}
					break;
				case MimAction.Jump:
					result |= GetButtonDown( input.jump.gamepadButtonString, hero );
					break;
				case MimAction.Attack:
					// The gamepad attack path applies no rate check and leaves timeLastAttacked
					// unchanged.
					result |= GetButtonDown( input.attack.gamepadButtonString, hero );
					break;
				case MimAction.Interact:
					result |= GetButtonDown( input.interact.gamepadButtonString, hero );
					break;
				case MimAction.ShieldBlock:
					result |= GetButtonDown( input.block.gamepadButtonString, hero );
					break;
				case MimAction.PrevItem:
					result |= GetButtonDown( input.prevItem.gamepadButtonString, hero );
					break;
				case MimAction.NextItem:
					result |= GetButtonDown( input.nextItem.gamepadButtonString, hero );
					break;
				case MimAction.ShowInventory:
					result |= GetButtonDown( input.showInventory.gamepadButtonString, hero );
					break;
				case MimAction.CombatLog:
					result |= GetButtonDown( input.combatLog.gamepadButtonString, hero );
					break;
				case MimAction.DevConsole:
					// Skips the lookup for the empty default name; any non-empty name goes through
					// GetButtonDown as usual.
					if ( input.devConsole.gamepadButtonString != string.Empty )
					{
						result |= GetButtonDown( input.devConsole.gamepadButtonString, hero );
					}
					break;
				case MimAction.Confirm:
					result |= GetButtonDown( input.confirm.gamepadButtonString, hero );
					break;
				case MimAction.GoBack:
					result |= GetButtonDown( input.goBack.gamepadButtonString, hero );
					break;
				case MimAction.Pause:
					result |= GetButtonDown( input.pause.gamepadButtonString, hero );
					break;
				case MimAction.ShowWeaponWheel:
					result |= GetButtonDown( input.showWeaponWheel.gamepadButtonString, hero );
					break;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Returns the UI font material for a stored gamepad button name. It returns null for keyboard
	/// players, for names shorter than three characters, and for names that match no case. Xbox
	/// players get the xbox material, and every other non-keyboard type gets the ps3 one.
	/// </summary>
	public static Material GetButtonMaterialFromButtonName( string buttonName, Hero hero )
	{
		Material buttonMaterial = null;

		// The length test guards Substring(3). A name of exactly three characters becomes an empty
		// string, which matches no case and returns null.
		if ( buttonName.Length >= 3 )
		{
			if ( hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard )
			{
				//Gets rid of xbox player prefix (ex: "P1 ")
				buttonName = buttonName.Substring( 3 );

				bool isXboxMaterial = ( hero.GetPlayerInputType() == LocalCoopSetupInputType.Xbox );

				// Example: "P1 A / Cross" becomes "A / Cross". Short forms such as "A", "Cross",
				// "L1" or "Left Trigger" map to the same materials as the full names Init writes.
				// The "Axis" trigger names are not listed here and yield null.
				switch ( buttonName )
				{
					case "Back / Select":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3SelectMaterial : hero.ui.fontManager.xboxBackMaterial;
						break;
					case "Back":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3SelectMaterial : hero.ui.fontManager.xboxBackMaterial;
						break;
					case "Select":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3SelectMaterial : hero.ui.fontManager.xboxBackMaterial;
						break;
					case "Start":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3StartMaterial : hero.ui.fontManager.xboxStartMaterial;
						break;
					case "A / Cross":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3CrossMaterial : hero.ui.fontManager.xboxAMaterial;
						break;
					case "A":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3CrossMaterial : hero.ui.fontManager.xboxAMaterial;
						break;
					case "Cross":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3CrossMaterial : hero.ui.fontManager.xboxAMaterial;
						break;
					case "B / Circle":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3CircleMaterial : hero.ui.fontManager.xboxBMaterial;
						break;
					case "B":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3CircleMaterial : hero.ui.fontManager.xboxBMaterial;
						break;
					case "Circle":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3CircleMaterial : hero.ui.fontManager.xboxBMaterial;
						break;
					case "X / Square":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3SquareMaterial : hero.ui.fontManager.xboxXMaterial;
						break;
					case "X":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3SquareMaterial : hero.ui.fontManager.xboxXMaterial;
						break;
					case "Square":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3SquareMaterial : hero.ui.fontManager.xboxXMaterial;
						break;
					case "Y / Triangle":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3TriangleMaterial : hero.ui.fontManager.xboxYMaterial;
						break;
					case "Y":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3TriangleMaterial : hero.ui.fontManager.xboxYMaterial;
						break;
					case "Triangle":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3TriangleMaterial : hero.ui.fontManager.xboxYMaterial;
						break;
					case "Left Bumper / L1":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3L1Material : hero.ui.fontManager.xboxLBMaterial;
						break;
					case "Left Bumper":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3L1Material : hero.ui.fontManager.xboxLBMaterial;
						break;
					case "L1":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3L1Material : hero.ui.fontManager.xboxLBMaterial;
						break;
					case "Right Bumper / R1":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3R1Material : hero.ui.fontManager.xboxRBMaterial;
						break;
					case "Right Bumper":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3R1Material : hero.ui.fontManager.xboxRBMaterial;
						break;
					case "R1":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3R1Material : hero.ui.fontManager.xboxRBMaterial;
						break;
					case "Left Trigger / L2":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3L2Material : hero.ui.fontManager.xboxLTMaterial;
						break;
					case "Left Trigger":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3L2Material : hero.ui.fontManager.xboxLTMaterial;
						break;
					case "L2":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3L2Material : hero.ui.fontManager.xboxLTMaterial;
						break;
					case "Right Trigger / R2":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3R2Material : hero.ui.fontManager.xboxRTMaterial;
						break;
					case "Right Trigger":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3R2Material : hero.ui.fontManager.xboxRTMaterial;
						break;
					case "R2":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3R2Material : hero.ui.fontManager.xboxRTMaterial;
						break;
					case "D-Pad Up":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3UpMaterial : hero.ui.fontManager.xboxUpMaterial;
						break;
					case "D-Pad Down":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3DownMaterial : hero.ui.fontManager.xboxDownMaterial;
						break;
					case "D-Pad Left":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3LeftMaterial : hero.ui.fontManager.xboxLeftMaterial;
						break;
					case "D-Pad Right":
						buttonMaterial = ( !isXboxMaterial ) ? hero.ui.fontManager.ps3RightMaterial : hero.ui.fontManager.xboxRightMaterial;
						break;
				}
				
			}
			
		}
		
		return buttonMaterial;
	}

	/// <summary>
	/// The same lookup as the material version, but it returns a sprite from hero.ui.newCanvas. It
	/// also recognises "Left Trigger Axis" and "Right Trigger Axis", so a trigger stored in that
	/// form gets a sprite here but no material from the method above.
	/// </summary>
	public static Sprite GetButtonSpriteFromButtonName( string buttonName, Hero hero )
	{
		Sprite buttonSprite = null;

		if ( buttonName.Length >= 3 )
		{
			if ( hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard )
			{
				//Gets rid of xbox player prefix (ex: "P1 ")
				buttonName = buttonName.Substring( 3 );
				
				bool isXboxSprite = ( hero.GetPlayerInputType() == LocalCoopSetupInputType.Xbox );
				
				// Example: for an Xbox player, "P1 D-Pad Up" becomes "D-Pad Up" and returns
				// xboxUpSprite. Any other gamepad type gets ps3UpSprite, and an unknown name
				// leaves the result null.
				switch ( buttonName )
				{
					case "Back / Select":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3SelectSprite : hero.ui.newCanvas.xboxBackSprite;
						break;
					case "Back":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3SelectSprite : hero.ui.newCanvas.xboxBackSprite;
						break;
					case "Select":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3SelectSprite : hero.ui.newCanvas.xboxBackSprite;
						break;
					case "Start":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3StartSprite : hero.ui.newCanvas.xboxStartSprite;
						break;
					case "A / Cross":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3CrossSprite : hero.ui.newCanvas.xboxASprite;
						break;
					case "A":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3CrossSprite : hero.ui.newCanvas.xboxASprite;
						break;
					case "Cross":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3CrossSprite : hero.ui.newCanvas.xboxASprite;
						break;
					case "B / Circle":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3CircleSprite : hero.ui.newCanvas.xboxBSprite;
						break;
					case "B":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3CircleSprite : hero.ui.newCanvas.xboxBSprite;
						break;
					case "Circle":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3CircleSprite : hero.ui.newCanvas.xboxBSprite;
						break;
					case "X / Square":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3SquareSprite : hero.ui.newCanvas.xboxXSprite;
						break;
					case "X":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3SquareSprite : hero.ui.newCanvas.xboxXSprite;
						break;
					case "Square":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3SquareSprite : hero.ui.newCanvas.xboxXSprite;
						break;
					case "Y / Triangle":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3TriangleSprite : hero.ui.newCanvas.xboxYSprite;
						break;
					case "Y":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3TriangleSprite : hero.ui.newCanvas.xboxYSprite;
						break;
					case "Triangle":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3TriangleSprite : hero.ui.newCanvas.xboxYSprite;
						break;
					case "Left Bumper / L1":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3L1Sprite : hero.ui.newCanvas.xboxLBSprite;
						break;
					case "Left Bumper":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3L1Sprite : hero.ui.newCanvas.xboxLBSprite;
						break;
					case "L1":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3L1Sprite : hero.ui.newCanvas.xboxLBSprite;
						break;
					case "Right Bumper / R1":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3R1Sprite : hero.ui.newCanvas.xboxRBSprite;
						break;
					case "Right Bumper":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3R1Sprite : hero.ui.newCanvas.xboxRBSprite;
						break;
					case "R1":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3R1Sprite : hero.ui.newCanvas.xboxRBSprite;
						break;
					case "Left Trigger / L2":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3L2Sprite : hero.ui.newCanvas.xboxLTSprite;
						break;
					case "Left Trigger":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3L2Sprite : hero.ui.newCanvas.xboxLTSprite;
						break;
					case "Left Trigger Axis":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3L2Sprite : hero.ui.newCanvas.xboxLTSprite;
						break;
					case "L2":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3L2Sprite : hero.ui.newCanvas.xboxLTSprite;
						break;
					case "Right Trigger / R2":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3R2Sprite : hero.ui.newCanvas.xboxRTSprite;
						break;
					case "Right Trigger":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3R2Sprite : hero.ui.newCanvas.xboxRTSprite;
						break;
					case "Right Trigger Axis":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3R2Sprite : hero.ui.newCanvas.xboxRTSprite;
						break;
					case "R2":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3R2Sprite : hero.ui.newCanvas.xboxRTSprite;
						break;
					case "D-Pad Up":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3UpSprite : hero.ui.newCanvas.xboxUpSprite;
						break;
					case "D-Pad Down":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3DownSprite : hero.ui.newCanvas.xboxDownSprite;
						break;
					case "D-Pad Left":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3LeftSprite : hero.ui.newCanvas.xboxLeftSprite;
						break;
					case "D-Pad Right":
						buttonSprite = ( !isXboxSprite ) ? hero.ui.newCanvas.ps3RightSprite : hero.ui.newCanvas.xboxRightSprite;
						break;
				}
				
			}
			
		}

		return buttonSprite;
	}	
}
