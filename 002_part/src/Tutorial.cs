/*
 * Builds a list of localized instructions that depend on the input type, then walks the player
 * through them one at a time. Each step advances once the matching input has been performed enough
 * times. Start skips everything when the FinishedTutorial preference exists, and otherwise
 * schedules BeginTutorial after 2.5 seconds. LateUpdate uses position both as the step to check
 * and as the entry to show, and Advance moves both together. The final check schedules
 * BeginFadingOut; its timer drives the canvas alpha to zero, and then the preference is saved and
 * EndTutorial disables the component.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{	
    [Header("Canvas")]
    public GameObject canvasContainer;
    public Text hiddenText;
    public Text visibleText;
    public CanvasGroup canvasGroup;
	
	public GUIText instructionText;
	public GUITexture instructionBackground;
	
	/// <summary>
	/// Hex digits without the leading '#'. Every use in this file prepends "&lt;color=#" to build a
	/// rich-text tag.
	/// </summary>
	public static string blueColor = "00deff";
	
	public List<string> instructions = new List<string>();
	
	/// <summary>
	/// Each input path stops advancing at its final entry, so this index stays inside instructions.
	/// </summary>
	public int position = 0;
	
	public bool hasPressedA = false;
	public bool hasPressedD = false;
	public int spacebarPresses = 0;
	public int leftClicks = 0;
	
	/// <summary>
	/// These three fields time the block step on non-touch input: the start of the current hold,
	/// the end of the last release, and the sum of all finished holds.
	/// </summary>
	public float rightClickStartTime = 0;
	public float rightClickEndTime = 0;
	public float rightClickTotalTime = 0;
	
	public int upDownPresses = 0;
	
	public bool fadingOut = false;
	
	/// <summary>
	/// Created by BeginFadingOut and null until then. It is read only while fadingOut is true.
	/// </summary>
	public SmoothStepHelperRealTime ssh;
	public MyUI ui;
	
	public int mobileShieldToggles = 0;
	
	public bool inventoryHasBeenShown = false;
	
	/// <summary>
	/// Captured when the attack step completes. For players with a mobile button area, the switch
	/// step then counts a different equipped item as a switch.
	/// </summary>
	public InventoryItem heroLastEquippedItem = null;
	
	/// <summary>
	/// The input type seen at BeginTutorial. LateUpdate restarts the tutorial when the hero's type
	/// differs, so the texts match the new input.
	/// </summary>
	public MobileInputType mobileInputType;
	
	/// <summary>
	/// Keeps the visibility sync in LateUpdate from showing the canvas during the delay before
	/// BeginTutorial runs.
	/// </summary>
	public bool hasStarted = false;
	
	void Awake()
	{
		// Kept hidden until BeginTutorial has filled the text, so nothing shows during the start
		// delay or when the tutorial is skipped.
		canvasContainer.SetActive(false);
	}
	
	void SetText(string newText)
	{
        hiddenText.text = newText;
        visibleText.text = newText;
	}
	
	/// <summary>
	/// Turns the %COLOR_ON% and %COLOR_OFF% markers into opening and closing color tags, in place,
	/// and returns the same builder.
	/// </summary>
	private StringBuilder ReplaceColors(StringBuilder sb)
	{
		sb.Replace("%COLOR_ON%","<color=#" + blueColor + ">");
        sb.Replace("%COLOR_OFF%","</color>");
		
		return sb;
	}
	
	/// <summary>
	/// This can run more than once: LateUpdate restarts it after an input type change. It therefore
	/// resets every counter and the fade state before rebuilding the list. Any progress counted by
	/// LateUpdate during the start delay is discarded the same way.
	/// </summary>
	public void BeginTutorial()
	{
		bool shouldInstructBlocking = true;
		StringBuilder sb;
		Hero hero = ui.hero;
		mobileInputType = hero.mobileInputType;
		
		position = 0;
		hasPressedA = false;
		hasPressedD = false;
		spacebarPresses = 0;
		leftClicks = 0;
		rightClickStartTime = 0;
		rightClickEndTime = 0;
		rightClickTotalTime = 0;
		upDownPresses = 0;
		inventoryHasBeenShown = false;
		mobileShieldToggles = 0;
		fadingOut = false;
		ssh = null;
		instructions.Clear();
		
		// Display names of the hero's current bindings. They are inserted into the texts inside
		// color tags so the player sees the actual key or button.
		string upKey = hero.input.moveLeft.GetDisplayName(hero);
		string downKey = hero.input.moveRight.GetDisplayName(hero);
		string prevItemKey = hero.input.prevItem.GetDisplayName(hero);
		string nextItemKey = hero.input.nextItem.GetDisplayName(hero);
		string jumpKey = hero.input.jump.GetDisplayName(hero);
		string blockKey = hero.input.block.GetDisplayName(hero);
		string attackKey = hero.input.attack.GetDisplayName(hero);
		string showInvKey = hero.input.showInventory.GetDisplayName(hero);
		string weaponWheelKey = hero.input.showWeaponWheel.GetDisplayName(hero);
		bool isProOrAlbion = false;

		// A mobile button area combined with an input type other than Controller selects the
		// wording for on-screen controls.
		if(hero.mobileButtonArea != null && hero.mobileInputType != MobileInputType.Controller && !isProOrAlbion)
		{
			sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Tutorial_WelcomeToTallowmere"));
			sb.Append("  ");
			sb.Append(LanguageManager.GetString("Tutorial_ToMoveRollYourLeftThumbSideToSide"));
			sb = ReplaceColors(sb);
			instructions.Add(sb.ToString());
			
			sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Tutorial_ToJumpTapJump"));
			sb.Append("  ");
			sb.Append(LanguageManager.GetString("Tutorial_YouCanJumpRepeatedlyInMidAir"));
			sb = ReplaceColors(sb);
			instructions.Add(sb.ToString());
		}
		else
		{
            // A scene object with this tag selects the thumbstick wording instead of named keys.
            if (GameObject.FindWithTag("IS_AMAZON_FIRE_TV"))
            {
                sb = new StringBuilder();
                sb.Append(LanguageManager.GetString("Tutorial_WelcomeToTallowmere"));
                sb.Append("  ");
                sb.Append(LanguageManager.GetString("Tutorial_ToMoveMoveTheLeftThumbstickLeftAndRight"));
                sb = ReplaceColors(sb);
                instructions.Add(sb.ToString());
            }
            else
            {
			
                sb = new StringBuilder();
                sb.Append(LanguageManager.GetString("Tutorial_WelcomeToTallowmere"));
                sb.Append("  ");
                sb.Append(LanguageManager.GetString("Tutorial_ToMovePressLeftAndRight"));
                // Placeholders are replaced before ReplaceColors runs, which leaves each key name
                // wrapped in the blue color tag.
                sb.Replace("%LEFT%","<color=#" + blueColor + ">" + upKey + "</color>");
                sb.Replace("%RIGHT%","<color=#" + blueColor + ">" + downKey + "</color>");
                sb = ReplaceColors(sb);
                instructions.Add(sb.ToString());
            }
			
			sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Tutorial_ToJumpPressJump"));
			sb.Replace("%JUMP%","<color=#" + blueColor + ">" + jumpKey + "</color>");
			sb.Append("  ");
			sb.Append(LanguageManager.GetString("Tutorial_YouCanJumpRepeatedlyInMidAir"));
			instructions.Add(sb.ToString());
		}

		// The touch branch adds two entries here, giving five in total with the closing line. The
		// other branches add four entries, plus a fifth in single-hero games: a single keyboard
		// hero gets eight entries (0–7) and two heroes get seven.
		if(hero.mobileButtonArea != null && hero.mobileInputType != MobileInputType.Controller && !isProOrAlbion)
		{
			// On screens up to 800 pixels tall, the shield text is shown without the blocking
			// introduction that taller screens get.
			if(Screen.height <= 800)
			{
				sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("Tutorial_ToToggleYourShieldTapTheShieldButtonArea"));
				sb = ReplaceColors(sb);
				instructions.Add(sb.ToString());
			}
			else
			{
				sb = new StringBuilder();
				if(shouldInstructBlocking)
				{
					sb.Append(LanguageManager.GetString("Tutorial_BlockingEnemyAttacksIsImportant"));
					sb.Append("  ");
				}
				sb.Append(LanguageManager.GetString("Tutorial_ToToggleYourShieldTapTheShieldButtonArea"));
				sb = ReplaceColors(sb);
				instructions.Add(sb.ToString());
			}

			sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Tutorial_LastlyToAttackOrUseAnItemTapAttack"));
			sb = ReplaceColors(sb);
			instructions.Add(sb.ToString());
		}
		else if(isProOrAlbion || ThisPlatform.IsTvOS || hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard || (GameObject.FindWithTag("IS_AMAZON_FIRE_TV") != null) || hero.mobileInputType == MobileInputType.Controller)
		{
			sb = new StringBuilder();
			if(shouldInstructBlocking)
			{
				sb.Append(LanguageManager.GetString("Tutorial_BlockingEnemyAttacksIsImportant"));
				sb.Append("  ");
			}
			sb.Append(LanguageManager.GetString("Tutorial_ToBlockHoldBlock"));
			sb.Replace("%BLOCK%","<color=#" + blueColor + ">" + blockKey + "</color>");	
            sb = ReplaceColors(sb);
			instructions.Add(sb.ToString());
			
			sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Tutorial_ToAttackOrUseAnItemPressAttack"));
			sb.Replace("%ATTACK%","<color=#" + blueColor + ">" + attackKey + "</color>");	
			instructions.Add(sb.ToString());
			
			sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Tutorial_ToQuicklySwitchPressUpAndDown"));
			sb.Replace("%UP%","<color=#" + blueColor + ">" + prevItemKey + "</color>");
			sb.Replace("%DOWN%","<color=#" + blueColor + ">" + nextItemKey + "</color>");
			instructions.Add(sb.ToString());
			
			// The weapon wheel entry exists only with one hero, matching the hero-count check in
			// step 6. With more heroes, the inventory text is the last instruction before the
			// closing line.
			if(hero.ui.gameInfo.heroes.Count == 1)
			{
				sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("Tutorial_ToViewYourEntireInventoryPressInventory"));
				sb.Replace("%INVENTORY%","<color=#" + blueColor + ">" + showInvKey + "</color>");	
				instructions.Add(sb.ToString());
				
				sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("Tutorial_LastlyToAccessYourWeaponWheelHoldButton"));
				sb.Replace("%WEAPON_WHEEL%","<color=#" + blueColor + ">" + weaponWheelKey + "</color>");	
				instructions.Add(sb.ToString());
			}
			else
			{
				sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("Tutorial_LastlyToViewYourEntireInventoryPressInventory"));
				sb.Replace("%INVENTORY%","<color=#" + blueColor + ">" + showInvKey + "</color>");	
				instructions.Add(sb.ToString());
			}
			
		}
		else
		{
			sb = new StringBuilder();
			if(shouldInstructBlocking)
			{
				sb.Append(LanguageManager.GetString("Tutorial_BlockingEnemyAttacksIsImportant"));
				sb.Append("  ");
			}
			sb.Append(LanguageManager.GetString("Tutorial_ToBlockHoldBlock"));
			sb.Replace("%BLOCK%","<color=#" + blueColor + ">" + blockKey + "</color>");	
			sb = ReplaceColors(sb);
			instructions.Add(sb.ToString());
			
			sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Tutorial_ToAttackOrUseAnItemPressAttack"));
			sb.Replace("%ATTACK%","<color=#" + blueColor + ">" + attackKey + "</color>");	
			sb = ReplaceColors(sb);
			instructions.Add(sb.ToString());
			
			sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Tutorial_ToQuicklySwitchPressUpAndDown"));
			sb.Replace("%UP%","<color=#" + blueColor + ">" + prevItemKey + "</color>");
			sb.Replace("%DOWN%","<color=#" + blueColor + ">" + nextItemKey + "</color>");
			instructions.Add(sb.ToString());
			
			if(hero.ui.gameInfo.heroes.Count == 1)
			{
				sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("Tutorial_ToViewYourEntireInventoryPressInventory"));
				sb.Replace("%INVENTORY%","<color=#" + blueColor + ">" + showInvKey + "</color>");	
				instructions.Add(sb.ToString());
				
				sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("Tutorial_LastlyToAccessYourWeaponWheelHoldButton"));
				sb.Replace("%WEAPON_WHEEL%","<color=#" + blueColor + ">" + weaponWheelKey + "</color>");	
				sb = ReplaceColors(sb);
				instructions.Add(sb.ToString());
				
			}
			else
			{
				sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("Tutorial_LastlyToViewYourEntireInventoryPressInventory"));
				sb.Replace("%INVENTORY%","<color=#" + blueColor + ">" + showInvKey + "</color>");	
				instructions.Add(sb.ToString());
			}
		}
		
		// The closing line is appended last, so it becomes the entry shown once the final step
		// advances.
		sb = new StringBuilder();
		sb.Append(LanguageManager.GetString("Tutorial_GreatYoureAllSet"));
		sb.Append("  ");
		sb.Append(LanguageManager.GetString("Tutorial_GoodLuck"));
		instructions.Add(sb.ToString());
		
		// The text is set before the canvas is activated, so the first visible frame already shows
		// step 0.
		UpdateText();
		canvasContainer.SetActive(true);
		enabled = true;
        
        ResetAlphas();
        hasStarted = true;
	}
    
    public void ResetAlphas()
    {
        canvasGroup.alpha = 1;
    }
	
	// Use this for initialization
	public void Start () 
	{
        bool developerModeIsActive = false;
		if(PlayerPrefs.HasKey("FinishedTutorial") || developerModeIsActive)
		{
			enabled = false;
		}
		else
		{
			// Invoke finds the method by its string name, so renaming BeginTutorial would stop the
			// tutorial from starting without any error.
			Invoke("BeginTutorial", 2.5f);
		}
	}
	
	public void UpdateText()
	{
		// This check skips the empty list that exists before BeginTutorial has filled it.
		if(instructions.Count > 0)
		    SetText(instructions[position]);
	}
	
	/// <summary>
	/// Checks run in order: death ends the tutorial; an input type change restarts it; and only
	/// when the hero CanDoStuff are steps checked and the fade updated. The visibility sync at the
	/// end runs on every frame.
	/// </summary>
	public void LateUpdate()
	{
		Hero hero = ui.hero;
        
        if(ui.youHaveDied.gameObject.activeSelf)
        {
            EndTutorial();
            return;
        }
        else if(mobileInputType != hero.mobileInputType)
        {
            EndTutorial();
            BeginTutorial();
            return;
        }
		else if(hero.CanDoStuff())
		{	
			switch(position)
			{
				case 0:
					// Touch players move with the on-screen movement area, so its moving flags
					// count instead of action presses. Both directions must occur, in any order
					// and on any frames.
					if(hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch)
					{
						if(hero.mobileMovementArea.movingLeft)
						{
							hasPressedA = true;
						}
						if(hero.mobileMovementArea.movingRight)
						{
							hasPressedD = true;
						}
					}
					else
					{
						if(HeroInput.GetActionDown(MimAction.MoveLeft, hero))
						{
							hasPressedA = true;
						}
						
						if(HeroInput.GetActionDown(MimAction.MoveRight, hero))
						{
							hasPressedD = true;
						}
					}
					
					if(hasPressedA && hasPressedD)
					{
						Advance();
					}
					break;
				case 1:
                    if(HeroInput.GetActionDown(MimAction.Jump, hero))
					{
						spacebarPresses++;
						// Five jump presses in total complete the step; they do not need to be
						// consecutive.
						if(spacebarPresses >= 5)
						{
							Advance();
						}
					}
					break;
				case 2:
					if(hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch)
					{
						// On touch, two releases of the shield action complete the step.
						if(HeroInput.GetActionUp(MimAction.ShieldBlock, hero))
						{
							mobileShieldToggles++;
							
							if(mobileShieldToggles >= 2)
							{
								Advance();
							}
						}
					}
					else
					{
						// The live time of the current hold is added to the finished holds.
						// Holding for 0.4 s, releasing, and then holding again advances once the
						// second hold reaches 0.6 s.
						float rightClickCurrentTime = 0;
						if(HeroInput.GetActionDown(MimAction.ShieldBlock, hero))
						{
							rightClickStartTime = Time.time;
						}
						if(HeroInput.GetAction(MimAction.ShieldBlock, hero))
						{
							rightClickCurrentTime = Time.time - rightClickStartTime;
						}
						if(HeroInput.GetActionUp(MimAction.ShieldBlock, hero))
						{
							rightClickEndTime = Time.time;
							rightClickTotalTime += (rightClickEndTime - rightClickStartTime);
						}
						
						if(rightClickTotalTime + rightClickCurrentTime >= 1)
						{
							Advance();
						}
					}
					break;
				case 3:
					if(HeroInput.GetActionDown(MimAction.Attack, hero))
					{
						leftClicks++;
						if(leftClicks >= 4)
						{
							// Stored before advancing so that step 4 can detect a later change of
							// weapon.
							heroLastEquippedItem = hero.inventory.equippedItem;
							Advance();
							
							// Touch players have no further entries, so the fade is scheduled
							// here. Steps 4 to 6 do nothing for them.
							if(hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch)
							{
								Invoke("BeginFadingOut", 2.5f);
							}
						}
					}
					break;
				case 4:
					if(hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch)
					{
					}
					else
					{
						bool mobilePlayer = false;
						// For a non-touch player who has a mobile button area, a change of
						// equipped item counts as a switch.
						if((hero.inventory.equippedItem != heroLastEquippedItem) && (hero.mobileButtonArea != null))
						{
							mobilePlayer = true;
						}
                        if(UserInput.CycleWeaponUp(hero) || UserInput.CycleWeaponDown(hero) || mobilePlayer)
						{
							upDownPresses++;
							if(upDownPresses >= 4)
							{
								Advance();
							}
						}
					}
					break;
				case 5:
					if(hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch)
					{
					}
					else
					{
                        // The step completes on the inventory key, the on-screen inventory button,
                        // or massiveGui sliding down once inventoryHasBeenShown is set.
                        if(HeroInput.GetActionDown(MimAction.ShowInventory, hero) || (hero.mobileButtonArea != null && hero.mobileButtonArea.showInventoryDown) || (inventoryHasBeenShown && hero.ui.massiveGui.slidingDown))
						{
							Advance();
							
							// With more than one hero, the closing line is now showing, so the
							// fade starts here.
							if(hero.ui.gameInfo.heroes.Count > 1 || (hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch))
							{
								Invoke("BeginFadingOut", 2.5f);
							}
						}
					}
					break;
				case 6:
					if(hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch)
					{
					}
					else
					{
						// Only single-hero games reach this step. It completes when weaponWheel
						// reports hiding.
						if(hero.ui.gameInfo.heroes.Count == 1 && hero.ui.weaponWheel.hiding)
						{
							Advance();
							Invoke("BeginFadingOut",2.5f);
						}
					}
					break;
			}
			
			// The alpha is updated, and completion is checked, only on frames where the hero can
			// act. SmoothStep eases the alpha from 1 to 0 as the helper's percentage goes from 0
			// to 1.
			if(fadingOut)
			{
				float newAlpha = Mathf.SmoothStep(1, 0, ssh.GetPercentage());
                canvasGroup.alpha = newAlpha;
				
				if(ssh.IsDone())
				{
					// Saving this key is what makes Start skip the tutorial on later runs.
					PlayerPrefs.SetInt("FinishedTutorial",1);
					PlayerPrefsManager.SavePlayerPrefs();
					EndTutorial();
				}
			}
		}
		
		// While fading, visibility is left alone. Otherwise the canvas hides while massiveGui is
		// active and returns afterwards, but only once BeginTutorial has run.
		if(!fadingOut)
		{
			if(hero.ui.massiveGui.gameObject.activeSelf)
			{
				if(canvasContainer.activeSelf)
					canvasContainer.SetActive(false);
			}
			else
			{
                if(!canvasContainer.activeSelf && hasStarted)
                    canvasContainer.SetActive(true);
			}
		}
	}
	
	
	public void EndTutorial()
	{
        canvasContainer.SetActive(false);
		// Disabling the component stops LateUpdate. BeginTutorial enables it again, and hasStarted
		// stays set.
		enabled = false;
	}
	
	public void BeginFadingOut()
	{
		fadingOut = true;
		// Scheduled by name through Invoke, 2.5 s after the final step. The fade itself lasts 1.0
		// s.
		ssh = SmoothStepHelperRealTime.CreateWithDuration(1.0f);
	}
	
	public void Advance()
	{
		position++;
		UpdateText();
	}
}
