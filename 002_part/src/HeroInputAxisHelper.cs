/*
 * Keeps a single-hero game's player-one input type in step with the connected controller and tunes
 * the hero's InControl device thresholds per platform. Start looks up two tagged scene objects
 * whose presence marks Fire TV and iOS. Update runs every frame: it first picks up the active
 * device and sets gameInfo.PlayerInputTypes[0], then writes the stick and trigger state
 * thresholds. Start must run before Update for the platform checks to see those objects.
 */
using UnityEngine;
using InControl;

public class HeroInputAxisHelper : MonoBehaviour
{
	public Hero hero;

	public bool thumbstickUp_getKeyDown;
	public bool thumbstickDown_getKeyDown;
	public bool thumbstickLeft_getKeyDown;
	public bool thumbstickRight_getKeyDown;
	
	public bool dpadUp_getKeyDown;
	public bool dpadDown_getKeyDown;
	public bool dpadLeft_getKeyDown;
	public bool dpadRight_getKeyDown;
	
	public bool rightTrigger_getKeyDown;
	public bool leftTrigger_getKeyDown;

	public bool thumbstickUp_getKey;
	public bool thumbstickDown_getKey;
	public bool thumbstickLeft_getKey;
	public bool thumbstickRight_getKey;
	
	public bool dpadUp_getKey;
	public bool dpadDown_getKey;
	public bool dpadLeft_getKey;
	public bool dpadRight_getKey;
	
	public bool rightTrigger_getKey;
	public bool leftTrigger_getKey;

	public bool thumbstickUp_getKeyUp;
	public bool thumbstickDown_getKeyUp;
	public bool thumbstickLeft_getKeyUp;
	public bool thumbstickRight_getKeyUp;
	
	public bool dpadUp_getKeyUp;
	public bool dpadDown_getKeyUp;
	public bool dpadLeft_getKeyUp;
	public bool dpadRight_getKeyUp;
	
	public bool rightTrigger_getKeyUp;
	public bool leftTrigger_getKeyUp;

	public float rightTriggerValue;
	public float leftTriggerValue;
	
	public bool mac;
	
	public GameObject IS_AMAZON_FIRE_TV;
	public GameObject IS_IOS;

	public bool isXboxOne = false;
	
	void Awake ()
	{
	}

	// Use this for initialization
	public void Start ()
	{
		IS_AMAZON_FIRE_TV = GameObject.FindWithTag("IS_AMAZON_FIRE_TV");
		IS_IOS = GameObject.FindWithTag("IS_IOS");
	}

	public void Update ()
	{
		//// MODE TO DETECT WHEN THE CONTROLLER IS PLUGGED IN AND CHANGE THE PLAYER INPUT TYPE ON THE EQUIP HEROES SCREEN
		if (hero.ui != null)
		{
			// This block runs only when there is exactly one hero; with zero or several heroes the
			// device is not swapped and the input type is not touched here.
			if (hero.ui.gameInfo != null && hero.ui.gameInfo.heroes.Count == 1)
			{
				if(InputManager.ActiveDevice != null)
				{
				// A device counts as a gamepad only if it exposes Action1, and the hero adopts the
				// active device only then, so an active device without Action1 leaves
				// hero.inputDevice as it was.
				if (InputManager.ActiveDevice.HasControl(InControl.InputControlType.Action1))
				{
					hero.inputDevice = InputManager.ActiveDevice;
				}
				}
				
				// Xbox One, or the Fire TV tag found in Start, always forces the Xbox input type,
				// whatever device is attached.
				var forTheFire = isXboxOne || IS_AMAZON_FIRE_TV != null;
				if (forTheFire)
				{
					if (hero.ui.gameInfo.PlayerInputTypes[0] != LocalCoopSetupInputType.Xbox)
					{
						hero.ui.gameInfo.PlayerInputTypes[0] = LocalCoopSetupInputType.Xbox;
					}
				}
				else if (hero.inputDevice != null)
				{
					if (!hero.inputDevice.HasControl(InControl.InputControlType.Action1))
					{
						if (hero.ui.gameInfo.PlayerInputTypes[0] != LocalCoopSetupInputType.Keyboard)
						{
							// The fallback to Keyboard happens only when the automatic device
							// selection setting is 1; any other value keeps the current input type
							// even with no usable gamepad.
							if (AutomaticDeviceSelectionManager.Global.SettingValue == 1)
							{
								hero.ui.gameInfo.PlayerInputTypes[0] = LocalCoopSetupInputType.Keyboard;
							}
						}
					}
				}
				else
				{
					if (hero.ui.gameInfo.PlayerInputTypes[0] != LocalCoopSetupInputType.Keyboard)
					{
						if (AutomaticDeviceSelectionManager.Global.SettingValue == 1)
						{
							hero.ui.gameInfo.PlayerInputTypes[0] = LocalCoopSetupInputType.Keyboard;
						}
					}
				}
			}
		}


		if (hero.inputDevice != null)
		{
			if (hero.inputDevice.LeftStickUp != null)
			{
				// iOS uses a much lower 0.15 threshold, so a stick pushed 30% counts as pressed
				// there but not elsewhere, where 50% is needed.
				hero.inputDevice.LeftStickUp.StateThreshold = IS_IOS != null ? 0.15f : 0.5f;
			}
			if (hero.inputDevice.LeftStickDown != null)
			{
				hero.inputDevice.LeftStickDown.StateThreshold = IS_IOS != null ? 0.15f : 0.5f;
			}
			if (hero.inputDevice.LeftStickLeft != null)
			{
				hero.inputDevice.LeftStickLeft.StateThreshold = IS_IOS != null ? 0.15f : 0.5f;
			}
			if (hero.inputDevice.LeftStickRight != null)
			{
				hero.inputDevice.LeftStickRight.StateThreshold = IS_IOS != null ? 0.15f : 0.5f;
			}
			
			// Triggers get a 0.5 threshold only on iOS or tvOS; on other platforms their threshold
			// is left unchanged.
			if (IS_IOS != null || ThisPlatform.IsTvOS)
			{
				if (hero.inputDevice.LeftTrigger != null)
				{
					hero.inputDevice.LeftTrigger.StateThreshold = 0.5f;
				}
				if (hero.inputDevice.RightTrigger != null)
				{
					hero.inputDevice.RightTrigger.StateThreshold = 0.5f;
				}
			}
		}
	}
}
