/*
 * Holds one action's keyboard and gamepad bindings and turns the binding that matches the hero's
 * current input type into a label for display. GetDisplayName reads the player's input type from
 * gameInfo and takes the raw key or button name. It then swaps known names for localized text from
 * LanguageManager or for short button letters; names it does not recognize are returned as they
 * are.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class HeroInputOption
{
	public Dictionary<KeyCode, string> keyCodesToStrings = new Dictionary<KeyCode, string>();

	public KeyCode keyboardKeyCode;
	public string gamepadButtonString;

	public string GetDisplayName (Hero hero)
	{
		// Player numbers are 1-based, so player 1 reads PlayerInputTypes[0].
		var p = hero.ui.gameInfo.PlayerInputTypes[hero.player.number - 1];
		
		string displayName = null;
		
		if (p == LocalCoopSetupInputType.Keyboard)
		{
			displayName = keyboardKeyCode.ToString();
		}
		else
		{
			// Every input type other than Keyboard, Xbox or not, uses the gamepad string.
			displayName = gamepadButtonString;
			
			// The first three characters are dropped from any gamepad string of length 3 or more.
			// A string of exactly three characters becomes empty and so shows as not assigned,
			// while a shorter one is kept whole.
			if (displayName.Length >= 3)
			{
				displayName = displayName.Substring(3);
			}
		}
		
		if (displayName != null)
		{
			if (displayName == string.Empty)
			{
				displayName = LanguageManager.GetString("Keyboard_NotAssigned");
			}
			else if (displayName == "Space")
			{
				displayName = LanguageManager.GetString("Keyboard_Space");
			}
			else if (displayName == "UpArrow")
			{
				displayName = LanguageManager.GetString("Keyboard_UpArrow");
			}
			else if (displayName == "DownArrow")
			{
				displayName = LanguageManager.GetString("Keyboard_DownArrow");
			}
			else if (displayName == "LeftArrow")
			{
				displayName = LanguageManager.GetString("Keyboard_LeftArrow");
			}
			else if (displayName == "RightArrow")
			{
				displayName = LanguageManager.GetString("Keyboard_RightArrow");
			}
			else if (displayName == "LeftShift")
			{
				displayName = LanguageManager.GetString("Keyboard_LeftShift");
			}
			
			else if (displayName == "BackQuote")
			{
				displayName = LanguageManager.GetString("Keyboard_Tilde");
			}
			
			else if (displayName == "Back / Select")
			{
				// Face and menu buttons show Xbox names for the Xbox type and the Cross, Circle,
				// Square and Triangle names for any other gamepad type.
				displayName = p == LocalCoopSetupInputType.Xbox ? LanguageManager.GetString("Keyboard_Back") : LanguageManager.GetString("Keyboard_Select");
			}
			else if (displayName == "A / Cross")
			{
				displayName = p == LocalCoopSetupInputType.Xbox ? "A" : LanguageManager.GetString("Keyboard_Cross");
			}
			else if (displayName == "B / Circle")
			{
				displayName = p == LocalCoopSetupInputType.Xbox ? "B" : LanguageManager.GetString("Keyboard_Circle");
			}
			else if (displayName == "X / Square")
			{
				displayName = p == LocalCoopSetupInputType.Xbox ? "X" : LanguageManager.GetString("Keyboard_Square");
			}
			else if (displayName == "Y / Triangle")
			{
				displayName = p == LocalCoopSetupInputType.Xbox ? "Y" : LanguageManager.GetString("Keyboard_Triangle");
			}
			else if (displayName == "Left Bumper / L1")
			{
				// Shoulder buttons get the localized Xbox name only when the type is Xbox and no
				// Fire TV tag is in the scene; on Fire TV or any other gamepad type they show L1,
				// L2, R1 or R2 style labels.
				displayName = p == LocalCoopSetupInputType.Xbox && GameObject.FindWithTag("IS_AMAZON_FIRE_TV") == null ? LanguageManager.GetString("Keyboard_LeftBumper") : "L1";
			}
			else if (displayName == "Left Trigger / L2")
			{
				displayName = p == LocalCoopSetupInputType.Xbox && GameObject.FindWithTag("IS_AMAZON_FIRE_TV") == null ? LanguageManager.GetString("Keyboard_LeftTrigger") : "L2";
			}
			else if (displayName == "Left Trigger Axis")
			{
				// The axis form of a trigger shows the same label as its button form.
				displayName = p == LocalCoopSetupInputType.Xbox && GameObject.FindWithTag("IS_AMAZON_FIRE_TV") == null ? LanguageManager.GetString("Keyboard_LeftTrigger") : "L2";
			}
			else if (displayName == "Right Bumper / R1")
			{
				displayName = p == LocalCoopSetupInputType.Xbox && GameObject.FindWithTag("IS_AMAZON_FIRE_TV") == null ? LanguageManager.GetString("Keyboard_RightBumper") : "R1";
			}
			else if (displayName == "Right Trigger / R2")
			{
				displayName = p == LocalCoopSetupInputType.Xbox && GameObject.FindWithTag("IS_AMAZON_FIRE_TV") == null ? LanguageManager.GetString("Keyboard_RightTrigger") : "R2";
			}
			else if (displayName == "Right Trigger Axis")
			{
				displayName = p == LocalCoopSetupInputType.Xbox && GameObject.FindWithTag("IS_AMAZON_FIRE_TV") == null ? LanguageManager.GetString("Keyboard_RightTrigger") : "R2";
			}
			else if (displayName == "D-Pad Up")
			{
				// D-pad names are localized the same way for every input type.
				displayName = LanguageManager.GetString("DPad_Up");
			}
			else if (displayName == "D-Pad Down")
			{
				displayName = LanguageManager.GetString("DPad_Down");
			}
			else if (displayName == "D-Pad Left")
			{
				displayName = LanguageManager.GetString("DPad_Left");
			}
			else if (displayName == "D-Pad Right")
			{
				displayName = LanguageManager.GetString("DPad_Right");
			}
		}
		
		return displayName;
	}
}
