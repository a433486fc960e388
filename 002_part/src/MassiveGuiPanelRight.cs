/*
 * Fills the right-hand detail panel of the menu for the item selected in massiveGui's current
 * category. UpdateDetails starts from the item's detailText in the legacy GUIText. Depending on
 * the item's action or identity, it replaces or extends that text with a setting's state, a slider
 * bar, a two-column stats or traits table, an achievement card or a challenge card. It then places
 * an optional icon and shifts the text by its line spacing. Unless the two-column table is
 * showing, it copies the result into a uGUI Text under canvasTextRectTransform and hides the
 * GUIText. OnEnable sets the per-language column offsets that the table layouts read, and
 * OnDisable hides the canvas text.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine; 
using UnityEngine.UI; 

[Serializable]
public class MassiveGuiPanelRight : MassiveGuiPanel {

	/// <summary>
	/// Extra horizontal pixels for the value column of the stats table, added to its base shift of
	/// 190; OnEnable overwrites it for several languages.
	/// </summary>
	[HeaderAttribute("Stats & Traits")] public int statsOffset; 
	/// <summary>
	/// Extra horizontal pixels for the value column of the traits table, added to its base shift of
	/// 165.
	/// </summary>
	public int traitsOffset;

	/// <summary>
	/// Main description column; it holds the labels when a two-column table is shown.
	/// </summary>
	public GUIText text;
	/// <summary>
	/// Value column, active only while the stats or traits table is shown, and placed relative to
	/// text.
	/// </summary>
	public GUIText text2;
	/// <summary>
	/// Icon shown left of the text when the selected item's GameObject carries an icon texture;
	/// hidden at the start of every UpdateDetails call.
	/// </summary>
	public GUITexture picture; 
    /// <summary>
    /// Set on each UpdateDetails call; the player-name, stats and traits views read from it, while
    /// the music and sound views read massiveGui.hero instead.
    /// </summary>
    public Hero hero;


	// *************************************************
	// INSTANCE VARIABLES 

    public RectTransform canvasTextRectTransform;

    /// <summary>
    /// Shows the selected achievement's sprite, and is deactivated for items without an achievement
    /// index.
    /// </summary>
    public Image canvasImage;



	// *************************************************
	// MONOBEHAVIOUR FUNCTIONS
	
	public void OnDisable() {
        // The canvas text lives on its own GameObject, so it stays visible after this panel is
        // disabled unless it is switched off here.
        if (canvasTextRectTransform != null && canvasTextRectTransform.gameObject != null) {
            canvasTextRectTransform.gameObject.SetActive(false);
        }
	}

    public void OnEnable()
    {
        // Unlike OnDisable, this dereferences canvasTextRectTransform without a null check, so the
        // field must be assigned before the panel is enabled.
        canvasTextRectTransform.gameObject.SetActive(true);

        // Languages that set only traitsOffset (French, Italian, Finnish) leave statsOffset at
        // whatever value it already held, whether from the inspector or a previous enable.
        if (LanguageManager.Global.currentLanguage == Language.Russian) { 
            // For Russian the offsets come from localized strings; int.Parse throws if either
            // string is not an integer.
            statsOffset = int.Parse(LanguageManager.GetString("Russian_StatsOffsetInteger")); 
            traitsOffset = int.Parse(LanguageManager.GetString("Russian_TraitsOffsetInteger")); 
        } else if (LanguageManager.Global.currentLanguage == Language.French) { 
            traitsOffset = 45; 
        } else if (LanguageManager.Global.currentLanguage == Language.Spanish) { 
            traitsOffset = 105; 
            statsOffset = 10; 
        } else if (LanguageManager.Global.currentLanguage == Language.Italian) {
            traitsOffset = 80; 
        } else if (LanguageManager.Global.currentLanguage == Language.Japanese) { 
            traitsOffset = 15; 
            statsOffset = 25; 
        } else if (LanguageManager.Global.currentLanguage == Language.Turkish) { 
            traitsOffset = 25; 
            statsOffset = 55; 
        } else if (LanguageManager.Global.currentLanguage == Language.German) { 
            traitsOffset = 65; 
            statsOffset = 85; 
        } else if (LanguageManager.Global.currentLanguage == Language.Finnish) {
            traitsOffset = 85; 
        } else if (LanguageManager.Global.currentLanguage == Language.PortugueseBrazil) { 
            traitsOffset = 95; 
            statsOffset = 65; 
        } else if (LanguageManager.Global.currentLanguage == Language.Slovenian) { 
            traitsOffset = 100; 
            statsOffset = 50; 
        } else { 
            // All other languages, English included, use no extra offset in either table.
            statsOffset = 0;
            traitsOffset = 0; 
        }
    }




    // *************************************************
    // FUNCTIONS
	public void UpdateDetails(Hero newHero) {
        hero = newHero; 

        StringBuilder sb;

        // Anchors the text 18 pixels in from the left and 21 pixels down from the top of the
        // background; for an inset of x 100, y 50, height 400, the offset becomes (118, 429).
        Vector2 position = text.pixelOffset;
        position.x = background.pixelInset.x + 18; 
        position.y = background.pixelInset.y + background.pixelInset.height - 21;
        text.pixelOffset = position;




        // The icon is hidden by default and switched back on further down only when the selected
        // item supplies an icon texture.
        picture.gameObject.SetActive(false);


        if (massiveGui.currentCategory.selectedItem != null) {

            // The branches below either replace this text entirely or append to it with +=, so the
            // appending ones show the item's own description first.
            text.text = massiveGui.currentCategory.selectedItem.detailText;
            // Resets spacing to the default each call; later branches may raise it, and the
            // vertical nudge near the end keys off the final value.
            text.lineSpacing = 1f; 

            // text2 is shown again only by the stats and traits branches; the layout at the end
            // uses its active state to choose between GUIText and canvas output.
            text2.gameObject.SetActive(false);



            int i = 0;

            if (massiveGui.currentCategory.selectedItem.action == MassiveGuiPanelItemAction.MobileCoop_EditPlayerName)
            {

                sb = new StringBuilder();
                sb.Append(LanguageManager.GetString("MobileCoop_EditName_Description"));
                // PlayerIndex is shown plus one, so index 0 appears as player 1.
                sb.Replace("%NUMBER%", (hero.PlayerIndex + 1).ToString()); 

                text.text = sb.ToString();

            } else if (massiveGui.currentCategory.selectedItem.action == MassiveGuiPanelItemAction.ToggleLockCursorToWindow) {

                sb = new StringBuilder(); 
                sb.Append(LanguageManager.GetString("LockCursorToWindow")).Append(": ");
                if (SettingsManager.Global.savedSettings.lockCursorToWindow) {
                    sb.Append("<color=#05cb00>").Append(LanguageManager.GetString("PanelRight_On")).Append("</color>"); 
                } else {
                    sb.Append("<color=#cb0000>").Append(LanguageManager.GetString("PanelRight_Off")).Append("</color>"); 
                }

                text.text = sb.ToString(); 

            } else if (massiveGui.currentCategory.selectedItem == massiveGui.upDownNavigatesWeaponWheelPanelItem) {
                text.text = LanguageManager.GetString("PanelRight_WhenPressingUpDownToSwitchItems"); 
                if (PlayerPrefs.GetInt("UpDownNavigatesWeaponWheel") == 1) { 
                    text.text += "\n" + "<color=#00deff>" + LanguageManager.GetString("PanelRight_UseWeaponWheelItemOrder") + "</color>"; 
                } else {
                    text.text += "\n" + "<color=#00deff>" + LanguageManager.GetString("PanelRight_UseDefaultInventoryItemOrder") + "</color>"; 
                }

            } else if (massiveGui.currentCategory.selectedItem == massiveGui.autoSelectControllerInputPanelItem) {
                text.text = LanguageManager.GetString("PanelRight_DuringSingleplayerGameAutoSelectInputDevice") + " ";
                if (AutomaticDeviceSelectionManager.Global.SettingValue == 1) {
                    text.text += "<color=#05cb00>" + LanguageManager.GetString("PanelRight_On") + "</color>";
                } else {
                    text.text += "<color=#cb0000>" + LanguageManager.GetString("PanelRight_Off") + "</color>";
                }

            } else if (massiveGui.currentCategory.selectedItem == massiveGui.aboutPanelItem) {
                text.lineSpacing = 1.6f;

            } else if (massiveGui.currentCategory.selectedItem == massiveGui.decalLimitPanelItem) {
                // The bar draws Game.MaxDecalNotches squares, with the first notches ones bright
                // and the rest in black; each notch allows 50 decals, so 4 notches reads as 200.
                int notches = PlayerPrefs.GetInt("DecalLimitNotches");

                text.text += "\n\n - [ "; 
                i = 0;
                for (; i < Game.MaxDecalNotches; i++) {
                    if (i < notches) {
                        text.text += "■";
                    } else {
                        text.text += "<color=#000000>■</color>";
                    }
                }
                text.text += " ] +"; 

                sb = new StringBuilder(); 
                // The non-breaking space on each blank line gives the line a character, so it is
                // not an empty line between paragraphs.
                sb.Append("\n\u00A0\n");
                sb.Append(LanguageManager.GetString("PanelRight_MaxVisibleDecalsAndBodyParts_Caps_Colon"));
                sb.Append(" ");
                sb.Append("<color=#00deff>");
                sb.Append((notches * 50).ToString());
                sb.Append("</color>\n\u00A0\n");
                sb.Append(LanguageManager.GetString("PanelRight_DecalsAndBodyPartsConsistOfBloodSplats")); 
                sb.Append("\n\u00A0\n"); 
                sb.Append(LanguageManager.GetString("PanelRight_IfYourFramerateIsStutteringTryLowering"));

                text.text += sb.ToString(); 

            } else if (massiveGui.currentCategory.selectedItem == massiveGui.musicPanelItem) {
                text.text += "\n\n - [ "; 
                i = 0;
                // A ten-square bar in which the first musicLevel squares are bright; a level of 7
                // gives 7 bright squares and 3 black ones.
                for (; i < 10; i++) {
                    if (i < massiveGui.hero.ui.vm.musicLevel) {
                        text.text += "■";
                    } else {
                        text.text += "<color=#000000>■</color>";
                    }
                }
                text.text += " ] +"; 

            } else if (massiveGui.currentCategory.selectedItem == massiveGui.soundEffectsPanelItem) {
                text.text += "\n\n - [ "; 
                i = 0;
                // Same ten-square bar as music, driven by sfxLevel.
                for (; i < 10; i++) {
                    if (i < massiveGui.hero.ui.vm.sfxLevel) {
                        text.text += "■";
                    } else {
                        text.text += "<color=#000000>■</color>";
                    }
                }
                text.text += " ] +"; 

            } else if (massiveGui.currentCategory.selectedItem == massiveGui.statsPanelItem) {
                // texts holds the localized labels and texts2 the matching values at the same
                // index; the two columns are rendered separately and line up by line count.
                List<String> texts = new List<String>(); 
                List<String> texts2 = new List<String>(); 

                text.text += "\n"; 
                text2.text = "\n"; 

                texts.Add(LanguageManager.GetString("PanelRight_AttacksBlocked")); 
                texts2.Add(NumberHelper.NumberFormat(hero.stats.shieldBlocks));                 

                texts.Add(LanguageManager.GetString("PanelRight_AttacksPerformed")); 
                texts2.Add(NumberHelper.NumberFormat(hero.stats.attacksPerformed));              

                texts.Add(LanguageManager.GetString("PanelRight_ChestsOpened")); 
                texts2.Add(NumberHelper.NumberFormat(hero.stats.treasureChestsOpened)); 
                
                texts.Add(LanguageManager.GetString("PanelRight_CoinsEarned")); 
                texts2.Add(NumberHelper.NumberFormat(hero.stats.coinsEarned)); 
                
                texts.Add(LanguageManager.GetString("PanelRight_CoinsSpent")); 
                texts2.Add(NumberHelper.NumberFormat(hero.stats.coinsSpent)); 

                texts.Add(LanguageManager.GetString("PanelRight_DamageDealt")); 
                texts2.Add(NumberHelper.NumberFormat(hero.stats.damageDealt));          

                texts.Add(LanguageManager.GetString("PanelRight_DamageReceived")); 
                texts2.Add(NumberHelper.NumberFormat(hero.stats.damageTaken));    

                texts.Add(LanguageManager.GetString("PanelRight_EnemiesSlain")); 
                texts2.Add(NumberHelper.NumberFormat(hero.stats.enemiesSlain));         

                texts.Add(LanguageManager.GetString("PanelRight_JumpsPerformed")); 
                texts2.Add(NumberHelper.NumberFormat(hero.stats.jumps));         

                // The extra rows are added only on screens taller than 600 pixels.
                if (Screen.height > 600) {
                    texts.Add(LanguageManager.GetString("PanelRight_HealthRecovered")); 
                    texts2.Add(NumberHelper.NumberFormat(hero.stats.healthRecovered));  

                    texts.Add(LanguageManager.GetString("PanelRight_ItemsFromChests")); 
                    texts2.Add(NumberHelper.NumberFormat(hero.stats.itemsGainedFromChests)); 
                    
                    texts.Add(LanguageManager.GetString("PanelRight_ItemsPurchased")); 
                    texts2.Add(NumberHelper.NumberFormat(hero.stats.itemsPurchased)); 
                    
                    texts.Add(LanguageManager.GetString("PanelRight_ItemsSold")); 
                    texts2.Add(NumberHelper.NumberFormat(hero.stats.itemsSold));          

                    texts.Add(LanguageManager.GetString("PanelRight_SoulsAcquired")); 
                    texts2.Add(NumberHelper.NumberFormat(hero.stats.soulsEarned)); 
                }
                
                foreach (String str in texts) {
                    // An empty label becomes a bare blank line in the label column, matching the
                    // empty entry in the value column.
                    if (str.Length != 0) {
                        text.text += "\n    " + str + (":");
                    } else {
                        text.text += "\n";
                    }
                }
                foreach (String str in texts2) {
                    text2.text += "\n" + str;
                } 

                text.lineSpacing = 1.25f;
                text2.lineSpacing = 1.25f;

                // The value column starts at the label column's position and moves right by 190
                // plus the language offset; text2 then being active makes the final layout keep
                // the GUIText instead of the canvas text.
                text2.pixelOffset = text.pixelOffset;
                text2.pixelOffset += new Vector2(190 + statsOffset, 0);
                text2.gameObject.SetActive(true);


            } else if (massiveGui.currentCategory.selectedItem == massiveGui.traitsPanelItem) {
                List<String> texts = new List<String>(); 
                List<String> texts2 = new List<String>(); 

                text.text += "\n"; 
                // The value column starts with two newlines here, against one in the stats branch.
                text2.text = "\n\n"; 

                texts.Add(LanguageManager.GetString("PanelRight_MaxHealth")); 
                // Values are built with string concatenation, so each sums base and gear numbers
                // before being printed, such as 5 base damage plus 3 from gear showing as +8.
                texts2.Add(string.Empty + hero.maxHealth);

                texts.Add(LanguageManager.GetString("PanelRight_BaseDamage"));
                texts2.Add("+" + (hero.baseDamage + hero.passives.gear_baseDamage));

                texts.Add(LanguageManager.GetString("PanelRight_CoinFind"));
                texts2.Add("+" + (hero.passives.extraCoins + hero.passives.gear_extraCoins)); 

                texts.Add(LanguageManager.GetString("PanelRight_CritChance"));
                texts2.Add("+" + (hero.passives.critChance + hero.passives.gear_critChance) + "%"); 

                texts.Add(LanguageManager.GetString("PanelRight_HealthFind"));
                texts2.Add("+" + (hero.passives.extraHealthDropChance + hero.passives.gear_extraHealthDropChance) + "%");

                texts.Add(LanguageManager.GetString("PanelRight_HealthRegen"));
                texts2.Add("+" + (hero.passives.healthRegen + hero.passives.gear_healthRegen)); 

                texts.Add(LanguageManager.GetString("PanelRight_StunDurations"));
                texts2.Add("-" + (hero.passives.reducedStunDuration + hero.passives.gear_reducedStunDuration) + "%"); 

                texts.Add(LanguageManager.GetString("PanelRight_HealthOnKill"));
                texts2.Add("+" + (hero.passives.healthOnKill + hero.passives.gear_healthOnKill)); 


                if (Screen.height > 600) {
                    // Paired empty entries produce a blank separator line in both columns before
                    // the resistance rows.
                    texts.Add(string.Empty); 
                    texts2.Add(string.Empty); 

                    texts.Add(LanguageManager.GetString("PanelRight_PhysicalResist"));
                    // Each resistance adds its own value, the resist-all value and both of their
                    // gear counterparts.
                    texts2.Add(string.Empty + (hero.passives.physicalResistance + hero.passives.resistAll + hero.passives.gear_physicalResistance + hero.passives.gear_resistAll));

                    texts.Add(LanguageManager.GetString("PanelRight_AcidResist"));
                    texts2.Add(string.Empty + (hero.passives.acidResistance + hero.passives.resistAll + hero.passives.gear_acidResistance + hero.passives.gear_resistAll));

                    texts.Add(LanguageManager.GetString("PanelRight_FireResist"));
                    texts2.Add(string.Empty + (hero.passives.fireResistance + hero.passives.resistAll + hero.passives.gear_fireResistance + hero.passives.gear_resistAll));

                    texts.Add(LanguageManager.GetString("PanelRight_LightningResist"));
                    texts2.Add(string.Empty + (hero.passives.lightningResistance + hero.passives.resistAll + hero.passives.gear_lightningResistance + hero.passives.gear_resistAll));
                }

                foreach (String str in texts) {
                    if (str.Length != 0) {
                        text.text += "\n    " + str + (":");
                    } else {
                        text.text += "\n";
                    }
                }

                foreach (String str in texts2) {
                    text2.text += "\n" + str;

                } 

                text.lineSpacing = 1.25f;
                text2.lineSpacing = 1.25f;

                text2.pixelOffset = text.pixelOffset;
                // Same as the stats table but with a base shift of 165 and traitsOffset.
                text2.pixelOffset += new Vector2(165 + traitsOffset, 0);
                text2.gameObject.SetActive(true);

            } else { 
                // An item-specific spacing is used only when it exceeds 0.5; otherwise the 1f set
                // earlier remains.
                if (massiveGui.currentCategory.selectedItem.descriptionLineSpacing > 0.5f) {
                    text.lineSpacing = massiveGui.currentCategory.selectedItem.descriptionLineSpacing; 
                    text2.lineSpacing = massiveGui.currentCategory.selectedItem.descriptionLineSpacing; 
                }
            }

            // la stays null for items without an achievement, and the canvas layout later uses
            // that to decide whether to make room for canvasImage.
            LocalAchievement la = null; 

            if (massiveGui.currentCategory.selectedItem.localAchievementIndex >= 0) {
                la = LocalAchievementManager.Get().achievements[massiveGui.currentCategory.selectedItem.localAchievementIndex];

                DateTime dt = LocalAchievementManager.GetDateTimeFromUnixTimestamp(la.timeAchieved); 

                sb = new StringBuilder();
                // A timeAchieved of 0 marks the achievement as not yet earned; any value of 1 or
                // more is a Unix timestamp of when it was earned.
                if (la.timeAchieved >= 1) {
                    sb.Append("<color=#0094b4>");
                    sb.Append(LanguageManager.GetString("PanelRight_EarnedOnDATE"));
                    // Only the length of this format string is used: 10 characters, which take the
                    // date part of the "u" universal sortable form and cut off the time.
                    string format = "yyyy-mm-dd"; 
                    sb.Replace("%DATE%", dt.ToString("u").Substring(0, format.Length));
                    sb.Append("</color>");
                } else {
                    sb.Append("<color=#a47400>");
                    sb.Append(LanguageManager.GetString("PanelRight_NotYetEarned"));
                    sb.Append("</color>");
                }

                // The lookup uses the English title, and the result supplies the localized title
                // at index 0 and the localized description at index 1.
                string[] split = LanguageManager.GetLocalisedAchievementStringsFromEnglishTitle(la.title); 
                // This replaces all earlier text, including the item's detailText.
                string tText = string.Format("<size=20>{0}</size>\n\n<size=12>{1}</size>\n\n<size=16><color=#e3e3e3>{2}</color></size>", split[0], sb.ToString(), split[1]); 

                text.text = tText; 
                canvasImage.sprite = la.sprite; 
                
                if (!canvasImage.gameObject.activeSelf) {
                    canvasImage.gameObject.SetActive(true); 
                }
            } else {
                if (canvasImage.gameObject.activeSelf) {
                    canvasImage.gameObject.SetActive(false);
                }
            }


            // A challenge card, when present, overwrites text again, so it takes precedence over
            // every earlier branch and over an achievement card.
            Challenge c = massiveGui.currentCategory.selectedItem.challenge; 

            if (c.type != ChallengeType.None) {
                DateTime dt = LocalAchievementManager.GetDateTimeFromUnixTimestamp(c.timeAchieved);

                string addon; 
                // The extra leaderboard sentence is added only when an object tagged IS_STEAM or
                // IS_IOS exists in the scene.
                if (GameObject.FindWithTag("IS_STEAM") != null || GameObject.FindWithTag("IS_IOS") != null) {
                    sb = new StringBuilder(); 
                    sb.Append(" ");
                    sb.Append(LanguageManager.GetString("PanelRight_LeaderboardSubmissionsWillBeRestricted")); 
                    sb.Replace("%CHALLENGE%", StringManager.Challenge); 
                    addon = sb.ToString();
                } else {
                    addon = string.Empty; 
                }

                sb = new StringBuilder(); 
                sb.Append("\n<size=15><color=#7c7570>");
                sb.Append("<color=#d2671a>"); 
                sb.Append(LanguageManager.GetString("MassiveGui_Warning_Caps_Colon")).Append(" ");
                sb.Append("</color>"); 
                sb.Append(LanguageManager.GetString("PanelRight_SelectingThisChallengeWillBeginANewGame")); 
                sb.Append(" "); 
                sb.Append(LanguageManager.GetString("PanelRight_AchievementsWillNotBeEarnedDuringChallenge")); 
                // The %CHALLENGE% replacement runs before addon is appended; addon had its own
                // placeholder replaced when it was built.
                sb.Replace("%CHALLENGE%", StringManager.Challenge); 
                sb.Append(addon);
                sb.Append("</color></size>"); 
                string achieveWarningText = sb.ToString(); 

                sb = new StringBuilder(); 
                sb.Append(LanguageManager.GetString("PanelRight_CompletedOnDATE")); 
                // English shows the day, the full month name and the year in upper case; other
                // languages use a numeric year-month-day.
                if (LanguageManager.Global.currentLanguage == Language.English) { 
                    sb.Replace("%DATE%", dt.ToString("dd MMMM yyyy").ToUpper());
                } else {
                    sb.Replace("%DATE%", dt.ToString("yyyy-MM-dd")); 
                }
                string achieveText = sb.ToString(); 

                string tText = string.Format("{0}\n\n{1}\n\n{2}\n\n{3}\n\n{4}", 
                        "<size=28><color=" + c.titleHexColor + ">" + c.title + "</color></size>",
                        "<size=14>" + LanguageManager.GetString("PanelRight_HighestRoomReached") + " <color=" + c.titleHexColor + ">" + c.highestRoomReached + "</color></size>", 
                        "<size=12>" + (c.timeAchieved >= 1 ? ("<color=#0094b4>" + achieveText + "</color>") : ("<color=#a47400>" + LanguageManager.GetString("PanelRight_NotYetCompleted") + "</color>")) + "</size>", 
                        c.description, 
                        achieveWarningText); 

                text.text = tText; 
            }



            // The icon comes from a MassiveGuiPanelItemVars component on the item's linked
            // GameObject, if it has one.
            GameObject go = massiveGui.currentCategory.selectedItem.correspondingGameObject;

            MassiveGuiPanelItemVars itemVars = null;
            if (go != null) {
                itemVars = go.GetComponent<MassiveGuiPanelItemVars>();
            }

            if (itemVars != null && itemVars.iconTexture != null) {

                picture.texture = itemVars.iconTexture;
                picture.gameObject.SetActive(true);

                if (picture.texture != null) { 
                    Rect picturePixel = picture.pixelInset;
                    // Places the icon 8 pixels in from the right panel's background and aligns its
                    // top edge with the text's current y offset.
                    picturePixel.x = massiveGui.rightPanel.background.pixelInset.x + 20 - 12;
                    picturePixel.y = text.pixelOffset.y - picture.pixelInset.height;
                    picture.pixelInset = picturePixel;
                    // Moves the text to the right of the icon and 5 pixels down; a 64-pixel icon
                    // shifts it 54 pixels right, since the step adds width plus 2 minus 12.
                    text.pixelOffset += new Vector2(picture.pixelInset.width + 2 - 12, -5);
                }
            }

            // Wider spacings get a larger upward nudge: 5 pixels for 1.25, 7 for 1.4 and 12 for
            // 1.6. The comparison is exact, so any other spacing, such as one taken from
            // descriptionLineSpacing, gets no nudge.
            if (text.lineSpacing == 1.25f) {
                text.pixelOffset += new Vector2(0, 5);
                text2.pixelOffset += new Vector2(0, 5);
            } else if (text.lineSpacing == 1.4f) {
                text.pixelOffset += new Vector2(0, 7);
                text2.pixelOffset += new Vector2(0, 7);
            } else if (text.lineSpacing == 1.6f) {
                text.pixelOffset += new Vector2(0, 12);
                text2.pixelOffset += new Vector2(0, 12);
            }

            // The canvas branch below disables the GUIText, so it is re-enabled here before the
            // choice is made again.
            if (!text.enabled) {
                text.enabled = true; 
            }

            // The two-column tables stay on the legacy GUIText and hide the canvas text; every
            // other view is copied to the canvas text.
            if (text2.gameObject.activeSelf) {
                if (canvasTextRectTransform.gameObject.activeSelf) {
                    canvasTextRectTransform.gameObject.SetActive(false);
                }
            } else {
                Rect picRect = background.GetScreenRect();

                Rect textRect = text.GetScreenRect();

                // The canvas text takes its x from the GUIText's screen rect and its y from 16
                // pixels above the background's bottom edge.
                canvasTextRectTransform.anchoredPosition = new Vector2(textRect.min.x + 2, picRect.min.y + 14 + 2);
                int pixelDiffX = (int) (textRect.min.x - picRect.min.x);
                // Width is the background width minus the text's indent and an 18-pixel margin,
                // and height is the background height minus 36; a 300-wide background with text 18
                // pixels in gives 264.
                canvasTextRectTransform.sizeDelta = new Vector2(picRect.width - pixelDiffX - 18, picRect.height - 36); 

                var canvasText = (Text) canvasTextRectTransform.GetComponent(typeof(Text));
                canvasText.text = text.text;
                canvasText.lineSpacing = text.lineSpacing;

                if (la != null) {
                    // Makes room for the achievement image by moving the text 107 pixels right and
                    // narrowing it by 100.
                    canvasTextRectTransform.anchoredPosition += new Vector2(107, 0);
                    canvasTextRectTransform.sizeDelta -= new Vector2(100, 0);
                }

                text.enabled = false;
                if (!canvasTextRectTransform.gameObject.activeSelf) {
                    // Only on the call that activates the canvas text is the y just computed
                    // replaced with -9000; later calls, while it stays active, keep the computed
                    // position.
                    canvasTextRectTransform.anchoredPosition = new Vector2(canvasTextRectTransform.anchoredPosition.x, -9000);
                    canvasTextRectTransform.gameObject.SetActive(true);
                }
            }

        } else {
            // For an empty category the message is copied to the canvas text, but the GUIText,
            // text2 and the canvas object's active states are left as they were.
            text.text = LanguageManager.GetString("PanelRight_ThisCategoryIsEmpty");

            var canvasText = (Text) canvasTextRectTransform.GetComponent(typeof(Text));
            canvasText.text = text.text;
            canvasText.lineSpacing = text.lineSpacing;
        }
    }


	// *************************************************

}
