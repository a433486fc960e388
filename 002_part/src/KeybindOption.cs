using UnityEngine;

/// <summary>
/// One row of the edit-controls screen. keyBind names the action the row edits;
/// player1ControllerKeyBind picks the gamepad icon drawn beside it. The row's GUIText shows the
/// current binding of the hero being edited; rows sit under the EditControls screen.
/// </summary>
public class KeybindOption : MonoBehaviour
{
	public KeyBind keyBind;
	public KeyBind player1ControllerKeyBind;
	public Renderer buttonIcon;

	/// <summary>
	/// Rows that edit no single action (reset, input type, input driver, inventory type) give null.
	/// </summary>
	public HeroInputOption GetHeroInputOption()
	{
		HeroInput input = GetComponentInParent<EditControls>().hero.input;
		switch (keyBind)
		{
		case KeyBind.Player1_Controller_MoveLeft:
		case KeyBind.Player1_Controller_Left:
			return input.moveLeft;
		case KeyBind.Player1_Controller_MoveRight:
		case KeyBind.Player1_Controller_Right:
			return input.moveRight;
		case KeyBind.Player1_Controller_Up:
			return input.moveUp;
		case KeyBind.Player1_Controller_Down:
			return input.moveDown;
		case KeyBind.Player1_Controller_Jump:
			return input.jump;
		case KeyBind.Player1_Controller_Interact:
			return input.interact;
		case KeyBind.Player1_Controller_Attack:
			return input.attack;
		case KeyBind.Player1_Controller_Block:
			return input.block;
		case KeyBind.Player1_Controller_SwitchWeaponUp:
			return input.prevItem;
		case KeyBind.Player1_Controller_SwitchWeaponDown:
			return input.nextItem;
		case KeyBind.Player1_Controller_ShowCombatLog:
		case KeyBind.ShowCombatLog:
			return input.combatLog;
		case KeyBind.Player1_Controller_ShowInventory:
		case KeyBind.ShowInventory:
			return input.showInventory;
		case KeyBind.Player1_Controller_ShowWeaponWheel:
		case KeyBind.ShowWeaponWheel:
			return input.showWeaponWheel;
		case KeyBind.Player1_Controller_DevConsole:
		case KeyBind.DevConsole:
			return input.devConsole;
		case KeyBind.Player1_Controller_Start:
			return input.pause;
		case KeyBind.Player1_Controller_Cancel:
			return input.goBack;
		default:
			return null;
		}
	}

	/// <summary>
	/// Also reached through EditControls' BroadcastMessage after a reset to defaults.
	/// </summary>
	public void UpdateText()
	{
		HeroInputOption option = GetHeroInputOption();
		if (option != null)
		{
			GetComponent<GUIText>().text = option.GetDisplayName(GetComponentInParent<EditControls>().hero);
		}
	}
}
