/*
 * Builds a HeroInput binding set from a flat, positional list of values and exposes the builder
 * through a static Global reference. Awake publishes the instance. Each call to CreateNewHeroInput
 * replaces heroInput with a fresh object, so code still holding the old HeroInput does not see the
 * new bindings.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using InControl;

public class HeroInputBuilder : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it stays null until this component has awoken, and a second builder in the
	/// scene would overwrite it.
	/// </summary>
	public static HeroInputBuilder Global;
	
	public HeroInput heroInput;
	
	void Awake ()
	{
		Global = GetComponent<HeroInputBuilder>();
	}

	/// <summary>
	/// Expects exactly 39 elements in this layout: indices 0–33 are 17 (KeyCode, string) pairs for
	/// the actions in the order assigned below, 34 is the LocalCoopSetupInputType, and 35–38 are
	/// the four invert flags. Each element is cast, so a wrong type, such as a string where a
	/// KeyCode belongs, throws InvalidCastException. A list shorter than 39 throws
	/// ArgumentOutOfRangeException before heroInput is fully filled.
	/// </summary>
	void CreateNewHeroInput (List<System.Object> objects)
	{
		heroInput = new HeroInput();
		
		heroInput.moveUp = new HeroInputOption();
		// The even index holds the keyboard key and the following odd index holds the gamepad
		// button name for the same action; for example, jump reads objects[8] and objects[9].
		heroInput.moveUp.keyboardKeyCode = (KeyCode)objects[0];
		heroInput.moveUp.gamepadButtonString = (String)objects[1];
		
		heroInput.moveDown = new HeroInputOption();
		heroInput.moveDown.keyboardKeyCode = (KeyCode)objects[2];
		heroInput.moveDown.gamepadButtonString = (String)objects[3];
		
		heroInput.moveLeft = new HeroInputOption();
		heroInput.moveLeft.keyboardKeyCode = (KeyCode)objects[4];
		heroInput.moveLeft.gamepadButtonString = (String)objects[5];
		
		heroInput.moveRight = new HeroInputOption();
		heroInput.moveRight.keyboardKeyCode = (KeyCode)objects[6];
		heroInput.moveRight.gamepadButtonString = (String)objects[7];
		
		heroInput.jump = new HeroInputOption();
		heroInput.jump.keyboardKeyCode = (KeyCode)objects[8];
		heroInput.jump.gamepadButtonString = (String)objects[9];
		
		heroInput.attack = new HeroInputOption();
		heroInput.attack.keyboardKeyCode = (KeyCode)objects[10];
		heroInput.attack.gamepadButtonString = (String)objects[11];
		
		heroInput.interact = new HeroInputOption();
		heroInput.interact.keyboardKeyCode = (KeyCode)objects[12];
		heroInput.interact.gamepadButtonString = (String)objects[13];
		
		heroInput.block = new HeroInputOption();
		heroInput.block.keyboardKeyCode = (KeyCode)objects[14];
		heroInput.block.gamepadButtonString = (String)objects[15];
		
		heroInput.prevItem = new HeroInputOption();
		heroInput.prevItem.keyboardKeyCode = (KeyCode)objects[16];
		heroInput.prevItem.gamepadButtonString = (String)objects[17];
		
		heroInput.nextItem = new HeroInputOption();
		heroInput.nextItem.keyboardKeyCode = (KeyCode)objects[18];
		heroInput.nextItem.gamepadButtonString = (String)objects[19];
		
		heroInput.showInventory = new HeroInputOption();
		heroInput.showInventory.keyboardKeyCode = (KeyCode)objects[20];
		heroInput.showInventory.gamepadButtonString = (String)objects[21];
		
		heroInput.combatLog = new HeroInputOption();
		heroInput.combatLog.keyboardKeyCode = (KeyCode)objects[22];
		heroInput.combatLog.gamepadButtonString = (String)objects[23];
		
		heroInput.devConsole = new HeroInputOption();
		heroInput.devConsole.keyboardKeyCode = (KeyCode)objects[24];
		heroInput.devConsole.gamepadButtonString = (String)objects[25];
		
		heroInput.confirm = new HeroInputOption();
		heroInput.confirm.keyboardKeyCode = (KeyCode)objects[26];
		heroInput.confirm.gamepadButtonString = (String)objects[27];
		
		heroInput.goBack = new HeroInputOption();
		heroInput.goBack.keyboardKeyCode = (KeyCode)objects[28];
		heroInput.goBack.gamepadButtonString = (String)objects[29];
		
		heroInput.pause = new HeroInputOption();
		heroInput.pause.keyboardKeyCode = (KeyCode)objects[30];
		heroInput.pause.gamepadButtonString = (String)objects[31];
		
		heroInput.showWeaponWheel = new HeroInputOption();
		heroInput.showWeaponWheel.keyboardKeyCode = (KeyCode)objects[32];
		heroInput.showWeaponWheel.gamepadButtonString = (String)objects[33];
		
		heroInput.playerInputType = (LocalCoopSetupInputType)objects[34];
		
		// Invert flags come in this order: D-pad X, D-pad Y, thumbstick X, thumbstick Y.
		heroInput.invertDPadXAxis = (bool)objects[35];
		heroInput.invertDPadYAxis = (bool)objects[36];
		heroInput.invertThumbstickXAxis = (bool)objects[37];
		heroInput.invertThumbstickYAxis = (bool)objects[38];

		Debug.Log("Created new HeroInput.");
	}
}
