/*
 * Switches the hero between touch, keyboard and controller control on iOS or Android builds, based
 * on the kind of input seen this frame. Start keeps the component only if an IS_IOS tag exists, or
 * an IS_ANDROID tag without IS_AMAZON_FIRE_TV. It also remembers the hero's button and movement
 * areas so they can be detached and restored. Each Update clears those areas and probes keyboard
 * and controller actions by temporarily changing player one's input type. It then activates touch
 * first, controller second and keyboard third. The Activate methods record the player's input type
 * and, only when the mode changes, show or hide the mobile UI.
 */
using System;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Random=UnityEngine.Random;

public class MobileInputTypeHandler : MonoBehaviour
{
	public Hero hero;
	public MobileButtonArea originalMobileButtonArea;
	public MobileMovementArea originalMobileMovementArea;
	public GameObject mobileStuffContainer;
	public GameObject mobilePauseIcon;

	public void Start()
	{
		if(GameObject.FindWithTag("IS_IOS") != null || 
			(GameObject.FindWithTag("IS_ANDROID") != null && GameObject.FindWithTag("IS_AMAZON_FIRE_TV") == null))
		{
			originalMobileButtonArea = hero.mobileButtonArea;
			originalMobileMovementArea = hero.mobileMovementArea;
			if(hero.mobileInputType == MobileInputType.None)
			{
				// An unset type defaults to Touch on these platforms.
				hero.mobileInputType = MobileInputType.Touch;
			}
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public void Update()
	{

		bool isTouchInput = false;
		bool isKeyboardInput = false;
		bool isControllerInput = false;


		// Cleared every frame; the end of Update reattaches them only in Touch mode, so in other
		// modes they stay null.
		hero.mobileButtonArea = null;
		hero.mobileMovementArea = null;
		
		
		// Saved before the probes and put back after both, so whatever the probes do to it is
		// undone.
		float originalTimeLastAttacked = hero.timeLastAttacked;
		// The probes below overwrite player one's input type. It is restored only when nothing is
		// detected; otherwise an Activate method sets it.
		LocalCoopSetupInputType originalInputType = hero.ui.gameInfo.PlayerInputTypes[0];
		//Touch input
		if(Input.touches.Length > 0)
		{
			isTouchInput = true;
		}
		//Keyboard input
		hero.ui.gameInfo.PlayerInputTypes[0] = LocalCoopSetupInputType.Keyboard;
		if(HeroInput.AnyActionDown(hero, true))
		{
			isKeyboardInput = true;
		}
		//Controller input
		hero.ui.gameInfo.PlayerInputTypes[0] = LocalCoopSetupInputType.Xbox;
		// A controller counts only if some connected device has a right bumper; the search stops
		// at the first one found.
		bool foundControllerWithRightBumper = false;
		for(int i = 0; i < InControl.InputManager.devices.Count; i++)
		{
			InControl.InputDevice device = InControl.InputManager.devices[i];
			if(device.HasControl(InControl.InputControlType.RightBumper))
			{
				foundControllerWithRightBumper = true;
				break;
			}
		}
		if(foundControllerWithRightBumper && HeroInput.AnyActionDown(hero, false))
		{
			isControllerInput = true;
		}

		hero.timeLastAttacked = originalTimeLastAttacked;
		
		//Activate input
		if(isTouchInput)
		{
			// Touch outranks controller, which outranks keyboard, when several kinds occur in one
			// frame.
			ActivateTouchScreen();
		}
		else if(isControllerInput)
		{
			ActivateController();
		}
		else if(isKeyboardInput)
		{
			ActivateKeyboard();
		}
		else
		{
			hero.ui.gameInfo.PlayerInputTypes[0] = originalInputType;
		}
		
		
		// Reattaches the remembered areas after the per-frame clear while in Touch mode.
		if(hero.mobileInputType == MobileInputType.Touch)
		{
			if(!hero.mobileButtonArea)
			{
				hero.mobileButtonArea = originalMobileButtonArea;
				hero.mobileMovementArea = originalMobileMovementArea;
			}
		}
	}

	public void ActivateTouchScreen()
	{
		// Player numbers start at 1, hence number-1. Touch mode still records Keyboard as the
		// input type.
		hero.ui.gameInfo.PlayerInputTypes[hero.player.number-1] = LocalCoopSetupInputType.Keyboard;
		if(hero.mobileInputType != MobileInputType.Touch)
		{
			Debug.Log("Activating touch screen!");
			hero.mobileInputType = MobileInputType.Touch;
			mobileStuffContainer.SetActive(true);
			mobilePauseIcon.SetActive(true);
			hero.mobileButtonArea = originalMobileButtonArea;
			hero.mobileMovementArea = originalMobileMovementArea;
		}
		// Tells the open edit-controls screen that the screen was touched.
		if(hero.ui.editControls.gameObject.activeSelf)
		{
			hero.ui.editControls.userTouchedTheScreen = true;
		}
	}
	public void ActivateKeyboard()
	{
		hero.ui.gameInfo.PlayerInputTypes[hero.player.number-1] = LocalCoopSetupInputType.Keyboard;
		if(hero.mobileInputType != MobileInputType.Keyboard)
		{
			hero.mobileInputType = MobileInputType.Keyboard;
			Debug.Log("Activating keyboard!");
			mobileStuffContainer.SetActive(false);
			hero.ui.weaponWheel.mobileShowWheel = false;
			// The shield flags are cleared on the remembered button area before it is detached
			// from the hero.
			originalMobileButtonArea.shield = false;
			originalMobileButtonArea.shieldDown = false;
			originalMobileButtonArea.shieldUp = false;
			hero.mobileButtonArea = null;
			hero.mobileMovementArea = null;

			// The flag ensures the edit-controls panel item is created only once.
			if(!hero.ui.massiveGui.editControlsItemHasBeenCreatedForMobile)
			{
				hero.ui.massiveGui.editControlsItemHasBeenCreatedForMobile = true;
				hero.ui.massiveGui.CreatePanelItemForEditControls();
			}
		}
	}
	public void ActivateController()
	{
		
		bool isPlaystationController = false;
		for(int i = 0; i < InControl.InputManager.devices.Count; i++)
		{
			InControl.InputDevice device = InControl.InputManager.devices[i];
			// Any connected device whose name contains "playstation", in any case, marks the
			// controller as PlayStation, whichever device sent the input.
			if(device.Name.ToLower().Contains("playstation"))
			{
				isPlaystationController = true;
				break;
			}
		}

		if(isPlaystationController)
		{
			hero.ui.gameInfo.PlayerInputTypes[hero.player.number-1] = LocalCoopSetupInputType.PlayStation;
		}
		else
		{
			hero.ui.gameInfo.PlayerInputTypes[hero.player.number-1] = LocalCoopSetupInputType.Xbox;
		}

		//If the mobileStuffContainer is null, we can't activate controller.
		if(mobileStuffContainer == null)
		{
			Debug.LogWarning("Warning: " + this.transform.parent.gameObject.name + "'s MobileInputTypeHandler has no mobileStuffContainer assigned");
			this.enabled = false;
			return;
		}
		if(hero.mobileInputType != MobileInputType.Controller)
		{
			Debug.Log("Activating controller!");
			hero.mobileInputType = MobileInputType.Controller;
			mobileStuffContainer.SetActive(false);
			hero.ui.weaponWheel.mobileShowWheel = false;
			originalMobileButtonArea.shield = false;
			originalMobileButtonArea.shieldDown = false;
			originalMobileButtonArea.shieldUp = false;
			hero.mobileButtonArea = null;
			hero.mobileMovementArea = null;
			if(!hero.ui.massiveGui.editControlsItemHasBeenCreatedForMobile)
			{
				hero.ui.massiveGui.editControlsItemHasBeenCreatedForMobile = true;
				hero.ui.massiveGui.CreatePanelItemForEditControls();
			}

			// Raised only when switching into controller mode, not on every controller frame.
			ControllerWasConnectedThisFrame.Global.SetTrue();
		}
	}
}
