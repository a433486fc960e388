/*
 * Builds and lays out the left-hand menu list for the GUI's current category. UpdateItemPositions
 * first walks every item of the category, sizing and stacking each item background inside the
 * panel background and giving it a page number. If a selected item exists, it then rebuilds the
 * label of each item on the selected item's page (state marks, on/off colours, better-or-worse
 * arrows, equipped tag), shows those items, hides the rest, and writes a row of page dots.
 * CreateItem instantiates an entry under a category and adds it to that category's list, selecting
 * it if it is the first. Each entry is a pair of GUITexts: the label and a shadow copy whose
 * coloured tags are turned black.
 */
using UnityEngine;
using System;
using System.Text;
using UnityStandardAssets.ImageEffects;
using GameDataEditor;

[System.Serializable]
public class MassiveGuiPanelLeft : MassiveGuiPanel
{
	public MassiveGuiPanelItemSelector selector;

	/// <summary>
	/// Instantiated by CreateItem; the prefab must carry a MassiveGuiPanelItem component, since
	/// every later step writes through that component.
	/// </summary>
	public GameObject itemPrefab;

	public AudioSource itemSelectSound;
	public AudioSource itemUpDownSound;
	public AudioSource backSound;

	/// <summary>
	/// Shows one bullet per page under the list, with the current page's bullet in white and the
	/// others in grey.
	/// </summary>
	public GUIText pageIndicator;


	/// <summary>
	/// Two passes over the current category's items: the first sets geometry and page numbers for
	/// every item, and the second builds text only for the visible page. Item text is reset from
	/// textOrig in the first pass, so calling this repeatedly does not stack markup or truncation
	/// from the previous call.
	/// </summary>
	public void UpdateItemPositions()
	{
		StringBuilder stringBuilder;


		// Sits 17 pixels above the y of the background's inset and is centred horizontally on the
		// background's screen rectangle.
		Vector2 pageIndicatorPixelOffset = pageIndicator.pixelOffset;
		pageIndicatorPixelOffset.y = background.pixelInset.y + 17;
		pageIndicatorPixelOffset.x = background.GetScreenRect().center.x;
		pageIndicator.pixelOffset = pageIndicatorPixelOffset;


		// -1 marks "not yet computed"; the first item's height sets the value, which then serves
		// the whole list.
		int maxItemsPerPage = -1;
		// Despite its name, this padding also sets the vertical gap between rows through
		// itemTileSize.
		int itemPixelHorizontalPadding = 5;
		int panelItemPixelHorizontalBuffer = 2;


		// newItemIndex is the slot within the current page, so it restarts at 0 on every page,
		// while page counts upward through the list.
		int itemIndex = 0;
		int page = 0;
		int newItemIndex = 0;
		int selectedItemPage = 0;

		for (int i = 0; i < massiveGui.currentCategory.items.Count; i++)
		{
			MassiveGuiPanelItem item = massiveGui.currentCategory.items[i];


			// Assigned before the overflow check at the end of the loop, so the item that fills
			// the last slot stays on the current page.
			item.page = page;

			// Restores the untouched label so the second pass starts from clean text each time.
			item.text.text = item.textOrig;
			item.textShadow.text = item.textOrig;


			Rect itemBackgroundPixelInset = item.background.pixelInset;
			// Example: a background 300 wide gives items 300 - 10 - 4 = 286 pixels, starting 7
			// pixels in from the background's left edge.
			itemBackgroundPixelInset.width = background.pixelInset.width - (itemPixelHorizontalPadding*2) - (panelItemPixelHorizontalBuffer*2);
			itemBackgroundPixelInset.x = background.pixelInset.x + itemPixelHorizontalPadding + panelItemPixelHorizontalBuffer;
			item.background.pixelInset = itemBackgroundPixelInset;


			// Row pitch is the item height plus 5; a 40-pixel item gives a 45-pixel tile.
			int itemTileSize = (int)(item.background.pixelInset.height + itemPixelHorizontalPadding);


			itemBackgroundPixelInset = item.background.pixelInset;
			// Slots count down from the top edge. With background y 100, height 500 and tile 45,
			// slot 0 lands at 100 + 500 - 45 - 2 = 553 and slot 1 at 508.
			itemBackgroundPixelInset.y = background.pixelInset.y + background.pixelInset.height - ((newItemIndex+1) * itemTileSize) - panelItemPixelHorizontalBuffer;
			// Rounds to whole pixels so the inset edges do not fall between pixels.
			itemBackgroundPixelInset.width = Mathf.RoundToInt(item.background.pixelInset.width);
			itemBackgroundPixelInset.height = Mathf.RoundToInt(item.background.pixelInset.height);
			item.background.pixelInset = itemBackgroundPixelInset;






			if (maxItemsPerPage == -1)
			{
				// Only the first item's height is used, so the capacity assumes every item shares
				// it. Example: background height 500 and item height 40 give floor((500 - 70.25) /
				// 42 - 1) = floor(9.23) = 9. Because newItemIndex is incremented before the check
				// below, a page breaks when it exceeds 9, which puts 10 items on each page.
				maxItemsPerPage = Mathf.FloorToInt((background.pixelInset.height-55.25f-15)  / (item.background.pixelInset.height+panelItemPixelHorizontalBuffer)  - 1);
			}


			// Incremented before the overflow test, so the test compares the count of items
			// already placed on this page.
			newItemIndex++;


			Vector2 itemPixelOffset = item.text.pixelOffset;
			// Text sits 16 pixels right of and 21 pixels above the background's inset origin, and
			// the shadow is offset 1 pixel right and 2 pixels down from the text.
			itemPixelOffset.x = item.background.pixelInset.x + 16;
			itemPixelOffset.y = item.background.pixelInset.y + 21;
			item.text.pixelOffset = itemPixelOffset;

			Vector2 itemShadowPixelOffset = item.textShadow.pixelOffset;
			itemShadowPixelOffset.x = item.text.pixelOffset.x + 1;
			itemShadowPixelOffset.y = item.text.pixelOffset.y - 2;
			item.textShadow.pixelOffset = itemShadowPixelOffset;

			// The icon is activated by CreateItem when the corresponding object supplies an icon
			// texture. The text and its shadow then move 20 pixels right and 3 pixels up to clear
			// it, and the icon shadow sits 10 pixels left of and below the icon.
			if (item.icon.gameObject.activeSelf)
			{
				itemPixelOffset = item.text.pixelOffset;
				itemPixelOffset.x += 20;
				item.text.pixelOffset = itemPixelOffset;

				itemShadowPixelOffset = item.textShadow.pixelOffset;
				itemShadowPixelOffset.x += 20;
				item.textShadow.pixelOffset = itemShadowPixelOffset;


				float iconHeight = 3.0f;


				itemPixelOffset = item.text.pixelOffset;
				itemPixelOffset.y += iconHeight;
				item.text.pixelOffset = itemPixelOffset;

				itemShadowPixelOffset = item.textShadow.pixelOffset;
				itemShadowPixelOffset.y += iconHeight;
				item.textShadow.pixelOffset = itemShadowPixelOffset;

				Rect iconPixelInset = item.icon.pixelInset;
				iconPixelInset.x = item.background.pixelInset.x + 3;
				iconPixelInset.y = item.background.pixelInset.y + 6;
				item.icon.pixelInset = iconPixelInset;

				Rect itemPixelInset = item.iconShadow.pixelInset;
				itemPixelInset.x = item.icon.pixelInset.x - 10;
				itemPixelInset.y = item.icon.pixelInset.y - 10;
				item.iconShadow.pixelInset = itemPixelInset;
			}



			// Vertical nudges are chosen by the text's line spacing. These branches match only
			// when lineSpacing holds exactly these float literals, and any other spacing leaves
			// the text where it was placed above.
			if (item.text.lineSpacing == 0.8f)
			{
				if (item.action != MassiveGuiPanelItemAction.ReturnToParentMenu)
				{
					itemPixelOffset = item.text.pixelOffset;
					itemPixelOffset.y += 11;
					item.text.pixelOffset = itemPixelOffset;
					
					itemShadowPixelOffset = item.textShadow.pixelOffset;
					itemShadowPixelOffset.y += 11;
					item.textShadow.pixelOffset = itemShadowPixelOffset;
				}
			}
			else if (item.text.lineSpacing == 0.95f)
			{
				if (item.action != MassiveGuiPanelItemAction.ReturnToParentMenu)
				{
					itemPixelOffset = item.text.pixelOffset;
					itemPixelOffset.y += 11;
					item.text.pixelOffset = itemPixelOffset;
					
					itemShadowPixelOffset = item.textShadow.pixelOffset;
					itemShadowPixelOffset.y += 11;
					item.textShadow.pixelOffset = itemShadowPixelOffset;
				}
			}
			else if (item.text.lineSpacing == 1.05f)
			{
				// With line spacing 1.05, entries tied to a game object, such as inventory items,
				// move up 12 pixels and all others move up 1 pixel.
				if (item.correspondingGameObject != null)
				{
					itemPixelOffset = item.text.pixelOffset;
					itemPixelOffset.y += 12;
					item.text.pixelOffset = itemPixelOffset;
					
					itemShadowPixelOffset = item.textShadow.pixelOffset;
					itemShadowPixelOffset.y += 12;
					item.textShadow.pixelOffset = itemShadowPixelOffset;
				}
				else
				{
					itemPixelOffset = item.text.pixelOffset;
					itemPixelOffset.y += 1;
					item.text.pixelOffset = itemPixelOffset;

					itemShadowPixelOffset = item.textShadow.pixelOffset;
					itemShadowPixelOffset.y += 1;
					item.textShadow.pixelOffset = itemShadowPixelOffset;
				}
			}


			itemIndex++;
			// Starts a new page once this page's slot count passes the capacity, and resets the
			// slot so the next item is drawn at the top again.
			if (newItemIndex > maxItemsPerPage)
			{
				page++;
				newItemIndex = 0;
			}
		}






		// Without a selected item, none of the label building runs and item visibility is left
		// untouched; only the page dots are cleared, at the else branch below.
		if (massiveGui.currentCategory.selectedItem != null)
		{
			// The page that holds the selection is the page shown, so moving the selection onto
			// another page is what turns pages.
			selectedItemPage = massiveGui.currentCategory.selectedItem.page;


			for (int i = 0; i < massiveGui.currentCategory.items.Count; i++)
			{
				MassiveGuiPanelItem item = massiveGui.currentCategory.items[i];



				// Items on the shown page are rebuilt and then shown via the continue below; all
				// other items fall through to SetActive(false).
				if (item.page == selectedItemPage)
				{
					//ITEM COMPARISON
					if (item.action == MassiveGuiPanelItemAction.SelectAttributeForItemComparison)
					{
						// The stored int is cast to the attribute enum; an absent key reads as 0.
						// The item whose attribute matches gets a green bullet, and its shadow
						// gets a plain bullet.
						EquipmentAttributeType attributeType = (EquipmentAttributeType)PlayerPrefs.GetInt("ChosenItemComparisonAttributeType");

						string itemText = string.Empty;
						string itemShadowText = string.Empty;

						if (attributeType == item.autoEquip_EquipmentAttributeType)
						{
							itemText = "<color=#05cb00>•</color> " + item.defaultTextString;
							itemShadowText = "• " + item.defaultTextString;
						}
						else
						{
							itemText = item.defaultTextString;
							itemShadowText = itemText;
						}

						// Writes only when the text differs, leaving unchanged labels alone.
						if (item.text.text != itemText)
						{
							item.text.text = itemText;
							item.textShadow.text = itemShadowText;
						}
					}


					// Builds a localised label followed by a green On or a red Off, read from the
					// AutoEquipBetterLoot preference, where only 1 counts as on.
					if (item.action == MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff)
					{
						stringBuilder = new StringBuilder();
						stringBuilder.Append(LanguageManager.GetString("PanelLeft_AutoEquipBetterLoot"));
						stringBuilder.Append(" ");

						if (PlayerPrefs.GetInt("AutoEquipBetterLoot") == 1)
						{
							stringBuilder.Append("<color=#05cb00>");
							stringBuilder.Append(LanguageManager.GetString("PanelRight_On"));
							stringBuilder.Append("</color>");
						}
						else
						{
							stringBuilder.Append("<color=#cb0000>");
							stringBuilder.Append(LanguageManager.GetString("PanelRight_Off"));
							stringBuilder.Append("</color>");
						}

						item.text.text = stringBuilder.ToString();
						item.textShadow.text = stringBuilder.ToString();
					}


					// Truncation: while the text's right edge passes 7 pixels inside the
					// background's right edge and the text has at least 5 characters, one
					// character is cut. A trailing "..." is removed along with one character and
					// then re-added. Example: "ABCDEFG" becomes "ABCDEF...", then "ABCDE...", and
					// so on down to "A...", where the length drops below 5 and the loop stops.
					Rect screenRect = item.text.GetScreenRect();

					if (screenRect.xMax > item.background.GetScreenRect().xMax - 7 && item.text.text.Length >= 5)
					{
						while (true)
						{
							if (item.text.text.Substring(item.text.text.Length - 3) == "...")
							{
								item.text.text = item.text.text.Substring(0, item.text.text.Length - 4) + "...";
							}
							else
							{
								item.text.text = item.text.text.Substring(0, item.text.text.Length - 1) + "...";
							}


							screenRect = item.text.GetScreenRect();

							if (screenRect.xMax <= item.background.GetScreenRect().xMax - 7 || item.text.text.Length < 5)
							{
								break;
							}
						}
					}

					// The shadow follows the truncated text; it is rebuilt again after the second
					// truncation pass below.
					item.textShadow.text = item.text.text;


					if (item.action == MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff)
					{
						// Matches only the plain English wording, so text that already holds
						// colour tags or another language passes through unchanged.
						item.text.text = item.text.text.Replace("Auto-equip better loot: On", "Auto-equip better loot: <color=#05cb00>On</color>");
						item.text.text = item.text.text.Replace("Auto-equip better loot: Off", "Auto-equip better loot: <color=#cb0000>Off</color>");
					}
					else if (item.action == MassiveGuiPanelItemAction.SetAntiAliasing)
					{
						// The selected amount gets a green bullet; %AMOUNT% in the localised
						// string becomes the item's amount followed by "x", for example "4x".
						if (PlayerPrefs.GetInt("AntiAliasingAmount") == item.antiAliasingAmount)
						{
							stringBuilder = new StringBuilder();
							stringBuilder.Append("<color=#05cb00>•</color> ");
							stringBuilder.Append(LanguageManager.GetString("MassiveGui_AmountAntiAliasing"));
							stringBuilder.Replace("%AMOUNT%", item.antiAliasingAmount.ToString() + "x");
							item.text.text = stringBuilder.ToString();
						}
						else
						{
							stringBuilder = new StringBuilder();
							stringBuilder.Append(LanguageManager.GetString("MassiveGui_AmountAntiAliasing"));
							stringBuilder.Replace("%AMOUNT%", item.antiAliasingAmount.ToString() + "x");
							item.text.text = stringBuilder.ToString();
						}



						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.UseKeyboard)
					{
						// A green bullet marks the entry that matches the hero's current input
						// type; the Xbox and PlayStation entries below follow the same rule.
						if (massiveGui.hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard)
						{
							item.text.text = "<color=#05cb00>•</color> " + LanguageManager.GetString("MassiveGui_KeyboardAndMouse_Title");
						}
						else
						{
							item.text.text = LanguageManager.GetString("MassiveGui_KeyboardAndMouse_Title");
						}
						

						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.UseXboxGamepad)
					{
						if (massiveGui.hero.GetPlayerInputType() == LocalCoopSetupInputType.Xbox)
						{
							item.text.text = "<color=#05cb00>•</color> " + LanguageManager.GetString("MassiveGui_XboxGamepad_Caps");
						}
						else
						{
							item.text.text = LanguageManager.GetString("MassiveGui_XboxGamepad_Caps");
						}


						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.UsePlayStationGamepad)
					{
						if (massiveGui.hero.GetPlayerInputType() == LocalCoopSetupInputType.PlayStation)
						{
							item.text.text = "<color=#05cb00>•</color> " + LanguageManager.GetString("MassiveGui_PlayStationGamepad_Caps");
						}
						else
						{
							item.text.text = LanguageManager.GetString("MassiveGui_PlayStationGamepad_Caps");
						}
						
						
						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.AllowVibration)
					{
						// The preference key embeds the hero's position in the game's hero list;
						// the hero at index 1 reads "Hero1_AllowVibration", and a hero not in the
						// list gives index -1.
						int heroIndex = massiveGui.hero.ui.gameInfo.heroes.IndexOf(massiveGui.hero);

						string stringToPass = LanguageManager.GetString("MassiveGui_AllowControllerVibration_Caps");
						if (PlayerPrefs.GetInt("Hero" + heroIndex + "_AllowVibration") == 1)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + stringToPass;
						}
						else
						{
							item.text.text = stringToPass;
						}
						
						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.InvertDPadXAxis)
					{
						// Each invert entry gets a green check mark when the matching flag on the
						// hero's input is set.
						if (massiveGui.hero.input.invertDPadXAxis == true)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + LanguageManager.GetString("MassiveGui_InvertDPadXAxis");
						}
						else
						{
							item.text.text = LanguageManager.GetString("MassiveGui_InvertDPadXAxis");
						}
						
						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.InvertDPadYAxis)
					{
						if (massiveGui.hero.input.invertDPadYAxis == true)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + LanguageManager.GetString("MassiveGui_InvertDPadYAxis");
						}
						else
						{
							item.text.text = LanguageManager.GetString("MassiveGui_InvertDPadYAxis");
						}
						
						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.InvertThumbstickXAxis)
					{
						if (massiveGui.hero.input.invertThumbstickXAxis == true)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + LanguageManager.GetString("MassiveGui_InvertThumbstickXAxis");
						}
						else
						{
							item.text.text = LanguageManager.GetString("MassiveGui_InvertThumbstickXAxis");
						}
						
						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.InvertThumbstickYAxis)
					{
						if (massiveGui.hero.input.invertThumbstickYAxis == true)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + LanguageManager.GetString("MassiveGui_InvertThumbstickYAxis");
						}
						else
						{
							item.text.text = LanguageManager.GetString("MassiveGui_InvertThumbstickYAxis");
						}
						
						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.ToggleXInput)
					{
						// This branch sets only the label; the shadow is copied from it after the
						// second truncation pass.
						if (PlayerPrefs.GetInt("EnableXInput") == 1)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + LanguageManager.GetString("MassiveGui_EnableXInput");
						}
						else
						{
							item.text.text = LanguageManager.GetString("MassiveGui_EnableXInput");
						}
					}
					else if (item.localAchievementIndex >= 0)
					{
						// The first entry of the localised string array serves as the title, and a
						// timeAchieved of 1 or more marks the achievement as earned.
						LocalAchievement currentAchievement = LocalAchievementManager.Get().achievements[item.localAchievementIndex];

						string[] stringArray = LanguageManager.GetLocalisedAchievementStringsFromEnglishTitle(currentAchievement.title);

			
						if (currentAchievement.timeAchieved >= 1)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + stringArray[0];
						}
						else
						{
							item.text.text = stringArray[0];
						}
			
						item.textShadow.text = item.text.text;
					}
					else if (item.challenge.type != ChallengeType.None)
					{
						// The label is the title with the highest room in brackets, for example
						// "Title [12]", and is checked when timeAchieved exceeds 1.0.
						if (item.challenge.timeAchieved > 1.0)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + item.challenge.title + " [" + item.challenge.highestRoomReached + "]";
						}
						else
						{
							item.text.text = item.challenge.title + " [" + item.challenge.highestRoomReached + "]";
						}


						item.textShadow.text = item.text.text;
					}
					else if (item.useMobileScreenSize)
					{
						// Both sizes are rounded before comparison, so a stored 1280.0 × 720.0
						// matches a 1280 × 720 screen.
						if ((Mathf.RoundToInt(item.mobileScreenSize.x) == Screen.width) && (Mathf.RoundToInt(item.mobileScreenSize.y) == Screen.height))
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + Mathf.RoundToInt(item.mobileScreenSize.x) + " × " + Mathf.RoundToInt(item.mobileScreenSize.y);
						}
						else
						{
							item.text.text = Mathf.RoundToInt(item.mobileScreenSize.x) + " × " + Mathf.RoundToInt(item.mobileScreenSize.y);
						}

						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.ToggleFpsCounter)
					{
						if (FpsManager.CounterIsEnabled == true)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + LanguageManager.GetString("PanelLeft_ShowFramerate");
						}
						else
						{
							item.text.text = LanguageManager.GetString("PanelLeft_ShowFramerate");
						}
					}
					else if (item.action == MassiveGuiPanelItemAction.SetTargetFps_NegativeOne)
					{
						// -1 is Unity's targetFrameRate value for the platform's default rate; the
						// 30 and 60 entries below check for exact matches.
						if (Application.targetFrameRate == -1)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + LanguageManager.GetString("PanelLeft_TargetFramerateMaximum");
						}
						else
						{
							item.text.text = LanguageManager.GetString("PanelLeft_TargetFramerateMaximum");
						}
					}
					else if (item.action == MassiveGuiPanelItemAction.SetTargetFps_Thirty)
					{
						if (Application.targetFrameRate == 30)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + LanguageManager.GetString("PanelLeft_TargetFramerate30FPS");
						}
						else
						{
							item.text.text = LanguageManager.GetString("PanelLeft_TargetFramerate30FPS");
						}
					}
					else if (item.action == MassiveGuiPanelItemAction.SetTargetFps_Sixty)
					{
						if (Application.targetFrameRate == 60)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + LanguageManager.GetString("PanelLeft_TargetFramerate60FPS");
						}
						else
						{
							item.text.text = LanguageManager.GetString("PanelLeft_TargetFramerate60FPS");
						}
					}
					else if (item.action == MassiveGuiPanelItemAction.SetResolution)
					{
						if (Screen.height == item.resolution.height && Screen.width == item.resolution.width)
						{
							item.text.text = "<color=#05cb00>" + Symbols.Checkmark + "</color> " + item.resolutionString;
						}
						else
						{
							item.text.text = item.resolutionString;
						}
					}
					else if (item.action == MassiveGuiPanelItemAction.ToggleScorchMarks)
					{
						// Shows Off only when the key exists and holds 0, so an absent key shows
						// On.
						if ((PlayerPrefs.HasKey("AllowScorchMarks")) && (PlayerPrefs.GetInt("AllowScorchMarks") == 0))
						{
							stringBuilder = new StringBuilder();
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_ScorchMarks_Colon"));
							stringBuilder.Append(" ");
							stringBuilder.Append("<color=#cb0000>");
							stringBuilder.Append(LanguageManager.GetString("PanelRight_Off"));
							stringBuilder.Append("</color>");
							item.text.text = stringBuilder.ToString();
						}
						else
						{
							stringBuilder = new StringBuilder();
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_ScorchMarks_Colon"));
							stringBuilder.Append(" ");
							stringBuilder.Append("<color=#05cb00>");
							stringBuilder.Append(LanguageManager.GetString("PanelRight_On"));
							stringBuilder.Append("</color>");
							item.text.text = stringBuilder.ToString();
						}
						
						item.textShadow.text = item.text.text;
					}
					else if (item.action == MassiveGuiPanelItemAction.ToggleAllowBlood)
					{
						if (SettingsManager.Global.savedSettings.allowBlood == true)
						{
							stringBuilder = new StringBuilder();
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_Blood_Colon"));
							stringBuilder.Append(" ");
							stringBuilder.Append("<color=#05cb00>");
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_Enabled"));
							stringBuilder.Append("</color>");
							item.text.text = stringBuilder.ToString();
						}
						else
						{
							stringBuilder = new StringBuilder();
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_Blood_Colon"));
							stringBuilder.Append(" ");
							stringBuilder.Append("<color=#cb0000>");
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_Disabled"));
							stringBuilder.Append("</color>");
							item.text.text = stringBuilder.ToString();
						}
					}
					else if (item.action == MassiveGuiPanelItemAction.ChangeMobileMovementType)
					{
						// Only the Slider and Static types rewrite the label; any other type keeps
						// the text restored from textOrig.
						if (SettingsManager.Global.savedSettings.mobileMovementTouchType == MobileMovementTouchType.Slider)
						{
							stringBuilder = new StringBuilder();
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_MovementType_Caps_Colon"));
							stringBuilder.Append(" ");
							stringBuilder.Append("<color=#05cb00>");
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_Slider"));
							stringBuilder.Append("</color>");
							item.text.text = stringBuilder.ToString();
						}
						else if (SettingsManager.Global.savedSettings.mobileMovementTouchType == MobileMovementTouchType.Static)
						{
							stringBuilder = new StringBuilder();
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_MovementType_Caps_Colon"));
							stringBuilder.Append(" ");
							stringBuilder.Append("<color=#05cb00>");
							stringBuilder.Append(LanguageManager.GetString("PanelLeft_Static"));
							stringBuilder.Append("</color>");
							item.text.text = stringBuilder.ToString();
						}
					}
					else if (item.action == MassiveGuiPanelItemAction.SetLanguage)
					{
						// The current language gets a check mark and its native name; the others
						// get the string from GetFancyDualString. The dictionary lookup throws if
						// languageToUse has no entry.
						stringBuilder = new StringBuilder();
						
						if (LanguageManager.Global.currentLanguage == item.languageToUse)
						{
							stringBuilder.Append("<color=#05cb00>" + Symbols.Checkmark + "</color> ");
						}
						
						LanguageInfoClass languageInfoClass = LanguageManager.Global.dictionary_languageEnums_languageInfoClasses[item.languageToUse];
						
						if (item.languageToUse == LanguageManager.Global.currentLanguage)
						{
							stringBuilder.Append(languageInfoClass.nativeString);
						}
						else
						{
							stringBuilder.Append(languageInfoClass.GetFancyDualString());
						}

						item.text.text = stringBuilder.ToString();
					}


					else if (item.action == MassiveGuiPanelItemAction.ToggleLockCursorToWindow)
					{
						stringBuilder = new StringBuilder();

						if (SettingsManager.Global.savedSettings.lockCursorToWindow == true)
						{
							stringBuilder.Append("<color=#05cb00>" + Symbols.Checkmark + "</color> ");
						}
						
						stringBuilder.Append(LanguageManager.GetString("LockCursorToWindow"));
						item.text.text = stringBuilder.ToString();
					}



					// Second truncation pass, needed because the branches above replaced the label
					// after the first pass.
					screenRect = item.text.GetScreenRect();

					if (screenRect.xMax > item.background.GetScreenRect().xMax - 7 && item.text.text.Length >= 5)
					{
						while (true)
						{
							if (item.text.text.Substring(item.text.text.Length - 3) == "...")
							{
								item.text.text = item.text.text.Substring(0, item.text.text.Length - 4) + "...";
							}
							else
							{
								item.text.text = item.text.text.Substring(0, item.text.text.Length - 1) + "...";
							}

							
							screenRect = item.text.GetScreenRect();

							if (screenRect.xMax <= item.background.GetScreenRect().xMax - 7 || item.text.text.Length < 5)
							{
								break;
							}

						}
					}



					// The shadow is rebuilt for every shown item, whatever the branch above did.
					// Green, red and pink tags turn black so coloured parts render as a dark copy,
					// while other colours stay as they are.
					item.textShadow.text = item.text.text;
					item.textShadow.text = item.textShadow.text.Replace("<color=#05cb00>", "<color=#000000>");
					item.textShadow.text = item.textShadow.text.Replace("<color=#cb0000>", "<color=#000000>");
					item.textShadow.text = item.textShadow.text.Replace("<color=#ff00cc>", "<color=#000000>");

					// Wraps the whole label in the item's own colour. The shadow was copied
					// earlier, so it does not take this colour.
					if (item.textColor != null)
					{
						item.text.text = "<color=" + item.textColor + ">" + item.text.text + "</color>";
					}

					// Counts the '[' characters. When there is at least one, each '[' opens a
					// white span and a single closing tag is appended; "Title [12]" becomes "Title
					// <color=#ffffff>[12]</color>".
					if (item.challenge.type != ChallengeType.None && item.text.text.Split(new char[]{'['}).Length-1 >=1)
					{
						item.text.text = item.text.text.Replace("[", "<color=#ffffff>[");
						item.text.text += "</color>";
					}







					// Adds a second line at size 12: yellow on the label and uncoloured on the
					// shadow.
					if (item.subtextString != null)
					{
						item.text.text += "\n<size=12><color=#fcff00>" + item.subtextString + "</color></size>";
						item.textShadow.text += "\n<size=12>" + item.subtextString + "</size>";
					}

					item.textShadow.text = item.textShadow.text.Replace("<color=#00af08>▲</color>", "▲");
					item.textShadow.text = item.textShadow.text.Replace("<color=#b60000>▼</color>", "▼");

					// Size of the arrow and dash markers below: 14 on Windows and macOS players
					// and editors, 13 everywhere else.
					int unimportantValue = 1;
					if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
					{
						unimportantValue = 14;
					}
					else
					{
						unimportantValue = 13;
					}

					// item has a gameobject associated with it, ie an item from the inventory
					if (item.correspondingGameObject != null)
					{
						// betterOrWorseValue codes, as drawn further below: 1 draws a green up
						// arrow, -1 a red down arrow and 2 an orange dash, while 0 and -10 draw
						// nothing.
						bool itemIsEquipped = false;
						InventoryItem inventoryItemComponent = item.correspondingGameObject.GetComponent<InventoryItem>();
						Weapon2 weaponComponent = item.correspondingGameObject.GetComponent<Weapon2>();
						Shield shieldComponent = item.correspondingGameObject.GetComponent<Shield>();
						Hat hatComponent = item.correspondingGameObject.GetComponent<Hat>();
						Outfit outfitComponent = item.correspondingGameObject.GetComponent<Outfit>();

						item.betterOrWorseValue = 0;
						int amountOfOtherItemsExisting = 0;
						EquipmentAttributes heroEquipmentAttributesToCompare = item.correspondingGameObject.GetComponent<EquipmentAttributes>();

						if (inventoryItemComponent != null)
						{
							if (massiveGui.hero.inventory.equippedItem == inventoryItemComponent)
							{
								itemIsEquipped = true;
							}
							else if (weaponComponent != null)
							{
								if (weaponComponent != massiveGui.hero.inventory.equippedItem)
								{
									// For an Equip action on a weapon of the equipped item's tag,
									// the comparison uses the equipped item's attributes. This
									// path reads the equipped item's tag, so it needs the hero to
									// have an equipped item.
									EquipmentAttributes betterOrWorseItemCompareEquipmentAttributes = (item.action == MassiveGuiPanelItemAction.Equip && weaponComponent.gameObject.tag == massiveGui.hero.inventory.equippedItem.gameObject.tag) ? massiveGui.hero.inventory.equippedItem.gameObject.GetComponent<EquipmentAttributes>() : null;


									int itemOccurrencesInInventory = 0;

									// Otherwise the inventory is scanned for items with this
									// weapon's tag, keeping the one with the highest value of the
									// chosen comparison attribute and counting ties. Values 5, 8,
									// 8 leave the best at 8 with itemOccurrencesInInventory = 2; a
									// strictly higher value resets the count to 1.
									if (betterOrWorseItemCompareEquipmentAttributes == null)
									{
										foreach (InventoryItem inventoryItem in massiveGui.hero.inventory.items)
										{
											if (inventoryItem.gameObject.tag == weaponComponent.gameObject.tag)
											{
												EquipmentAttributes betterOrWorseItemCompareEquipmentAttributesOther = inventoryItem.gameObject.GetComponent<EquipmentAttributes>();

												if (betterOrWorseItemCompareEquipmentAttributes == null)
												{
													betterOrWorseItemCompareEquipmentAttributes = betterOrWorseItemCompareEquipmentAttributesOther;
													itemOccurrencesInInventory = 1;
												}
												else if (betterOrWorseItemCompareEquipmentAttributesOther.GetValueOfChosenItemComparisonEquipmentAttributeType() > betterOrWorseItemCompareEquipmentAttributes.GetValueOfChosenItemComparisonEquipmentAttributeType())
												{
													betterOrWorseItemCompareEquipmentAttributes = betterOrWorseItemCompareEquipmentAttributesOther;
													itemOccurrencesInInventory = 1;
												}
												else if (betterOrWorseItemCompareEquipmentAttributes != null && betterOrWorseItemCompareEquipmentAttributesOther.GetValueOfChosenItemComparisonEquipmentAttributeType() == betterOrWorseItemCompareEquipmentAttributes.GetValueOfChosenItemComparisonEquipmentAttributeType())
												{
													itemOccurrencesInInventory += 1;
												}
											}
										}
									}


									// With no same-tag item to compare against, the weapon is
									// marked as better (up arrow).
									if (betterOrWorseItemCompareEquipmentAttributes != null)
									{
										item.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(item.betterOrWorseValue, betterOrWorseItemCompareEquipmentAttributes, heroEquipmentAttributesToCompare, ref amountOfOtherItemsExisting);
									}
									else
									{
										item.betterOrWorseValue = 1;
									}

					
									// Equip on a weapon of a different type than the equipped one
									// suppresses the marker.
									if (item.action == MassiveGuiPanelItemAction.Equip && weaponComponent.gameObject.tag != massiveGui.hero.inventory.equippedItem.gameObject.tag)
									{
										item.betterOrWorseValue = -10;
									}

									int otherItemsExistingAmount = 1;

									// An even result where more than one top item exists becomes
									// 2, which draws the dash.
									if (itemOccurrencesInInventory > otherItemsExistingAmount && item.betterOrWorseValue == 0)
									{
										item.betterOrWorseValue = 2;
									}
								}
							}
						}
						else if (shieldComponent != null)
						{
							if (massiveGui.hero.shield == shieldComponent)
							{
								itemIsEquipped = true;
							}
							else
							{
								// Compares against the hero's current shield, which must exist
								// here; an even result becomes 2.
								item.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(item.betterOrWorseValue, (EquipmentAttributes)massiveGui.hero.shield.GetComponent<EquipmentAttributes>(), heroEquipmentAttributesToCompare, ref amountOfOtherItemsExisting);

								if (item.betterOrWorseValue == 0)
								{
									item.betterOrWorseValue = 2;
								}
							}
						}
						else if (hatComponent != null)
						{
							// A hat compares against the worn hat; with no hat worn, any hat is
							// marked as better. The outfit branch below compares like the shield
							// branch and needs a worn outfit.
							if (massiveGui.hero.hat == hatComponent)
							{
								itemIsEquipped = true;
							}
							else if (massiveGui.hero.hat != null)
							{
								item.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(item.betterOrWorseValue, (EquipmentAttributes)massiveGui.hero.hat.GetComponent(typeof(EquipmentAttributes)), heroEquipmentAttributesToCompare, ref amountOfOtherItemsExisting);

								if (item.betterOrWorseValue == 0)
								{
									item.betterOrWorseValue = 2;
								}
							}
							else if (massiveGui.hero.hat == null)
							{
								item.betterOrWorseValue = 1;
							}
						}
						else if (outfitComponent != null)
						{
							if (massiveGui.hero.outfit == outfitComponent)
							{
								itemIsEquipped = true;
							}
							else
							{
								item.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(item.betterOrWorseValue, (EquipmentAttributes)massiveGui.hero.outfit.GetComponent(typeof(EquipmentAttributes)), heroEquipmentAttributesToCompare, ref amountOfOtherItemsExisting);

								if (item.betterOrWorseValue == 0)
								{
									item.betterOrWorseValue = 2;
								}
							}
						}


						// Sell entries never show the up arrow, and Purchase entries keep only the
						// up arrow. Every other action drops the dash, so only the arrows remain.
						if (item.action == MassiveGuiPanelItemAction.Sell)
						{
							if (item.betterOrWorseValue == 1)
							{
								item.betterOrWorseValue = -10;
							}
						}
						else if (item.action == MassiveGuiPanelItemAction.Purchase)
						{
							if (item.betterOrWorseValue == -1 || item.betterOrWorseValue == 0 || item.betterOrWorseValue == 2)
							{
								item.betterOrWorseValue = -10;
							}
						}
						else if (item.betterOrWorseValue == 2)
						{
							item.betterOrWorseValue = -10;
						}


						if (item.betterOrWorseValue == 1)
						{
							item.text.text += " <size=" + unimportantValue + "><color=#00af08>▲</color></size>";
							item.textShadow.text += " <size=" + unimportantValue + ">▲</size>";
						}
						else if (item.betterOrWorseValue == -1)
						{
							item.text.text += " <size=" + unimportantValue + "><color=#b60000>▼</color></size>";
							item.textShadow.text += " <size=" + unimportantValue + ">▼</size>";
						}
						else if (item.betterOrWorseValue == 2)
						{					
							item.text.text += " <size=" + unimportantValue + "><color=#e18400>–</color></size>";
							item.textShadow.text += " <size=" + unimportantValue + ">–</size>";
						}


						// Equipped entries get a localised tag in the GUI's equipped colour,
						// preceded by a space when the item has stars (rarity above 0, set in
						// CreateItem).
						if (itemIsEquipped == true)
						{
							if (item.stars > 0)
							{
								item.text.text += " ";
								item.textShadow.text += " ";
							}

							item.text.text += "<size=12><color=" + massiveGui.equippedColor + ">[" + LanguageManager.GetString("PanelLeft_Equipped") + "]</color></size>";
							item.textShadow.text += "<size=12>[" + LanguageManager.GetString("PanelLeft_Equipped") + "]</size>";
						}
					}




					item.gameObject.SetActive(true);




					// Skips the hide below so that only items on the shown page remain active.
					continue;
				}



				item.gameObject.SetActive(false);
			}


			// The page count comes from the last item's page number plus one, which needs the
			// category to hold at least one item.
			int totalPages = massiveGui.currentCategory.items[massiveGui.currentCategory.items.Count-1].page + 1;
			pageIndicator.text = string.Empty;

			// Dots are drawn only with two or more pages. With 3 pages and page 1 selected, the
			// text is a grey bullet, a white bullet and a grey bullet, each followed by a space.
			if (totalPages > 1)
			{
				for (int i = 0; i < totalPages; i++)
				{
					if (i == selectedItemPage)
					{
						pageIndicator.text += "• ";
					}
					else
					{
						pageIndicator.text += "<color=#545454>•</color> ";
					}
				}
			}
		}
		else
		{
			pageIndicator.text = string.Empty;
		}
	}

	/// <summary>
	/// Instantiates a list entry under the category, sets its background colour, label, detail text
	/// and optional icon, and appends it to the category's items. An empty name is only logged, and
	/// the entry is still created. Layout and label markup are left for UpdateItemPositions.
	/// </summary>
	public MassiveGuiPanelItem CreateItem(string itemName, string itemNameColor, string detailText, GameObject correspondingObject, MassiveGuiCategory category, Hero cgoBelongsToHero = null)
	{
		if (itemName == null || itemName.Length == 0)
		{
			string message = "WARNING: itemName param for CreateItem has 0 length.";
			if (correspondingObject)
			{
				message += " correspondingObject: " + correspondingObject.name;
				Debug.LogWarning(message, correspondingObject);
			}
			else
			{
				Debug.LogWarning(correspondingObject, gameObject);
			}
		}

		// The entry becomes a child of the category's transform, with only its local y zeroed.
		MassiveGuiPanelItem item = ((GameObject)GameObject.Instantiate(itemPrefab)).GetComponent<MassiveGuiPanelItem>();
		item.transform.parent = category.transform;
		Vector3 itemLocalPosition = item.transform.localPosition;
		itemLocalPosition.y = 0;
		item.transform.localPosition = itemLocalPosition;
		item.stars = 0;
		// -1 keeps the entry out of the achievement branch in UpdateItemPositions unless the
		// caller sets an index.
		item.localAchievementIndex = -1;

		// Rarity from the object's EquipmentAttributes sets the star count; objects without it
		// keep 0 stars.
		int rarityForColor = 1;
		EquipmentAttributes equipmentAttributes = null;
		if (correspondingObject != null)
		{
			equipmentAttributes = correspondingObject.GetComponent<EquipmentAttributes>();
			
			if (equipmentAttributes != null)
			{
				rarityForColor = equipmentAttributes.rarity;
				item.stars = equipmentAttributes.rarity;
			}
		}


		int indexToUse = rarityForColor-1;

		if (indexToUse > massiveGui.panelItemBackgroundRarityColors.Count -1)
		{
			indexToUse = massiveGui.panelItemBackgroundRarityColors.Count-1;
		}
		indexToUse = 0;
		// The background takes entry 0 of the rarity colour list, so that list needs at least one
		// entry.
		item.background.color = massiveGui.panelItemBackgroundRarityColors[indexToUse];


		item.correspondingGameObject = correspondingObject;
		item.SetText(itemName, itemNameColor);
		item.detailText = detailText;
		category.items.Add(item);


		// The first entry of a category becomes its selection, which gives UpdateItemPositions a
		// page to show.
		if (category.items.Count == 1)
		{
			category.SetSelectedItem(item);
		}



		if (correspondingObject != null)
		{
			// An icon texture on the object's MassiveGuiPanelItemVars activates the icon, which
			// makes UpdateItemPositions shift the text right to make room for it.
			MassiveGuiPanelItemVars massiveGuiPanelItemVars = correspondingObject.GetComponent<MassiveGuiPanelItemVars>();

			if (massiveGuiPanelItemVars != null)
			{
				if (massiveGuiPanelItemVars.iconTexture != null)
				{
					item.icon.texture = massiveGuiPanelItemVars.iconTexture;
					item.icon.gameObject.SetActive(true);
				}
			}
		}

		// The caller can set further fields, such as the action, on the returned entry before the
		// next layout.
		return item;
	}
}
