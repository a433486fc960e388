/*
 * A full-screen pause menu for a Unity game, built from legacy GUITexture and GUIText elements.
 * Init builds a tree of MassiveGuiCategory objects, each holding panel items from
 * leftPanel.CreateItem, and links them through parentCategory and categoryToActivate. Update then
 * runs every frame while the menu's GameObject is active: it animates the slide, re-lays out the
 * frame through UpdatePositions, turns keyboard and gamepad input into moves between items, and on
 * confirm either runs the selected item's MassiveGuiPanelItemAction or opens its target category.
 * currentCategory, hero and the slide flags are shared by all of these, so Init must run before
 * the first Update, and SlideUp and SlideDown only start animations that Update finishes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Only one MassiveGui per hero is used: Init stores the hero, and every action reads that hero's
/// input, inventory and UI. Categories are created only through CreateCategory, so the categories
/// list and currentCategory stay consistent with the objects under categoriesContainer.
/// </summary>
public class MassiveGui : MonoBehaviour
{
	[Header("iPhone X")]
	public float iphoneX_paddingMultiplier;
	public float iphoneX_bottomMarginMultiplier;
	public float iphoneX_massiveGuiButtonHeight;
	public RectTransform iphoneX_massiveGuiButtonContainerRectTransform;
	public float iphoneX_backgroundButtonPadding;
	public float iphoneX_leftPanelAdditionalHeight;

	[Header("MassiveGui")]
	public Font defaultFont;
	/// <summary>
	/// Fraction of the home purchase price a player gets back when selling. For example, an item
	/// whose home price is 250 shows a sell price of (int)(250 * 0.40) = 100 coins. It is static,
	/// so every menu instance and the Sell handler share one value.
	/// </summary>
	public static float MerchantSellReduction = 0.40f;
	/// <summary>
	/// Placed straight inside a "&lt;color=...&gt;" rich-text tag when flavour text is added to an
	/// item description, so it must be a value the rich-text parser accepts, such as a "#rrggbb"
	/// hex string.
	/// </summary>
	public string flavourStringColor;
	public NewsParser newsParser;
	/// <summary>
	/// Every category made by CreateCategory is appended here. The first category added also
	/// becomes currentCategory, which gives Update something to read before Init later switches to
	/// mainCat.
	/// </summary>
	public List<MassiveGuiCategory> categories = new List<MassiveGuiCategory>();
	public string equippedColor;
	public List<Color> panelItemBackgroundRarityColors = new List<Color>();
	public AudioSource errorSound;

	/// <summary>
	/// Shared message box that actions use for short green or red feedback. Update hides it when a
	/// slide-down finishes, so a message does not carry over to the next time the menu opens.
	/// </summary>
	public MassiveGuiAlert alert;

	/// <summary>
	/// Hint line of key prompts built by UpdateActionsText. UpdatePositions places it above the
	/// panels, and actionsShadow is kept 2 pixels right and 2 pixels down from it as a drop shadow.
	/// </summary>
	public GUIText actions;
	public GUIText actionsShadow;

	/// <summary>
	/// Used by the Resume action. Time scale goes back to 1 so gameplay runs again, the screen is
	/// kept from sleeping during play, and then the normal slide-down animation starts.
	/// </summary>
	public void SlideDownAndResumeGame()
	{
		TimeScaleHelper.SetTimeScale(1);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		SlideDown();
	}

	/// <summary>
	/// Set by the two co-op actions just before they call CreateNewGame. When true, CreateNewGame
	/// loads the local co-op setup scene instead of invoking LoadNewLevel on the level creator.
	/// Nothing in this class sets it back to false.
	/// </summary>
	public bool loadLocalCoopScene;
	/// <summary>
	/// Compares references, so it is true only when mainCat itself is the active category, not a
	/// copy or a child of it.
	/// </summary>
	public bool CurrentCategoryIsMainCategory
	{
		get
		{
			return (currentCategory == mainCat);
		}
	}
	/// <summary>
	/// Follows the GameObject's active flag. SlideUp activates the object and Update deactivates it
	/// only when the slide-down animation ends, so this stays true while the menu is still sliding
	/// away.
	/// </summary>
	public bool IsVisible
	{
		get
		{
			return gameObject.activeSelf;
		}
	}
	public GameObject categoriesContainer;
	public GameObject categoryPrefab;
	/// <summary>
	/// Read every frame by Update, UpdatePositions and UpdateActionsText without a null check, so
	/// it must be set before the first Update. CreateCategory sets it for the first category made,
	/// and Init later makes mainCat current.
	/// </summary>
	public MassiveGuiCategory currentCategory;
	public MassiveGuiCategory mainCat;
	public MassiveGuiCategory languagesCat;
	public MassiveGuiCategory newGameCat;
	public MassiveGuiCategory challengesCat;
	public MassiveGuiCategory newsCat;
	public MassiveGuiPanelItem newsPanelItem;

	public AudioSource slideUpSound;
	public AudioSource slideDownSound;
	public GUITexture background;
	public GUITexture borderTop;
	public GUITexture borderRight;
	public GUITexture borderBottom;
	public GUITexture borderLeft;
	public GUITexture innerShadowTop;
	public GUITexture innerShadowRight;
	public GUITexture innerShadowBottom;
	public GUITexture innerShadowLeft;
	public GUITexture outerShadowTop;
	public GUITexture outerShadowRight;
	public GUITexture outerShadowBottom;
	public GUITexture outerShadowLeft;
	public GUITexture cornerShadowTopRight;
	public GUITexture cornerShadowBottomRight;
	public GUITexture cornerShadowBottomLeft;
	public GUITexture cornerShadowTopLeft;
	public GUIText titleText;
	public GUIText titleTextShadow;
	public GUITexture titleIcon;
	/// <summary>
	/// Its text is placed by UpdatePositions; the title text is positioned below it using the
	/// trail's measured screen height.
	/// </summary>
	public MassiveGuiBreadcrumbTrail breadcrumbTrail;


	public int lastScreenWidth;
	public int lastScreenHeight;

	public MassiveGuiPanelLeft leftPanel;
	public MassiveGuiPanelRight rightPanel;
	/// <summary>
	/// Auto-repeat timestamps for holding up or down, in real seconds. A fresh press pushes the
	/// stamp into the future, which delays the first repeat; see the hold logic in Update.
	/// </summary>
	public float lastTimeMovedUp;
	public float lastTimeMovedDown;

	public Hero hero;
	public Texture titleTextureInventory;
	public Texture titleTextureShields;
	public Texture titleTextureWeapons;
	public Texture axeTexture;
	public Texture defaultShieldTexture;
	public Texture darsonsShieldTexture;

	/// <summary>
	/// Animation timer for both slide directions, created fresh by SlideUp and SlideDown. It is a
	/// real-time helper, so the slide still animates when time scale is 0 (for example after
	/// ReassignController).
	/// </summary>
	public SmoothStepHelperRealTime sshSlide;
	/// <summary>
	/// At most one of these is set at a time in normal use. SlideUp sets slidingUp and SlideDown
	/// sets slidingDown, and Update clears each when sshSlide reports it is done.
	/// </summary>
	public bool slidingUp;
	public bool slidingDown;

	public MassiveGuiCategory shieldsCat;
	public MassiveGuiCategory weaponsCat;
	public MassiveGuiCategory outfitCat;
	public MassiveGuiCategory headgearCat;
	public MassiveGuiCategory potionsCat;
	public MassiveGuiPanelItem weaponsPanelItem;
	public MassiveGuiPanelItem shieldsPanelItem;
	public MassiveGuiPanelItem outfitsPanelItem;
	public MassiveGuiPanelItem headgearPanelItem;

	/// <summary>
	/// Holds Time.frameCount from the last SlideDown call, so other code can tell whether the menu
	/// closed in the current frame.
	/// </summary>
	public int slideDownFrameNumber;

	/// <summary>
	/// Items with no action of their own. Update recognises them by reference and treats left,
	/// right and confirm as volume changes for them.
	/// </summary>
	public MassiveGuiPanelItem musicPanelItem;
	public MassiveGuiPanelItem soundEffectsPanelItem;


	public MassiveGuiPanelItem traitsPanelItem;
	public MassiveGuiPanelItem statsPanelItem;
	public MassiveGuiPanelItem aboutPanelItem;

	/// <summary>
	/// Another reference-matched item: left and right step the decal limit down or up by one notch,
	/// and confirm cycles it.
	/// </summary>
	public MassiveGuiPanelItem decalLimitPanelItem;
	public MassiveGuiPanelItem autoEquipPanelItem;
	public MassiveGuiPanelItem autoSelectControllerInputPanelItem;
	public MassiveGuiPanelItem upDownNavigatesWeaponWheelPanelItem;

	public MassiveGuiCategory inventoryCat;

	public MassiveGuiCategory playerInputSetupCat;
	public MassiveGuiCategory autoEquipCat;
	public MassiveGuiCategory keyboardCoopControls_ChoosePlayerCat;

	/// <summary>
	/// Used to debounce single presses from non-keyboard input. A new up or down press from a
	/// gamepad only counts once keyDownTimeLimit seconds have passed since the last counted press.
	/// One timestamp is shared by both directions.
	/// </summary>
	public float timeLastPressedKeyDown;
	public float keyDownTimeLimit;

	public MassiveGuiCategory inputOptionsCat;
	public MassiveGuiCategory inputTypeCat;

	public bool editControlsItemHasBeenCreatedForMobile;
	
	/// <summary>
	/// Adds the edit-controls entries under inputOptionsCat, so it must run after inputOptionsCat
	/// exists; Init calls it only after that category and inputTypeCat are created. When an object
	/// tagged KEYBOARD_COOP exists, it adds a chooser item that opens a new per-player category,
	/// with one item per hero. Otherwise it adds a device-type chooser (only with the IS_DESKTOP
	/// tag) and a single edit-controls item for this hero.
	/// </summary>
	public void CreatePanelItemForEditControls()
	{
		// The KEYBOARD_COOP marker is a bare persistent GameObject that the keyboard co-op action
		// creates with DontDestroyOnLoad, so its presence marks the current run as keyboard co-op.
		if (GameObject.FindWithTag("KEYBOARD_COOP") != null)
		{
			string choosePlayerNameText = LanguageManager.GetString("MassiveGui_Controls");
			// The same localised text serves as both the category name and its breadcrumb label.
			keyboardCoopControls_ChoosePlayerCat = CreateCategory(choosePlayerNameText, choosePlayerNameText);

			MassiveGuiPanelItem editCoopKeyboardButtonActionsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_EditControls_Dots"), "#ffffff", LanguageManager.GetString("MassiveGui_EditTheKeyboardMappingsForAPlayer"), null, inputOptionsCat, null);
			editCoopKeyboardButtonActionsPanelItem.actionText = LanguageManager.GetString("MassiveGui_ChooseAPlayer_Dots");
			editCoopKeyboardButtonActionsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ChooseAPlayer");
			editCoopKeyboardButtonActionsPanelItem.categoryToActivate = keyboardCoopControls_ChoosePlayerCat;

			// Player numbers shown to the user are 1-based list positions. With three heroes the
			// items read player 1, 2 and 3, in the order of gameInfo.heroes.
			foreach (Hero heroToAssign in hero.ui.gameInfo.heroes)
			{
				int playerNumberToShow = hero.ui.gameInfo.heroes.IndexOf(heroToAssign)+1;

				StringBuilder panelTitleStr = new StringBuilder();
				panelTitleStr.Append(LanguageManager.GetString("MassiveGui_EditControlsForPlayerX_Caps"));
				// Localised templates carry a %NUMBER% token that is replaced with the player
				// number. Replacing on the StringBuilder swaps every occurrence in the template.
				panelTitleStr.Replace("%NUMBER%" , playerNumberToShow.ToString() );
				string panelTitle = panelTitleStr.ToString();

				StringBuilder panelDescriptionStr = new StringBuilder();
				panelDescriptionStr.Append(LanguageManager.GetString("MassiveGui_EditTheKeyboardMappingsForPlayerX"));
				panelDescriptionStr.Replace("%NUMBER%" , playerNumberToShow.ToString() );
				string panelDescription = panelDescriptionStr.ToString();

				MassiveGuiPanelItem coopPlayerPanelItem = leftPanel.CreateItem(panelTitle, "#ffffff", panelDescription, null, keyboardCoopControls_ChoosePlayerCat, null);

				StringBuilder coopPlayerPanelItemActionTextStr = new StringBuilder();
				coopPlayerPanelItemActionTextStr.Append(LanguageManager.GetString("MassiveGui_EditControlsForPlayerX"));
				coopPlayerPanelItemActionTextStr.Replace("%NUMBER%" , playerNumberToShow.ToString() );
				coopPlayerPanelItem.actionText = coopPlayerPanelItemActionTextStr.ToString() ;
				coopPlayerPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_EditControls");
				// The action, together with the stored hero, lets Update's
				// EditControlsForKeyboardCoopPlayer case open the control editor for that player
				// instead of the hero that owns this menu.
				coopPlayerPanelItem.action = MassiveGuiPanelItemAction.EditControlsForKeyboardCoopPlayer;
				coopPlayerPanelItem.keyboardCoopHero = heroToAssign;
			}

		}
		else
		{
			// The device-type chooser is only offered when an object tagged IS_DESKTOP exists. Its
			// item opens inputTypeCat, which holds the keyboard-and-mouse and two gamepad choices
			// built in Init.
			if (GameObject.FindWithTag("IS_DESKTOP")!=null)
			{
				StringBuilder str = new StringBuilder();
				// Bullet separator for the device list. The description becomes an intro line
				// followed by three lines, each starting with "•".
				string nl = "\n • ";
				str.Append(LanguageManager.GetString("MassiveGui_ChooseBetween"));
				str.Append(nl);
				str.Append(LanguageManager.GetString("MassiveGui_KeyboardAndMouse"));
				str.Append(nl);
				str.Append(LanguageManager.GetString("MassiveGui_XboxGamepad"));
				str.Append(nl);
				str.Append(LanguageManager.GetString("MassiveGui_PlayStationGamepad"));
				string panelDescriptionStr = str.ToString();

				MassiveGuiPanelItem panel_chooseDeviceType = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_DeviceType_Dots"), "#ffffff",
				                                                                  panelDescriptionStr
														  , null, inputOptionsCat, null);
				panel_chooseDeviceType.actionText = LanguageManager.GetString("MassiveGui_ChooseDeviceType");
				panel_chooseDeviceType.mobileActionText = LanguageManager.GetString("MassiveGui_ChooseDeviceType_Caps");
				panel_chooseDeviceType.categoryToActivate = inputTypeCat;
			}

			string editControlText = null;
			// A device tagged IS_AMAZON_FIRE_TV only changes the description wording; the action
			// is EditControls either way.
			if (GameObject.FindWithTag("IS_AMAZON_FIRE_TV") != null)
			{
				editControlText = LanguageManager.GetString("MassiveGui_EditYourFireGameControllerButtonActions");
			}
			else
			{
				editControlText = LanguageManager.GetString("MassiveGui_EditYourKeyBindingsOrGamepadButtonActions");
			}
			MassiveGuiPanelItem editButtonActionsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_EditControls_Dots"), "#ffffff", editControlText, null, inputOptionsCat, null);
			// EditControls opens the control editor for this menu's own hero and then slides the
			// menu down.
			editButtonActionsPanelItem.action = MassiveGuiPanelItemAction.EditControls;
			editButtonActionsPanelItem.actionText = LanguageManager.GetString("MassiveGui_EditControls_Small");
			editButtonActionsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_EditControls");
		}
	}

	/// <summary>
	/// Builds the whole menu tree once for the given hero. Each CreateCategory call adds a
	/// category; each leftPanel.CreateItem call adds an item under the category passed to it, with
	/// a title, title colour and description. Item fields then set the action text (desktop and
	/// mobile wording), an action enum, or a categoryToActivate link. Some links are filled in
	/// later in the method, once the target category exists (optionsItem, newGame_choose_panel,
	/// inputTypeCat's parent). Platform tags and ThisPlatform flags decide which branches are
	/// built, so different devices get different trees.
	/// </summary>
	public void Init (Hero newHero)
	{
		hero = newHero;

		// STEP 1: DEFINE CATEGORIES
		string challengesCatText = LanguageManager.GetString("MassiveGui_Challenges");
		// The challenges category is made first. If the categories list was empty, CreateCategory
		// makes it currentCategory until mainCat takes over further down.
		string challengesCatBreadcrumbName = LanguageManager.GetString("Character_SamuelKeeperOfChallenges");
		string startChallengeStr = LanguageManager.GetString("MassiveGui_StartChallenge");
		string startChallengeCapsStr = LanguageManager.GetString("MassiveGui_StartChallenge_Caps");
		challengesCat = CreateCategory(challengesCatText , challengesCatBreadcrumbName);
		ChallengeManager cm = ChallengeManager.Get();
		// One item per challenge, in ChallengeManager's list order, using the challenge's own
		// title colour. The item keeps a reference to the Challenge so the StartChallenge case can
		// pass it to SetCurrentChallenge.
		foreach (Challenge ch in cm.challenges)
		{
			MassiveGuiPanelItem item = leftPanel.CreateItem(ch.title , ch.titleHexColor , ch.description, null, challengesCat, null);
			item.action = MassiveGuiPanelItemAction.StartChallenge;
			item.challenge = ch;
			item.actionText = startChallengeStr;
			item.mobileActionText = startChallengeCapsStr;
		}

		// ========================================
		// STEP 2: COMPLETE PARENT/CHILD SPECTRUM
		
		// 2-0: Main Menu
		string mainMenuText = "Tallowmere";
		// The title is a fixed name and the breadcrumb is localised. mainCat gets no
		// parentCategory, so it is the root of the option tree.
		mainCat = CreateCategory(mainMenuText , LanguageManager.GetString("MassiveGui_MainMenu"));
		string optionsText = LanguageManager.GetString("MassiveGui_Options_Dots");
		// In any language other than English, the English word is added in brackets so the menu
		// can still be found by a player who cannot read the current language. The language title
		// below does the same.
		if (LanguageManager.Global.currentLanguage != Language.English) optionsText += " (Options)";
			
		// 2-1: Options
		MassiveGuiPanelItem optionsItem = leftPanel.CreateItem(optionsText	, "#ffffff" , LanguageManager.GetString("MassiveGui_AdjustYourGamePreferences") , null, mainCat, null);
		optionsItem.actionText = LanguageManager.GetString("MassiveGui_EditGameOptions");
		optionsItem.mobileActionText = LanguageManager.GetString("MassiveGui_EditGameOptions_Caps");
		MassiveGuiPanelItem highScoresPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_HighScores")	, "#ffffff" , LanguageManager.GetString("MassiveGui_ViewTheStatsOfYourBestRuns") , null, mainCat, null);
		highScoresPanelItem.action = MassiveGuiPanelItemAction.ShowHighScores;
		highScoresPanelItem.actionText = LanguageManager.GetString("MassiveGui_ViewHighScores");
		highScoresPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ViewHighScores_Caps");

		// 2-2: Achievements
		GameObject achSystemObj = GameObject.FindWithTag("LOCAL_ACHIEVEMENT_MANAGER");
		if (achSystemObj!=null)
		{
			LocalAchievementManager lam = achSystemObj.GetComponent<LocalAchievementManager>();
			string achButtonText = LanguageManager.GetString("MassiveGui_Achievements");
			MassiveGuiCategory localAchievementsCat = CreateCategory(achButtonText , achButtonText);
			localAchievementsCat.parentCategory = mainCat;
			MassiveGuiPanelItem optionsItemAchievements = leftPanel.CreateItem(achButtonText, "#ffffff" , LanguageManager.GetString("MassiveGui_ViewYourLocalAchievements") , null, mainCat, null);
			optionsItemAchievements.actionText = LanguageManager.GetString("MassiveGui_ViewAchievements");
			optionsItemAchievements.mobileActionText = LanguageManager.GetString("MassiveGui_ViewAchievements_Caps");
			optionsItemAchievements.categoryToActivate = localAchievementsCat;

			foreach (LocalAchievement ach in lam.achievements)
			{
				// The achievement's English title is the lookup key, and element 0 of the returned
				// array is used as the item title.
				string[] localisedStrings = LanguageManager.GetLocalisedAchievementStringsFromEnglishTitle(ach.title);
				// The description is the literal %ACHIEVEMENT% token rather than finished text.
				// The item carries localAchievementIndex, the achievement's position in
				// lam.achievements, for the code that fills it in.
				MassiveGuiPanelItem newAchievementPanelItem = leftPanel.CreateItem(localisedStrings[0], "#ffffff" , "%ACHIEVEMENT%", null, localAchievementsCat, null);
				newAchievementPanelItem.localAchievementIndex = lam.achievements.IndexOf(ach);
			}
		}

		MassiveGuiPanelItem tutorialItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Tutorial")	, "#ffffff" , LanguageManager.GetString("MassiveGui_DisplayTutorialText") , null, mainCat, null);
		tutorialItem.actionText = LanguageManager.GetString("MassiveGui_DisplayTutorial");
		tutorialItem.mobileActionText = LanguageManager.GetString("MassiveGui_DisplayTutorial_Caps");
		tutorialItem.action = MassiveGuiPanelItemAction.ShowTutorial;

		// At most one leaderboard item is added: iOS or tvOS get one action, any other platform
		// gets the other only when hero.ui.steamManager is set, and otherwise there is none.
		if (ThisPlatform.IsIOS || ThisPlatform.IsTvOS)
		{
			MassiveGuiPanelItem leaderboardsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Leaderboards")	, "#ffffff" , LanguageManager.GetString("MassiveGui_DisplayTallowmereGameCenterLeaderboards") , null, mainCat, null);
			leaderboardsPanelItem.actionText = LanguageManager.GetString("MassiveGui_ShowLeaderboards");
			leaderboardsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ShowLeaderboards_Caps");
			leaderboardsPanelItem.action = MassiveGuiPanelItemAction.ShowIosLeaderboards;
		}
		else if (hero.ui.steamManager!=null)
		{
			MassiveGuiPanelItem leaderboardsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Leaderboards")	, "#ffffff" , LanguageManager.GetString("MassiveGui_DisplayTallowmereSteamLeaderboards") , null, mainCat, null);
			leaderboardsPanelItem.actionText = LanguageManager.GetString("MassiveGui_ShowLeaderboards");
			leaderboardsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ShowLeaderboards_Caps");
			leaderboardsPanelItem.action = MassiveGuiPanelItemAction.ShowSteamLeaderboards;
		}

		string newsCatText = LanguageManager.GetString("MassiveGui_TipsAndTricks_Caps_Dots");
		// The news category uses the same text for its name and breadcrumb and opens from
		// newsPanelItem on the main menu. UpdateUnreadNewsCount later rewrites that item's label.
		newsCat = CreateCategory(newsCatText , newsCatText );
		newsCat.parentCategory = mainCat;
		newsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_TipsAndTricks_Caps_Dots"), "#ffffff" , LanguageManager.GetString("MassiveGui_ViewGameplayTipsAndTricks") , null, mainCat, null);
		newsPanelItem.actionText = LanguageManager.GetString("MassiveGui_ViewTipsAndTricks_Small");
		newsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ViewTipsAndTricks");
		newsPanelItem.categoryToActivate = newsCat;

		// The news parser is set up only if none was assigned: an existing object tagged
		// NewsParser is reused, otherwise the prefab from prefabMaster is instantiated. Init(hero)
		// runs only on this path, so a parser assigned beforehand is not initialised here.
		if (newsParser==null)
		{
			GameObject newsParserObj = GameObject.FindGameObjectWithTag("NewsParser");
			if (newsParserObj!=null) newsParser = newsParserObj.GetComponent<NewsParser>();
			else newsParser = Object.Instantiate(hero.ui.prefabMaster.newsParser).GetComponent<NewsParser>();
			newsParser.Init(hero);
		}

		int thisVersion = hero.levelCreator.versionChecker.thisVersion;
		string builtDateStr = hero.levelCreator.versionChecker.dateText;

		StringBuilder versionNoStr = new StringBuilder();
		versionNoStr.Append(LanguageManager.GetString("TitleScreen_VersionNumber"));
		// The version label is thisVersion followed directly by the subPoint value, substituted
		// for %NUMBER% in the localised template.
		versionNoStr.Replace("%NUMBER%", thisVersion.ToString() + hero.levelCreator.versionChecker.subPoint);

		StringBuilder builtOnXStr = new StringBuilder();
		builtOnXStr.Append(LanguageManager.GetString("MassiveGui_BuiltOnDate"));
		builtOnXStr.Replace("%DATE%" , builtDateStr);

		string createdByText = LanguageManager.GetString("MassiveGui_CreatedByX").Replace("%NAME%" , "Morgan Hale");
		// The About text uses rich-text size tags: a large heading, then indented smaller lines
		// for version, credit, build date and website. The item has no action, so selecting it
		// only shows this text in the right panel.
		string aboutText = "<size=24>Tallowmere</size>\n   <size=16>" + versionNoStr.ToString() + "\n   " + createdByText + "\n   " + builtOnXStr.ToString() + "\n   www.tallowmere.example</size>";

		aboutPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_About"), "#ffffff" , aboutText, null, mainCat, null);

		// A blank line plus a bullet. It is reused for the save-and-load explanation here and
		// again in the exit item's description.
		string nl = "\n\n • ";
		StringBuilder saveAndLoadStr = new StringBuilder();
		saveAndLoadStr.Append(LanguageManager.GetString("MassiveGui_SavingAndLoadingIsHandledAutomatically"));
		saveAndLoadStr.Append(nl);
		saveAndLoadStr.Append(LanguageManager.GetString("MassiveGui_YourGameIsAutomaticallySaved"));
		saveAndLoadStr.Append(nl);
		saveAndLoadStr.Append(LanguageManager.GetString("MassiveGui_YourSaveFileIsLoadedWheneverTallowmereStarts"));
		saveAndLoadStr.Append(nl);
		saveAndLoadStr.Append(LanguageManager.GetString("MassiveGui_YourSaveFileWillBeDeletedIfYouDie"));

		// An item with text only: no action and no category, so confirming it does nothing.
		leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_SaveGame"), "#ffffff" , saveAndLoadStr.ToString() , null, mainCat, null);

		// 2-3-(0): New Game
		MassiveGuiPanelItem newGame_choose_panel = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_NewGame_Dots")		, "#ffffff" , LanguageManager.GetString("MassiveGui_SelectWhichGameMode") , null, mainCat, null);
		newGame_choose_panel.actionText = LanguageManager.GetString("MassiveGui_ChooseAGameType");
		newGame_choose_panel.mobileActionText = LanguageManager.GetString("MassiveGui_ChooseGameType");

		// The exit item exists only on desktop or Android tags. The platform name put into
		// %PLATFORM% is checked in order: the IS_AMAZON_FIRE_TV tag first, then IS_ANDROID, else
		// the desktop wording.
		if (GameObject.FindWithTag("IS_DESKTOP")!=null || GameObject.FindWithTag("IS_ANDROID")!=null)
		{
			string enterPlatformStr = null;
			if (GameObject.FindWithTag("IS_AMAZON_FIRE_TV")!=null)
			{
				enterPlatformStr = "Amazon Fire TV";
			}
			else if (GameObject.FindWithTag("IS_ANDROID")!=null)
			{
				enterPlatformStr = LanguageManager.GetString("MassiveGui_Platform_AndroidEnvironment");
			}
			else
			{
				enterPlatformStr = LanguageManager.GetString("MassiveGui_Platform_Desktop");
			}
			StringBuilder enterPlatformSb = new StringBuilder();
			// Replace runs right after the first Append, so only %PLATFORM% tokens in that first
			// template are swapped. Text appended afterwards is added as it is.
			enterPlatformSb.Append(LanguageManager.GetString("MassiveGui_ExitTheDungeonsAndReturn")).Replace("%PLATFORM%" , enterPlatformStr);

			string toMakeMistakesWillReturnNl = "\n\n";

			enterPlatformSb.Append(toMakeMistakesWillReturnNl);
			enterPlatformSb.Append(LanguageManager.GetString("MassiveGui_Note"));
			enterPlatformSb.Append(" - ");
			enterPlatformSb.Append(LanguageManager.GetString("MassiveGui_SavingAndLoadingIsHandledAutomatically"));
			enterPlatformSb.Append(nl);
			enterPlatformSb.Append(LanguageManager.GetString("MassiveGui_YourGameIsAutomaticallySaved"));
			enterPlatformSb.Append(nl);
			enterPlatformSb.Append(LanguageManager.GetString("MassiveGui_YourSaveFileIsLoadedWheneverTallowmereStarts"));
			enterPlatformSb.Append(nl);
			enterPlatformSb.Append(LanguageManager.GetString("MassiveGui_YourSaveFileWillBeDeletedIfYouDie"));
			string enterPlatformStr2 = enterPlatformSb.ToString();

			string finishTheGameStr = LanguageManager.GetString("MassiveGui_ExitTallowmere");
			MassiveGuiPanelItem newGamePanelItem_exitGame = leftPanel.CreateItem(finishTheGameStr , "#ffffff" , enterPlatformStr2 , null, mainCat, null) ;
			newGamePanelItem_exitGame.action = MassiveGuiPanelItemAction.ExitGame;
			newGamePanelItem_exitGame.actionText = finishTheGameStr;
			newGamePanelItem_exitGame.mobileActionText = finishTheGameStr;
		}

		// STEP 2.5 (After PLAY)
		mainCat.SetAsCurrentCategory();

		string newGameText = LanguageManager.GetString("MassiveGui_NewGame");
		newGameCat = CreateCategory(newGameText , newGameText);
		newGameCat.parentCategory = mainCat;
		newGame_choose_panel.categoryToActivate = newGameCat;

		MassiveGuiPanelItem singleplayerPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_StartSingleplayerGame"), "#ffffff", LanguageManager.GetString("MassiveGui_CreateAGameForOnePlayer"), null, newGameCat, null);
		singleplayerPanelItem.actionText = LanguageManager.GetString("MassiveGui_CreateSingleplayerGame");
		singleplayerPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_CreateSingleplayerGame_Caps");
		singleplayerPanelItem.action = MassiveGuiPanelItemAction.CreateNewGame;

		// The local co-op item appears with the IS_DESKTOP tag or on WiiU, tvOS and iOS. The inner
		// check means the keyboard co-op item is added only on the desktop path.
		if (GameObject.FindWithTag("IS_DESKTOP")!=null || ThisPlatform.IsWiiU || ThisPlatform.IsTvOS || ThisPlatform.IsIOS)
		{
			string coopNl = "\n • ";
			StringBuilder localCoopDescStr = new StringBuilder();
			localCoopDescStr.Append(LanguageManager.GetString("MassiveGui_CreateLocalGameForTwoThreeOrFourPlayers"));
			localCoopDescStr.Append("\n\n");
			localCoopDescStr.Append(LanguageManager.GetString("MassiveGui_Note_Colon"));
			localCoopDescStr.Append(coopNl);
			localCoopDescStr.Append(LanguageManager.GetString("MassiveGui_AtLeastOneGamepadControllerIsRequired"));
			localCoopDescStr.Append(coopNl);
			localCoopDescStr.Append(LanguageManager.GetString("MassiveGui_OnePersonCanUseAKeyboardIfNeeded"));
			localCoopDescStr.Append(coopNl);
			localCoopDescStr.Append(LanguageManager.GetString("MassiveGui_YoullShareTheSameScreen"));
			// Localised strings may contain a %NEWLINE% token. It is swapped for a real line break
			// after all parts are appended, so it applies to every part.
			localCoopDescStr.Replace("%NEWLINE%" , "\n");
			string localCoopDesc = localCoopDescStr.ToString();

			MassiveGuiPanelItem localCoopPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_StartLocalCoopGame"), "#ffffff", localCoopDesc, null, newGameCat, null);
			localCoopPanelItem.actionText = LanguageManager.GetString("MassiveGui_CreateLocalCoopGame");
			localCoopPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_CreateLocalCoopGame_Caps");
			localCoopPanelItem.action = MassiveGuiPanelItemAction.CreateNewLocalCoopGame;

			if (!ThisPlatform.IsWiiU && !ThisPlatform.IsTvOS && !ThisPlatform.IsIOS)
			{
				StringBuilder keyboardCoopDescStr = new StringBuilder();
				keyboardCoopDescStr.Append(LanguageManager.GetString("MassiveGui_CreateLocalGameForTwoThreeOrFourPlayers"));
				keyboardCoopDescStr.Append("\n\n");
				keyboardCoopDescStr.Append(LanguageManager.GetString("MassiveGui_Note_Colon"));
				keyboardCoopDescStr.Append(coopNl);
				keyboardCoopDescStr.Append(LanguageManager.GetString("MassiveGui_YoullShareTheSameScreen"));
				keyboardCoopDescStr.Append(coopNl);
				keyboardCoopDescStr.Append(LanguageManager.GetString("MassiveGui_EachPlayerWillNeedToEditTheirControls"));
				localCoopDesc = keyboardCoopDescStr.ToString();

				MassiveGuiPanelItem keyboardCoopPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_StartKeyboardCoopGame"), "#ffffff", localCoopDesc, null, newGameCat, null);
				keyboardCoopPanelItem.actionText = LanguageManager.GetString("MassiveGui_CreateKeyboardCoopGame");
				keyboardCoopPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_CreateKeyboardCoopGame_Caps");
				keyboardCoopPanelItem.action = MassiveGuiPanelItemAction.CreateNewKeyboardCoopGame;
			}
		}

		// The device-type category is made here but parented to inputOptionsCat only after that
		// category exists further down.
		inputTypeCat = CreateCategory(LanguageManager.GetString("MassiveGui_DeviceType"), LanguageManager.GetString("MassiveGui_DeviceType"));

		// Always empty, so appending it to the two gamepad descriptions adds nothing.
		string inputOptionsCatText = string.Empty;

		MassiveGuiPanelItem keyboardMousePanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_KeyboardAndMouse_Title"), "#ffffff", LanguageManager.GetString("MassiveGui_UseAKeyboardAndMouseToControlYourPlayer"), null, inputTypeCat, null);
		keyboardMousePanelItem.action = MassiveGuiPanelItemAction.UseKeyboard;
		keyboardMousePanelItem.actionText = LanguageManager.GetString("MassiveGui_UseKeyboardAndMouse");
		keyboardMousePanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_UseKeyboardAndMouse_Caps");

		MassiveGuiPanelItem xboxPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_XboxGamepad_Caps"), "#ffffff", LanguageManager.GetString("MassiveGui_UseAnXboxlikeGameToControlYourPlayer") + inputOptionsCatText, null, inputTypeCat, null);
		xboxPanelItem.action = MassiveGuiPanelItemAction.UseXboxGamepad;
		xboxPanelItem.actionText = LanguageManager.GetString("MassiveGui_UseXboxGamepad");
		xboxPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_UseXboxGamepad_Caps");

		MassiveGuiPanelItem playStationPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_PlayStationGamepad_Caps"), "#ffffff", LanguageManager.GetString("MassiveGui_UseAPlayStationlikeGameToControlYourPlayer") + inputOptionsCatText, null, inputTypeCat, null);
		playStationPanelItem.action = MassiveGuiPanelItemAction.UsePlayStationGamepad;
		playStationPanelItem.actionText = LanguageManager.GetString("MassiveGui_UsePlayStationGamepad");
		playStationPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_UsePlayStationGamepad_Caps");

		string optionsCatText = LanguageManager.GetString("MassiveGui_Options");
		MassiveGuiCategory optionsCat = CreateCategory(optionsCatText, optionsCatText);
		optionsCat.parentCategory = mainCat;

		// The language list sits under optionsCat; its parent link is set here, but optionsItem is
		// only linked to optionsCat at the end of Init.
		languagesCat = CreateCategory(LanguageManager.GetString("Language_Language"), LanguageManager.GetString("Language_Language"));
		languagesCat.parentCategory = optionsCat;

		{
			string changeLanguagePanelItemTitle = LanguageManager.GetString("Language_Language_Dots");
			if (LanguageManager.Global.currentLanguage!=Language.English) changeLanguagePanelItemTitle += " (Language)";
			MassiveGuiPanelItem changeLanguagePanelItem = leftPanel.CreateItem(changeLanguagePanelItemTitle , "#FFFFFF" , LanguageManager.GetString("Language_ChangeTheLanguage"), null, optionsCat, null);
			changeLanguagePanelItem.actionText = LanguageManager.GetString("Language_ChangeLanguage");
			changeLanguagePanelItem.mobileActionText = LanguageManager.GetString("Language_ChangeLanguage_Caps");
			changeLanguagePanelItem.categoryToActivate = languagesCat;

			// Each filename returned stands for one language. Names that do not map to a Language
			// value come back as Undefined and are skipped, so unknown files never produce an
			// item.
			string[] languageFilenames = LanguageManager.Global.GetArrayOfLanguageFilenamesOnAndroid();
			if (languageFilenames.Length>0)
			{
				for (int i=0; i<languageFilenames.Length; i++)
				{
					string str = languageFilenames[i];
					Language lang = LanguageManager.GetLanguageEnumFromFilenameWithoutExtension(str);
					if (lang == Language.Undefined) continue;

					StringBuilder chooseLanguageMsg = new StringBuilder();
					chooseLanguageMsg.Append(LanguageManager.GetString("Language_PlayTallowmereInLanguage"));
					chooseLanguageMsg.Append("\n\n");

					// A translator credit line is added only for languages that have an entry in
					// the translator-name dictionary.
					if (LanguageManager.Global.dictionary_languages_translatorNames.ContainsKey(lang))
					{
						chooseLanguageMsg.Append(LanguageManager.GetString("Language_TranslatedByTranslatorName"));
						chooseLanguageMsg.Replace("%TRANSLATOR_NAME%" , LanguageManager.Global.dictionary_languages_translatorNames[lang]);
						chooseLanguageMsg.Append("\n\n");
					}

					// Slovenian is the one language that also gets a note saying the translation
					// may not be accurate.
					if (lang==Language.Slovenian)
					{
						chooseLanguageMsg.Append(LanguageManager.GetString("Language_TranslationMayNotBeAccurate"));
						chooseLanguageMsg.Append("\n\n");
					}

					StringBuilder panelTitle = new StringBuilder();		
					panelTitle.Append(str);
					LanguageInfoClass languageInfoClass = LanguageManager.Global.dictionary_languageEnums_languageInfoClasses[lang];

					// For a language other than the current one, the title becomes "filename
					// (native name)" and the message uses the language's dual-language string
					// (lower-cased for Finnish). For the current language, only the native name
					// goes into %LANGUAGE%.
					if (LanguageManager.Global.currentLanguage != lang &&
					    LanguageManager.Global.dictionary_languageEnums_languageInfoClasses.ContainsKey(lang))
					{
						panelTitle.Append(" (");
						panelTitle.Append(languageInfoClass.nativeString);
						panelTitle.Append(")");

						string languageMessage = languageInfoClass.GetFancyDualString();
						if (lang==Language.Finnish)
						{
							languageMessage = languageMessage.ToLower();
						}
						chooseLanguageMsg.Replace("%LANGUAGE%" , languageMessage);
					}
					else
					{
						chooseLanguageMsg.Replace("%LANGUAGE%" , languageInfoClass.nativeString);
					}

					// Every language item ends with a coloured note that choosing it restarts the
					// game; %NEWLINE% tokens in that note are replaced before the closing colour
					// tag.
					chooseLanguageMsg.Append("<color=#d1920b>");
					chooseLanguageMsg.Append( LanguageManager.GetString("Note_SelectingThisLanguageWillRestartTallowmere") );
					chooseLanguageMsg.Replace("%NEWLINE%" , "\n");
					chooseLanguageMsg.Append("</color>");

					MassiveGuiPanelItem changeLanguageToFrenchPanelItem = leftPanel.CreateItem(panelTitle.ToString(), "#FFFFFF" , chooseLanguageMsg.ToString(), null, languagesCat, null);
					changeLanguageToFrenchPanelItem.actionText = LanguageManager.GetString("Language_ChangeLanguage");
					changeLanguageToFrenchPanelItem.mobileActionText = LanguageManager.GetString("Language_ChangeLanguage_Caps");
					// The chosen Language is stored on the item, and the SetLanguage case in
					// Update reads it back, saves it and reloads the scene.
					changeLanguageToFrenchPanelItem.languageToUse = lang;
					changeLanguageToFrenchPanelItem.action = MassiveGuiPanelItemAction.SetLanguage;
				}
			}
		}
				
		// 2.5: VIDEO AND AUDIO OPTIONS
		MassiveGuiCategory settingsVideoCat = null;
		// The video category exists only for desktop or for mobile cases allowed by
		// AllowVideoOptionsOnMobile. Otherwise settingsVideoCat stays null. The later blocks that
		// add items under it are guarded by the same two conditions, so none of them receives a
		// null category.
		if (GameObject.FindWithTag("IS_DESKTOP")!=null || AllowVideoOptionsOnMobile())
		{
			settingsVideoCat = CreateCategory(LanguageManager.GetString("MassiveGui_VideoOptions_Caps"), LanguageManager.GetString("MassiveGui_Video"));
			settingsVideoCat.parentCategory = optionsCat;

			MassiveGuiPanelItem videoPanelItem = leftPanel.CreateItem( LanguageManager.GetString("MassiveGui_VideoOptions_Caps_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_EditTheVideoOptions"), null, optionsCat, null);
			videoPanelItem.categoryToActivate = settingsVideoCat;
			videoPanelItem.actionText = LanguageManager.GetString("MassiveGui_VideoOptions_Dots");
			videoPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_VideoOptions_Caps_Dots");

			MassiveGuiPanelItem fpsCounterPanelItem = leftPanel.CreateItem(LanguageManager.GetString("PanelLeft_ShowFramerate"), "#FFFFFF" , LanguageManager.GetString("PanelLeft_ShowFramerate"), null, settingsVideoCat, null);
			fpsCounterPanelItem.action = MassiveGuiPanelItemAction.ToggleFpsCounter;
			fpsCounterPanelItem.actionText = LanguageManager.GetString("MassiveGui_ToggleOnOff");
			fpsCounterPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ToggleOnOff_Caps");
		}

		// The audio category is built on every platform; its two volume items are added after the
		// input options.
		MassiveGuiCategory settingsAudioCat = CreateCategory(LanguageManager.GetString("MassiveGui_AudioOptions_Caps"), LanguageManager.GetString("MassiveGui_Audio"));
		settingsAudioCat.parentCategory = optionsCat;

		MassiveGuiPanelItem audioPanelItem = leftPanel.CreateItem( LanguageManager.GetString("MassiveGui_AudioOptions_Caps_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_EditTheAudioOptions"), null, optionsCat, null );
		audioPanelItem.categoryToActivate = settingsAudioCat;
		audioPanelItem.actionText = LanguageManager.GetString("MassiveGui_AudioOptions_Dots");
		audioPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_AudioOptions_Caps_Dots");

		// inputOptionsCat must exist before CreatePanelItemForEditControls runs, because that
		// method creates its items under this field.
		inputOptionsCat = CreateCategory(LanguageManager.GetString("MassiveGui_InputOptions_Caps"), LanguageManager.GetString("MassiveGui_Input"));
		inputOptionsCat.parentCategory = optionsCat;
		MassiveGuiPanelItem inputTypePanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_InputOptions_Caps_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_EditTheInputOptions"), null, optionsCat, null);
		inputTypePanelItem.categoryToActivate = inputOptionsCat;
		inputTypePanelItem.actionText = LanguageManager.GetString("MassiveGui_InputOptions_Dots");
		inputTypePanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_InputOptions_Caps_Dots");

		// Create Game Options Menu
		MassiveGuiCategory settingsGameCat = CreateCategory(LanguageManager.GetString("MassiveGui_GameOptions_Caps"), LanguageManager.GetString("MassiveGui_Game"));
		settingsGameCat.parentCategory = optionsCat;
		MassiveGuiPanelItem gamePanelItem = leftPanel.CreateItem( LanguageManager.GetString("MassiveGui_GameOptions_Caps_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_EditTheGameOptions"), null, optionsCat, null);
		gamePanelItem.categoryToActivate = settingsGameCat;
		gamePanelItem.actionText = LanguageManager.GetString("MassiveGui_GameOptions_Dots");
		gamePanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_GameOptions_Caps_Dots");

		// A mobile button area means touch controls, which gets the movement-type toggle and the
		// button repositioning item. The non-touch input items later are built under the opposite
		// condition.
		if (hero.mobileButtonArea!=null)
		{
			StringBuilder repositionButtonsDesc = new StringBuilder();
			repositionButtonsDesc.Append(LanguageManager.GetString("MassiveGui_ChangeYourMovementInputType"));
			repositionButtonsDesc.Append("\n\n");
			repositionButtonsDesc.Append(LanguageManager.GetString("MassiveGui_SLIDER"));
			repositionButtonsDesc.Append("\n\n");
			repositionButtonsDesc.Append(LanguageManager.GetString("MassiveGui_STATIC"));

			MassiveGuiPanelItem movementTypeItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_MovementType_Colon"), "#FFFFFF" , repositionButtonsDesc.ToString(), null, inputOptionsCat, null);
			movementTypeItem.actionText = LanguageManager.GetString("MassiveGui_ChangeMovementType");
			movementTypeItem.mobileActionText = LanguageManager.GetString("MassiveGui_ChangeMovementType_Caps");
			movementTypeItem.action = MassiveGuiPanelItemAction.ChangeMobileMovementType;
			
			MassiveGuiPanelItem repositionButtonsItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_ButtonPositions_Caps_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_RepositionTheInteractShieldEtcButtons"), null, inputOptionsCat, null);
			repositionButtonsItem.actionText = LanguageManager.GetString("MassiveGui_ButtonPositions_Dots");
			repositionButtonsItem.mobileActionText = LanguageManager.GetString("MassiveGui_EditButtonPositions_Caps");
			repositionButtonsItem.action = MassiveGuiPanelItemAction.RepositionMobileButtons;
		}


		// Linked only now, because inputOptionsCat did not exist when inputTypeCat was created.
		inputTypeCat.parentCategory = inputOptionsCat;

		if (hero.mobileButtonArea==null)
		{
			CreatePanelItemForEditControls();
		}

		// The volume items have no action. Update finds them by reference, so left and right lower
		// or raise the level and confirm cycles it.
		musicPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_MusicVolume_Caps") , "#FFFFFF" , LanguageManager.GetString("MassiveGui_AdjustTheMusicVolume") , null, settingsAudioCat, null);
		soundEffectsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_SoundEffectVolume_Caps") , "#FFFFFF" , LanguageManager.GetString("MassiveGui_AdjustTheSoundEffectVolume") , null, settingsAudioCat, null);
		musicPanelItem.actionText = LanguageManager.GetString("MassiveGui_AdjustMusicVolume");
		musicPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_AdjustMusicVolume_Caps");
		soundEffectsPanelItem.actionText = LanguageManager.GetString("MassiveGui_AdjustSfxVolume");
		soundEffectsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_AdjustSfxVolume_Caps");

		if (GameObject.FindWithTag("IS_DESKTOP"))
		{
			// 2.4-3 RESOLUTION LIST
			MassiveGuiPanelItem resolutionsPanelItem = leftPanel.CreateItem( LanguageManager.GetString("MassiveGui_ScreenResolution_Caps_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_AdjustTheScreenResolution"), null, settingsVideoCat, null);
			resolutionsPanelItem.actionText = LanguageManager.GetString("MassiveGui_ViewResolutions");
			resolutionsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ViewResolutions_Caps");

			// FULLSCREEN?
			MassiveGuiPanelItem fullscreenPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_ToggleFullscreen_Caps") , "#FFFFFF" , LanguageManager.GetString("MassiveGui_SwitchBetweenFullscreenAndWindowedMode"), null, settingsVideoCat, null);
			fullscreenPanelItem.action = MassiveGuiPanelItemAction.ToggleFullScreen;
			fullscreenPanelItem.actionText = LanguageManager.GetString("MassiveGui_ToggleFullscreen_Caps");
			fullscreenPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ToggleFullscreen_Caps");

			MassiveGuiPanelItem lockCursorPanelItem = leftPanel.CreateItem(LanguageManager.GetString("LockCursorToWindow"), "#FFFFFF" , LanguageManager.GetString("LockCursorToWindow"), null, settingsVideoCat, null);
			lockCursorPanelItem.action = MassiveGuiPanelItemAction.ToggleLockCursorToWindow;
			lockCursorPanelItem.actionText = LanguageManager.GetString("MassiveGui_ToggleOnOff");
			lockCursorPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ToggleOnOff_Caps");

			string screenResTitle = LanguageManager.GetString("MassiveGui_ScreenResolution_Caps");
			MassiveGuiCategory resolutionsCat = CreateCategory(screenResTitle, screenResTitle);
			resolutionsCat.parentCategory = settingsVideoCat;
			resolutionsPanelItem.categoryToActivate = resolutionsCat;

			// Only resolutions whose aspect ratio is 4:3, 16:9, 16:10, 5:4 or 3:2 get items. A
			// 1920 by 1080 mode at 60 Hz is labelled "1920 × 1080  (16:9, 60 Hz)". The refresh
			// rate is left out when it is reported as 0.
			foreach (Resolution resolution in Screen.resolutions)
			{
				string res = MassiveGuiPanelItem.GetAspectRatioFromResolution(resolution);
				if (res == "4:3" || res == "16:9" || res == "16:10" || res == "5:4" || res == "3:2")
				{
					string theString = resolution.width+" × "+resolution.height+"  ("+res;
					if (resolution.refreshRate>0)
					{
						string stringBuffer = theString;
						theString = stringBuffer + ", " + resolution.refreshRate + " Hz";
					}
					theString += ")";

					StringBuilder changeResolutionStr = new StringBuilder();
					changeResolutionStr.Append(LanguageManager.GetString("MassiveGui_ChangeScreenResolutionToRESOLUTION"));
					changeResolutionStr.Replace("%RESOLUTION%" , theString);

					MassiveGuiPanelItem test = leftPanel.CreateItem(theString, "#FFFFFF" , changeResolutionStr.ToString(), null, resolutionsCat, null );
					test.action = MassiveGuiPanelItemAction.SetResolution;
					test.actionText = LanguageManager.GetString("MassiveGui_ChangeResolution");
					test.mobileActionText = LanguageManager.GetString("MassiveGui_ChangeResolution_Caps");
					// The item keeps the whole Resolution, and the SetResolution case applies its
					// width, height and refresh rate while keeping the current fullscreen state.
					test.resolution = resolution;
					test.resolutionString = theString;
				}
			}
		}
		else if (AllowVideoOptionsOnMobile())
		{
			// 2.4-3 RESOLUTION LIST
			StringBuilder str = new StringBuilder();
			str.Append(LanguageManager.GetString("MassiveGui_AdjustTheScreenResolution"));
			str.Append(" ");
			str.Append(LanguageManager.GetString("MassiveGui_ThisWillChangeTheTextSize"));

			MassiveGuiPanelItem resolutionsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_TextScreenSize_Caps") , "#FFFFFF" , str.ToString(), null, settingsVideoCat, null);
			resolutionsPanelItem.actionText = LanguageManager.GetString("MassiveGui_AdjustTheTextScreenSize");
			resolutionsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_AdjustTextScreenSize_Caps");

			string screenResTitle = LanguageManager.GetString("MassiveGui_ScreenResolution_Caps");
			MassiveGuiCategory resolutionsCat = CreateCategory(screenResTitle, screenResTitle);
			resolutionsCat.parentCategory = settingsVideoCat;
			resolutionsPanelItem.categoryToActivate = resolutionsCat;

			// Mobile sizes are the maximum size plus scaled copies at 90%, 80% and so on. The loop
			// stops at the first scale whose height falls below 700 when ScreenIsFourThree is
			// true, or below 500 otherwise. For a 2560 by 1440 maximum on a wide screen, the
			// heights are 1440, 1296, 1152, 1008, 864, 720 and 576; 432 stops the loop, giving
			// seven items.
			List<Vector2> mobileScreenSizeList = new List<Vector2>();
			int max_mobileScreenSize_width = ScreenSizeInfo.mobileScreenMaxWidth;
			int max_mobileScreenSize_height = ScreenSizeInfo.mobileScreenMaxHeight;
			
			// Iterate through mobile screen sizes until the height gets too small, then make the list
			Debug.Log("Mobile max res: "+ScreenSizeInfo.mobileScreenMaxWidth+" x "+ScreenSizeInfo.mobileScreenMaxHeight);

			// The full maximum size is always the first entry, even if its height is below the
			// threshold, because it is added before the loop checks anything.
			mobileScreenSizeList.Add(new Vector2(max_mobileScreenSize_width , max_mobileScreenSize_height));
			for (int i=9; i>=1; i--)
			{
				float resolutionMultiplier = i*0.1f;
				float yMustBeLessThanThis = (ScreenIsFourThree()) ? 700 : 500;
				if (max_mobileScreenSize_height*resolutionMultiplier < yMustBeLessThanThis) break;
				mobileScreenSizeList.Add(new Vector2(max_mobileScreenSize_width*resolutionMultiplier , max_mobileScreenSize_height*resolutionMultiplier));
			}

			int z=0;
			foreach (Vector2 resolution in mobileScreenSizeList)
			{
				// Scaled sizes are floats, so the label rounds each to the nearest integer. The
				// SetResolution case rounds the stored vector the same way.
				string mobileScreenResString = Mathf.RoundToInt(resolution.x)+" × "+Mathf.RoundToInt(resolution.y);

				StringBuilder changeResolutionStr = new StringBuilder();
				changeResolutionStr.Append(LanguageManager.GetString("MassiveGui_ChangeScreenResolutionToRESOLUTION"));
				changeResolutionStr.Replace("%RESOLUTION%" , mobileScreenResString);

				MassiveGuiPanelItem test = leftPanel.CreateItem(mobileScreenResString, "#FFFFFF" , changeResolutionStr.ToString(), null, resolutionsCat, null );
				test.action = MassiveGuiPanelItemAction.SetResolution;
				test.actionText = LanguageManager.GetString("MassiveGui_ChangeResolution");
				test.mobileActionText = LanguageManager.GetString("MassiveGui_ChangeResolution_Caps");
				// Marks the item so SetResolution applies mobileScreenSize in fullscreen and saves
				// it to PlayerPrefs, instead of reading a Resolution struct.
				test.useMobileScreenSize = true;
				test.mobileScreenSize = resolution;
				z++;
			}
		}

		// 2.4-4 FRAME RATES
		if (GameObject.FindWithTag("IS_DESKTOP"))
		{
			string targetFpsText = LanguageManager.GetString("MassiveGui_TargetFramerate_Caps");
			MassiveGuiCategory targetFpsCat = CreateCategory(targetFpsText, targetFpsText);
			targetFpsCat.parentCategory = settingsVideoCat;

			MassiveGuiPanelItem fpsTargetPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_TargetFramerate_Caps"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_SetTheTargetFramerate"), null, settingsVideoCat, null);
			fpsTargetPanelItem.actionText = LanguageManager.GetString("MassiveGui_SetTargetFramerate_Dots");
			fpsTargetPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_SetTargetFramerate_Caps_Dots");
			fpsTargetPanelItem.categoryToActivate = targetFpsCat;

			// The target-rate category offers two choices: 60 frames per second, and the -1
			// "maximum" setting passed to FpsManager.SetTargetFps.
			MassiveGuiPanelItem setTargetFps60 = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_60FPS"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_SetTheTargetFramerateTo60FramesPerSecond"), null, targetFpsCat, null);
			setTargetFps60.action = MassiveGuiPanelItemAction.SetTargetFps_Sixty;
			setTargetFps60.actionText = LanguageManager.GetString("MassiveGui_SetTargetFramerate");
			setTargetFps60.mobileActionText = LanguageManager.GetString("MassiveGui_SetTargetFramerate_Caps");

			MassiveGuiPanelItem setToMaximumTargetFps = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_MaximumFPS"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_SetTheTargetFramerateToTheMaximumAmount"), null, targetFpsCat, null);
			setToMaximumTargetFps.action = MassiveGuiPanelItemAction.SetTargetFps_NegativeOne;
			setToMaximumTargetFps.actionText = LanguageManager.GetString("MassiveGui_SetTargetFramerate");
			setToMaximumTargetFps.mobileActionText = LanguageManager.GetString("MassiveGui_SetTargetFramerate_Caps");
		}

		// 2.4.4.4: ANTI-ALIASING
		if (GameObject.FindWithTag("IS_DESKTOP"))
		{
			string antiAliasingText = LanguageManager.GetString("MassiveGui_AntiAliasing");
			MassiveGuiCategory antiAliasingCat = CreateCategory(antiAliasingText, antiAliasingText);
			antiAliasingCat.parentCategory = settingsVideoCat;

			MassiveGuiPanelItem antiAliasingPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_AntiAliasing_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_SetTheAntiAliasingAmount"), null, settingsVideoCat, null);
			antiAliasingPanelItem.categoryToActivate = antiAliasingCat;
			antiAliasingPanelItem.actionText = LanguageManager.GetString("MassiveGui_SetAntiAliasing_Dots");
			antiAliasingPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_SetAntiAliasing_Caps_Dots");

			// The anti-aliasing choices are 0, 2, 4 and 8 samples, labelled "0x" to "8x". The
			// value is stored on the item and later written to QualitySettings.antiAliasing and
			// PlayerPrefs.
			int[] amounts = new int[] {0,2,4,8};
			foreach (int amount in amounts)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(amount.ToString());
				sb.Append("x");

				string xAmountString = sb.ToString();

				StringBuilder aaAmount = new StringBuilder();
				aaAmount.Append(LanguageManager.GetString("MassiveGui_AmountAntiAliasing"));
				aaAmount.Replace("%AMOUNT%" , xAmountString);

				StringBuilder useAmountAntiAliasingDesc = new StringBuilder();
				useAmountAntiAliasingDesc.Append(LanguageManager.GetString("MassiveGui_UseAmountAntiAliasing_Period"));
				useAmountAntiAliasingDesc.Replace("%AMOUNT%" , xAmountString);

				StringBuilder useAmountAntiAliasing = new StringBuilder();
				useAmountAntiAliasing.Append(LanguageManager.GetString("MassiveGui_UseAmountAntiAliasing"));
				useAmountAntiAliasing.Replace("%AMOUNT%" , xAmountString);

				StringBuilder useAmountAntiAliasingCaps = new StringBuilder();
				useAmountAntiAliasingCaps.Append(LanguageManager.GetString("MassiveGui_UseAmountAntiAliasing_Caps"));
				useAmountAntiAliasingCaps.Replace("%AMOUNT%" , xAmountString);

				MassiveGuiPanelItem dontUseAntiAliasingPanelItem = leftPanel.CreateItem(aaAmount.ToString() , "#FFFFFF" , useAmountAntiAliasingDesc.ToString(), null, antiAliasingCat, null);
				dontUseAntiAliasingPanelItem.action = MassiveGuiPanelItemAction.SetAntiAliasing;
				dontUseAntiAliasingPanelItem.antiAliasingAmount = amount;
				dontUseAntiAliasingPanelItem.actionText = useAmountAntiAliasing.ToString();
				dontUseAntiAliasingPanelItem.mobileActionText = useAmountAntiAliasingCaps.ToString();
			}
		}



		// 2.5.5: DECAL LIMIT
		decalLimitPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_DecalsAndBodyParts_Caps"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_AdjustMaxDecalsAndBodyParts"), null, settingsGameCat, null);
		decalLimitPanelItem.actionText = LanguageManager.GetString("MassiveGui_AdjustDecalLimit");
		decalLimitPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_AdjustDecalLimit_Caps");

		// 2.5.5: SCORCH MARKS
		if (!PlayerPrefs.HasKey("AllowScorchMarks")) {
			PlayerPrefs.SetInt("AllowScorchMarks" , 1);
			PlayerPrefsManager.SavePlayerPrefs();
		}
		MassiveGuiPanelItem scorchMarkPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_ScorchMarks_Caps"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_AllowScorchMarkWallDecalsSentence"), null, settingsGameCat, null);
		scorchMarkPanelItem.action = MassiveGuiPanelItemAction.ToggleScorchMarks;
		scorchMarkPanelItem.actionText = LanguageManager.GetString("MassiveGui_ToggleScorchMarks");
		scorchMarkPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ToggleScorchMarks_Caps");

		// 2.5.5: ADD (ON/OFF) SELECT ITEM COMPARISON ATTRIBUTE, SORTED BY RARITY TO BEGIN WITH
		string autoEquipText = LanguageManager.GetString("MassiveGui_AutoEquipAndItemComparison_Caps");
		autoEquipCat = CreateCategory(autoEquipText, autoEquipText);
		autoEquipCat.parentCategory = settingsGameCat;
		autoEquipPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_AutoEquipAndItemComparison_Caps_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_ToggleAutoEquipOnOrOffAndChoose"), null, settingsGameCat, null);
		autoEquipPanelItem.actionText = LanguageManager.GetString("MassiveGui_ViewAndAdjust");
		autoEquipPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ViewAndAdjust_Caps");
		autoEquipPanelItem.categoryToActivate = autoEquipCat;

		StringBuilder autoEquipOnOffDesc = new StringBuilder();
		autoEquipOnOffDesc.Append(LanguageManager.GetString("MassiveGui_ChooseWhetherOrNotToAutomaticallyEquip"));
		autoEquipOnOffDesc.Append("\n\n");
		autoEquipOnOffDesc.Append(LanguageManager.GetString("MassiveGui_LootUpgradesAreComparedBy"));

		// This title is a fixed English string, unlike the localised titles around it.
		MassiveGuiPanelItem autoEquipOnOffPanel = leftPanel.CreateItem("Auto-equip better loot: ON/OFF", "#FFFFFF" , autoEquipOnOffDesc.ToString(), null, autoEquipCat, null);
		autoEquipOnOffPanel.actionText = LanguageManager.GetString("MassiveGui_ToggleOnOff");
		autoEquipOnOffPanel.mobileActionText = LanguageManager.GetString("MassiveGui_ToggleOnOff_Caps");
		autoEquipOnOffPanel.action = MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff;


		string selectText = LanguageManager.GetString("MassiveGui_Select");
		string compareByText = LanguageManager.GetString("MassiveGui_CompareBy_Colon") + " ";

		// Two parallel lists: entry i of attributeRangeStrings labels entry i of attributeTypes.
		// They must be added in the same order and to the same length, because the loop below
		// reads both by the same index.
		List<string> attributeRangeStrings = new List<string>();
		List<EquipmentAttributeType> attributeTypes = new List<EquipmentAttributeType>();

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_ItemRarity_Caps"));
		attributeTypes.Add(EquipmentAttributeType.INTERNAL_ItemRarity);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_TotalAttributePoints_Caps"));
		attributeTypes.Add(EquipmentAttributeType.INTERNAL_TotalAttributePoints);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_BaseDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.BaseDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_CritChance_Caps"));
		attributeTypes.Add(EquipmentAttributeType.CritChance);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_MaxHealth_Caps"));
		attributeTypes.Add(EquipmentAttributeType.MaxHealth);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_MovementSpeed_Caps"));
		attributeTypes.Add(EquipmentAttributeType.MovementSpeed);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_AllResistances_Caps"));
		attributeTypes.Add(EquipmentAttributeType.AllResistances);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_AcidResistance_Caps"));
		attributeTypes.Add(EquipmentAttributeType.AcidResistance);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_FireResistance_Caps"));
		attributeTypes.Add(EquipmentAttributeType.FireResistance);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_LightningResistance_Caps"));
		attributeTypes.Add(EquipmentAttributeType.LightningResistance);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_PhysicalResistance_Caps"));
		attributeTypes.Add(EquipmentAttributeType.PhysicalResistance);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_ExplosionDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.ExplosionDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_MeleeDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.MeleeDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_HealthRegen_Caps"));
		attributeTypes.Add(EquipmentAttributeType.HealthRegen);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_CoinFind_Caps"));
		attributeTypes.Add(EquipmentAttributeType.ExtraCoins);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_HealthFind_Caps"));
		attributeTypes.Add(EquipmentAttributeType.ExtraHealthDropChance);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_ReducedStunDuration_Caps"));
		attributeTypes.Add(EquipmentAttributeType.ReducedStunDuration);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_HealthOnKill_Caps"));
		attributeTypes.Add(EquipmentAttributeType.HealthOnKill);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_AxeDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.AxeDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_EmeraldDaggerDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.EmeraldDaggerDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_FlamethrowerDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.FlamethrowerDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_GrenadeDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.GrenadeDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_IceWandDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.IceWandDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_KatanaDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.KatanaDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_RocketLauncherDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.RocketLauncherDamage);

		attributeRangeStrings.Add(LanguageManager.GetString("MassiveGui_SpikedClubDamage_Caps"));
		attributeTypes.Add(EquipmentAttributeType.SpikedClubDamage);

		// One comparison item per attribute. The title is "Compare by: <attribute>". The two
		// internal types get their own descriptions, and every other type uses a template with
		// %ATTRIBUTE_TYPE% replaced.
		for (int i=0; i<attributeRangeStrings.Count; i++)
		{
			StringBuilder autoEquipAttributeTypeDesc = new StringBuilder();
			autoEquipAttributeTypeDesc.Append(compareByText);
			autoEquipAttributeTypeDesc.Append(attributeRangeStrings[i]);

			string compareByPanelTitle = autoEquipAttributeTypeDesc.ToString();
			string compareByPanelDesc;

			EquipmentAttributeType eat = attributeTypes[i];
			switch (eat) {
			case EquipmentAttributeType.INTERNAL_ItemRarity:
				compareByPanelDesc = LanguageManager.GetString("MassiveGui_CompareItemsByNumberOfStars");
				break;
			case EquipmentAttributeType.INTERNAL_TotalAttributePoints:
				compareByPanelDesc = LanguageManager.GetString("MassiveGui_CompareItemsByAttributePoints");
				break;
			default:
				{
					StringBuilder str = new StringBuilder();
					str.Append(LanguageManager.GetString("MassiveGui_CompareItemsByATTRIBUTE_TYPE"));
					str.Replace("%ATTRIBUTE_TYPE%" , attributeRangeStrings[i]);
					compareByPanelDesc = str.ToString();
				}
				break;
			}

			MassiveGuiPanelItem autoEquipAttributeTypePanel = leftPanel.CreateItem(compareByPanelTitle, "#FFFFFF" , compareByPanelDesc, null, autoEquipCat, null);
			autoEquipAttributeTypePanel.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
			autoEquipAttributeTypePanel.actionText = selectText;
			autoEquipAttributeTypePanel.mobileActionText = selectText;
			// The item keeps the attribute type, which the SelectAttributeForItemComparison case
			// stores as an int in PlayerPrefs, and keeps its plain title as defaultTextString.
			autoEquipAttributeTypePanel.autoEquip_EquipmentAttributeType = attributeTypes[i];
			autoEquipAttributeTypePanel.defaultTextString = compareByPanelTitle;
		}
		
		// Per-player device reassignment is offered only off iOS, tvOS and WiiU, without touch
		// controls, outside keyboard co-op, without the IS_AMAZON_FIRE_TV tag, and only if a
		// root-level NewGameInfo object exists.
		if (!ThisPlatform.IsIOS && !ThisPlatform.IsTvOS && !ThisPlatform.IsWiiU && hero.mobileButtonArea==null && GameObject.FindWithTag("KEYBOARD_COOP")==null && GameObject.FindWithTag("IS_AMAZON_FIRE_TV")==null)
		{
			GameObject newGameInfoObj = GameObject.Find("/NewGameInfo");
			if (newGameInfoObj!=null)
			{
				// 2.7.4 SELECT ANOTHER CONTROLLER

				string assignInputDevicesString = LanguageManager.GetString("MassiveGui_InputDeviceAssignment_Caps");
				MassiveGuiCategory assignInputDevicesCat = CreateCategory(assignInputDevicesString, assignInputDevicesString);
				assignInputDevicesCat.parentCategory = inputOptionsCat;
				MassiveGuiPanelItem assignInputDevicesPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_AssignInputDevices_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_ReassignInputDevicesForSpecificPlayers"), null, inputOptionsCat, null);
				assignInputDevicesPanelItem.categoryToActivate = assignInputDevicesCat;
				assignInputDevicesPanelItem.actionText = LanguageManager.GetString("MassiveGui_ChooseAPlayer_Dots");
				assignInputDevicesPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ChooseAPlayer_Caps_Dots");

				if (newGameInfoObj)
				{
					GameInfo gi = newGameInfoObj.GetComponent<GameInfo>();

					// playerCounter tracks i + 1, so each item stores the 0-based player index i.
					// ReassignController turns that back into a hero from gameInfo.heroes and
					// shows it as i + 1 in its prompt.
					int playerCounter = 1;

					for (int i=0; i<gi.PlayerInputTypes.Count; i++)
					{
						StringBuilder panelTitleStr = new StringBuilder();
						panelTitleStr.Append(LanguageManager.GetString("MassiveGui_AssignInputDeviceForPlayerX_Dots"));
						panelTitleStr.Replace("%NUMBER%" , (i+1).ToString() );
						string panelTitle = panelTitleStr.ToString();

						StringBuilder panelDescriptionStr = new StringBuilder();
						panelDescriptionStr.Append(LanguageManager.GetString("MassiveGui_ChooseWhichInputDevicePlayerXNameWillUse"));
						panelDescriptionStr.Replace("%NUMBER%" , (i+1).ToString() );
						// playerNames is read with the same index as PlayerInputTypes, so it needs
						// at least as many entries.
						panelDescriptionStr.Replace("%PLAYER_NAME%" , gi.playerNames[i] );
						string panelDescription = panelDescriptionStr.ToString();
						MassiveGuiPanelItem devicePanelItem = leftPanel.CreateItem( panelTitle  , "#FFFFFF" ,
						                                                           panelDescription
						                                                           , null, assignInputDevicesCat, null);
						devicePanelItem.action = MassiveGuiPanelItemAction.ReassignController;
						devicePanelItem.actionText = LanguageManager.GetString("MassiveGui_AssignInputDevice_Dots");
						devicePanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_AssignInputDevice_Caps_Dots");

						devicePanelItem.heroIndexForControllerAssignment = (playerCounter-1);

						playerCounter++;
					}
				}
			}
		}

		// Automatic device selection and controller vibration items are built only without touch
		// controls and without the IS_AMAZON_FIRE_TV tag; the up/down and axis-inversion blocks
		// below repeat the same condition.
		if (hero.mobileButtonArea==null && GameObject.FindWithTag("IS_AMAZON_FIRE_TV")==null)
		{
			autoSelectControllerInputPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_AutomaticDeviceSelection_Caps"), "#FFFFFF" , LanguageManager.GetString("PanelRight_DuringSingleplayerAutoSelectWhichInputDevice"), null, inputOptionsCat, null);
			autoSelectControllerInputPanelItem.actionText = LanguageManager.GetString("MassiveGui_ToggleOnOff");
			autoSelectControllerInputPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ToggleOnOff_Caps");
			autoSelectControllerInputPanelItem.action = MassiveGuiPanelItemAction.ToggleAutomaticControllerInputSelection;

			MassiveGuiPanelItem vibrationPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_AllowControllerVibration_Caps"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_AllowControllerVibration_Caps"), null, inputOptionsCat, null);
			vibrationPanelItem.action = MassiveGuiPanelItemAction.AllowVibration;
			vibrationPanelItem.actionText = LanguageManager.GetString("MassiveGui_ToggleOnOff");
			vibrationPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ToggleOnOff_Caps");
		}

		if (hero.mobileButtonArea==null && GameObject.FindWithTag("IS_AMAZON_FIRE_TV")==null)
		{
			upDownNavigatesWeaponWheelPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_UpDownBehaviour_Caps"), "#FFFFFF" , LanguageManager.GetString("PanelRight_WhenPressingUpOrDownToQuicklySwitchItems"), null, inputOptionsCat, null);
			upDownNavigatesWeaponWheelPanelItem.actionText = LanguageManager.GetString("MassiveGui_Toggle");
			upDownNavigatesWeaponWheelPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_Toggle");
			upDownNavigatesWeaponWheelPanelItem.action = MassiveGuiPanelItemAction.ToggleUpDownNavigatesWeaponWheel;
		}

		if (hero.mobileButtonArea==null && GameObject.FindWithTag("IS_AMAZON_FIRE_TV")==null)
		{
			string toggleString = LanguageManager.GetString("MassiveGui_Toggle");
			// The four inversion items share one toggle label. Each flips a flag on hero.input and
			// saves the hero's input file.
			MassiveGuiPanelItem invertXAxisPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_InvertDPadXAxis"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_InvertDPadXAxis_Sentence"), null, inputOptionsCat, null);
			invertXAxisPanelItem.action = MassiveGuiPanelItemAction.InvertDPadXAxis;
			invertXAxisPanelItem.actionText = toggleString;
			invertXAxisPanelItem.mobileActionText = toggleString;

			MassiveGuiPanelItem invertYAxisPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_InvertDPadYAxis"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_InvertDPadYAxis_Sentence"), null, inputOptionsCat, null);
			invertYAxisPanelItem.action = MassiveGuiPanelItemAction.InvertDPadYAxis;
			invertYAxisPanelItem.actionText = toggleString;
			invertYAxisPanelItem.mobileActionText = toggleString;

			MassiveGuiPanelItem invertThumbstickXAxisPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_InvertThumbstickXAxis"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_InvertThumbstickXAxis_Sentence"), null, inputOptionsCat, null);
			invertThumbstickXAxisPanelItem.action = MassiveGuiPanelItemAction.InvertThumbstickXAxis;
			invertThumbstickXAxisPanelItem.actionText = toggleString;
			invertThumbstickXAxisPanelItem.mobileActionText = toggleString;

			MassiveGuiPanelItem invertThumbstickYAxisPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_InvertThumbstickYAxis"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_InvertThumbstickYAxis_Sentence"), null, inputOptionsCat, null);
			invertThumbstickYAxisPanelItem.action = MassiveGuiPanelItemAction.InvertThumbstickYAxis;
			invertThumbstickYAxisPanelItem.actionText = toggleString;
			invertThumbstickYAxisPanelItem.mobileActionText = toggleString;
		}

		StringBuilder bloodDescStr = new StringBuilder();
		bloodDescStr.Append(LanguageManager.GetString("MassiveGui_AllowBloodOrNot"));
		bloodDescStr.Append("\n\n");
		bloodDescStr.Append(LanguageManager.GetString("MassiveGui_IfEnabledBloodWillBeEmitted"));
		bloodDescStr.Append("\n\n");
		bloodDescStr.Append(LanguageManager.GetString("MassiveGui_IfDisabledNoBloodWillBeEmitted"));

		MassiveGuiPanelItem bloodPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_AllowBlood_Caps"), "#FFFFFF" , bloodDescStr.ToString(), null, settingsGameCat, null);
		bloodPanelItem.actionText = LanguageManager.GetString("MassiveGui_ToggleBlood");
		bloodPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ToggleBlood_Caps");
		bloodPanelItem.action = MassiveGuiPanelItemAction.ToggleAllowBlood;

		/* INVENTORY OPTIONS */
		string inventoryText = LanguageManager.GetString("MassiveGui_Inventory");
		inventoryCat = CreateCategory(inventoryText , inventoryText);
		inventoryCat.iconTexture = titleTextureInventory;
		// optionsCat exists by now, so the Options item on the main menu can finally be linked to
		// it.
		optionsItem.categoryToActivate = optionsCat;

		weaponsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Weapons_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_ViewYourWeapons_Period"), null, inventoryCat, null);
		weaponsPanelItem.actionText = LanguageManager.GetString("MassiveGui_ViewYourWeapons");
		weaponsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ViewYourWeapons_Caps");

		MassiveGuiPanelItem potionsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Potions_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_ViewYourPotions_Period") , null, inventoryCat, null);
		potionsPanelItem.actionText = LanguageManager.GetString("MassiveGui_ViewYourPotions");
		potionsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ViewYourPotions_Caps");

		shieldsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Shields_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_ViewYourShields_Period") , null, inventoryCat, null);
		shieldsPanelItem.actionText = LanguageManager.GetString("MassiveGui_ViewYourShields");
		shieldsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ViewYourShields_Caps");

		outfitsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Outfits_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_ViewYourOutfits_Period") , null, inventoryCat, null);
		outfitsPanelItem.actionText = LanguageManager.GetString("MassiveGui_ViewYourOutfits");
		outfitsPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ViewYourOutfits_Caps");

		headgearPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Headgear_Dots"), "#FFFFFF" , LanguageManager.GetString("MassiveGui_ViewYourHeadgear_Period") , null, inventoryCat, null);
		headgearPanelItem.actionText = LanguageManager.GetString("MassiveGui_ViewYourHeadgear");
		headgearPanelItem.mobileActionText = LanguageManager.GetString("MassiveGui_ViewYourHeadgear_Caps");

		// TRAITS/STATISTICS
		if (Screen.height > 480)
		{
			StringBuilder traitsDescStr = new StringBuilder();
			traitsDescStr.Append(LanguageManager.GetString("MassiveGui_TheseAreYourTraits"));
			traitsDescStr.Replace("%NEWLINE%" , "\n");
			traitsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Traits") , "#FFFFFF" , traitsDescStr.ToString() , null, inventoryCat, null);
			statsPanelItem = leftPanel.CreateItem(LanguageManager.GetString("MassiveGui_Statistics") , "#FFFFFF" , LanguageManager.GetString("MassiveGui_StatisticsForYourCurrentRun") , null, inventoryCat, null);

		}

		// WEAPON SUBCATEGORY
		string weaponsCatText = LanguageManager.GetString("MassiveGui_Weapons");
		// Each inventory subcategory hangs under inventoryCat and is opened by its matching item.
		// Only weapons and shields get icon textures, and UpdatePositions uses those to adjust the
		// title.
		weaponsCat = CreateCategory(weaponsCatText , weaponsCatText);
		weaponsCat.iconTexture = titleTextureWeapons;
		weaponsCat.parentCategory = inventoryCat;
		weaponsPanelItem.categoryToActivate = weaponsCat;

		// SHIELD SUBCATEGORY
		string shieldsCatText = LanguageManager.GetString("MassiveGui_Shields");
		shieldsCat = CreateCategory(shieldsCatText , shieldsCatText);
		shieldsCat.iconTexture = titleTextureShields;
		shieldsCat.parentCategory = inventoryCat;
		shieldsPanelItem.categoryToActivate = shieldsCat;

		// OUTFIT SUBCATEGORY
		string outfitCatText = LanguageManager.GetString("MassiveGui_Outfits");
		outfitCat = CreateCategory(outfitCatText , outfitCatText);
		outfitCat.parentCategory = inventoryCat;
		outfitsPanelItem.categoryToActivate = outfitCat;

		// HEADGEAR SUBCATEGORY
		string headgearCatText = LanguageManager.GetString("MassiveGui_Headgear");
		headgearCat = CreateCategory(headgearCatText , headgearCatText);
		headgearCat.parentCategory = inventoryCat;
		headgearPanelItem.categoryToActivate = headgearCat;

		// POTION SUBCATEGORY
		string potionsCatText = LanguageManager.GetString("MassiveGui_Potions");
		potionsCat = CreateCategory(potionsCatText , potionsCatText);
		potionsCat.parentCategory = inventoryCat;
		potionsPanelItem.categoryToActivate = potionsCat;
	}

	/// <summary>
	/// True on Android-tagged devices unless they also carry the IS_AMAZON_FIRE_TV tag, and on
	/// iOS-tagged devices while ScreenSizeInfo reports the screen has not been halved.
	/// </summary>
	public bool AllowVideoOptionsOnMobile()
	{
		if ((GameObject.FindWithTag("IS_ANDROID")!=null && GameObject.FindWithTag("IS_AMAZON_FIRE_TV")==null) ||
			(GameObject.FindWithTag("IS_IOS")!=null && !ScreenSizeInfo.mobileScreenHasBeenHalved))
			return true;
		return false;
	}

	/// <summary>
	/// Treats any screen whose height is at least 0.7 of its width as 4:3-like. 1024 by 768 gives
	/// 0.75 (true), 1920 by 1080 gives 0.5625 (false), 16:10 gives 0.625 (false), and any portrait
	/// screen is true.
	/// </summary>
	public static bool ScreenIsFourThree()
	{
		return (((float) Screen.height)/((float) Screen.width)) >= 0.7f;
	}

	/// <summary>
	/// Builds one item for an equippable or consumable object under cat, owned by goBelongsToHero.
	/// Title and description come from EquipmentAttributes if present, else from a Consumable, else
	/// the GameObject name and a placeholder. If cat's root category has a merchant, the item
	/// becomes a Purchase or Sell entry with a price line; otherwise it is an Equip entry. The
	/// rarity colour tints the title, and flavour text is appended to the description.
	/// </summary>
	public void CreatePanelItemForEquippableObject (GameObject go, MassiveGuiCategory cat, Hero goBelongsToHero)
	{
		Consumable cons = go.GetComponent<Consumable>();
		EquipmentAttributes ea = go.GetComponent<EquipmentAttributes>();

		string title = (ea!=null) ? ea.GetFinalName() : ((cons!=null) ? LanguageManager.GetString(cons.stringIDForName) : go.name);
		string desc = (ea!=null) ? ea.detailedDescription : ((cons!=null) ? cons.GetDescriptionForRightPanel() : "x_x");

		string buttonText = LanguageManager.GetString("MassiveGui_Equip");
		string buttonText2 = buttonText;
		MassiveGuiPanelItemAction actionToUse = MassiveGuiPanelItemAction.Equip;

		// The merchant is taken from the root of cat's parent chain, so nested categories under a
		// merchant's category also count as shop categories.
		Merchant merchant = cat.GetRootCategory().merchant;

		if (merchant!=null)
		{
			MerchantValue mv = go.GetComponent<MerchantValue>();
			// A MerchantValue is added if missing, so the Purchase and Sell handlers can always
			// read a stored coin value from the object.
			if (mv==null) mv = go.AddComponent<MerchantValue>();
			
			// Buying: mv.coins stores the base price for the merchant's type, while the shown
			// price adds the rarity surcharge. A rarity-5 item with a base of 1000 shows 2800
			// coins. Purchase adds the same surcharge again to mv.coins when charging.
			if (cat == merchant.merchantItemsCat)
			{
				mv.coins = Merchant.GetPurchasePriceOfObject(go, merchant.type);
				int originalMvCoins = mv.coins;
				int mvCoins = originalMvCoins + GetExtraCoinCostWhenBuyingSomething(ea);
				
				StringBuilder str = new StringBuilder();
				// Tiny-size spacer lines holding a non-breaking space put a visual gap before the
				// coloured price line.
				str.Append("<size=9>\n\u00A0");
				str.Append("\n</size><color="+Coin.fontColor+">");
				str.Append( LanguageManager.GetString("MassiveGui_PurchaseForXCoins_Caps") );
				str.Replace("%NUMBER%" , NumberHelper.NumberFormat(mvCoins));
				// In Russian, the template has a %RUSSIAN_COIN% token for the word "coin" in the
				// form that matches the number.
				if (LanguageManager.Global.currentLanguage == Language.Russian)
				{
					string rubleStr = LanguageManager.GetRussianCoinStringFromCoins(mvCoins);
					str.Replace("%RUSSIAN_COIN%" ,  rubleStr);
				}

				str.Append("</color>");
				string addedString = str.ToString();
				
				desc += addedString;
				
				// The button label uses the same price template without the spacer and colour
				// markup.
				StringBuilder extraCoin = new StringBuilder();
				extraCoin.Append( LanguageManager.GetString("MassiveGui_PurchaseForXCoins_Caps") );
				extraCoin.Replace( "%NUMBER%" , NumberHelper.NumberFormat(mvCoins) );
				if (LanguageManager.Global.currentLanguage == Language.Russian)
				{
					string rubleStr = LanguageManager.GetRussianCoinStringFromCoins(mvCoins);
					extraCoin.Replace("%RUSSIAN_COIN%" ,  rubleStr);
				}

				buttonText = extraCoin.ToString();

				buttonText2 = LanguageManager.GetString("MassiveGui_Purchase");
				actionToUse = MassiveGuiPanelItemAction.Purchase;
			}
			else if (cat == merchant.heroItemsCat)
			{
				// Selling: mv.coins is overwritten with the home price, and the shown offer is
				// that value times MerchantSellReduction, with the fraction cut off. A home price
				// of 253 shows 101.
				mv.coins = Merchant.GetPurchasePriceOfObject(go, MerchantType.Home);
				int mvCoins = (int) (mv.coins * MerchantSellReduction);
				
				StringBuilder str = new StringBuilder();
				str.Append("<size=9>\n\u00A0");
				str.Append("\n</size><color=%COLOR%>");
				
				str.Replace( "%COLOR%" , Coin.fontColor );
				
				StringBuilder lastPartOfStr = new StringBuilder();
				// Consumables are sold one at a time, so they get the "sell one" wording for both
				// the description and the mobile button.
				if (go.GetComponent<Consumable>()) lastPartOfStr.Append( LanguageManager.GetString("MassiveGui_SellOneForXCoins") );
				else lastPartOfStr.Append( LanguageManager.GetString("MassiveGui_SellForXCoins") );

				lastPartOfStr.Replace( "%NUMBER%" , NumberHelper.NumberFormat( mvCoins ) );
				if (LanguageManager.Global.currentLanguage == Language.Russian)
				{
					string rubleStr = LanguageManager.GetRussianCoinStringFromCoins(mvCoins);
					lastPartOfStr.Replace("%RUSSIAN_COIN%" ,  rubleStr);
				}
				
				str.Append( lastPartOfStr.ToString() );
				
				str.Append("</color>");
				
				string addedString = str.ToString();
				
				desc += addedString;
				
				buttonText = lastPartOfStr.ToString();
				buttonText2 = (go.GetComponent<Consumable>())? LanguageManager.GetString("MassiveGui_SellOne") : LanguageManager.GetString("MassiveGui_Sell");
				actionToUse = MassiveGuiPanelItemAction.Sell;
			}
		}

		if (go!=null)
		{
			InventoryItem invItem = go.GetComponent<InventoryItem>();
			RarityNames rn = go.GetComponent<RarityNames>();
			
			// Flavour text comes from InventoryItem if its flavourString is not empty, else from
			// RarityNames under the same rule. The text looked up is flavourStringID, not the
			// flavourString being tested.
			if (invItem!=null && invItem.flavourString!=string.Empty)
			{
				desc += "<size=15>\n\u00A0\n<color="+flavourStringColor+">" + LanguageManager.GetString(invItem.flavourStringID) + "</color></size>";
			}
			else if (rn!=null && rn.flavourString!=string.Empty)
			{
				desc += "<size=15>\n\u00A0\n<color="+flavourStringColor+">" + LanguageManager.GetString(rn.flavourStringID) + "</color></size>";
			}
		}

		// Equipment titles are tinted by rarity; objects without EquipmentAttributes get white.
		string defaultText = (ea != null) ? EquipmentAttributes.GetRarityHexColorFromInt(ea.rarity) : "#FFFFFF";

		MassiveGuiPanelItem actionPanelItem = leftPanel.CreateItem(title , defaultText , desc, go, cat, goBelongsToHero );
		actionPanelItem.actionText = buttonText;
		actionPanelItem.mobileActionText = buttonText2;
		actionPanelItem.action = actionToUse;
		// Equipment descriptions use wider line spacing, and ResizeForEquipment sizes the item for
		// that layout.
		actionPanelItem.descriptionLineSpacing = 1.25f;
		actionPanelItem.ResizeForEquipment();
	}

	/// <summary>
	/// Shop surcharge by rarity, equal to 200 times (rarity - 2) squared: rarity 3 to 7 add 200,
	/// 800, 1800, 3200 and 5000 coins. Any other rarity, or a null argument, adds nothing.
	/// </summary>
	public static int GetExtraCoinCostWhenBuyingSomething (EquipmentAttributes ea)
	{
		int extraCost = 0;
		if (ea!=null)
		{
			switch (ea.rarity)
			{
			case 3:
			{
				extraCost = 200;
				break;
			}
			case 4:
			{
				extraCost = 800;
				break;
			}
			case 5:
			{
				extraCost = 1800;
				break;
			}
			case 6:
			{
				extraCost = 3200;
				break;
			}
			case 7:
			{
				extraCost = 5000;
				break;
			}
			}
		}
		return extraCost;
	}

	/// <summary>
	/// Rebuilds the weapons list from scratch: old items are destroyed, then one item is created
	/// for each non-null inventory entry that has a Weapon2 component and is not tagged FlagBanner.
	/// The parent label is then reset to its plain text.
	/// </summary>
	public void UpdateWeaponItems()
	{
		weaponsCat.DestroyPanelItems();
		foreach(InventoryItem ii in hero.inventory.items)
		{
			if (ii!=null && ii.gameObject.tag != "FlagBanner" && ii.GetComponent<Weapon2>()!=null)
				CreatePanelItemForEquippableObject(ii.gameObject, weaponsCat, hero);
		}
		weaponsPanelItem.SetText(LanguageManager.GetString("MassiveGui_Weapons_Dots") , "#FFFFFF");
	}

	/// <summary>
	/// Same rebuild for outfits, taken from hero.em.outfits instead of the general inventory.
	/// </summary>
	public void UpdateOutfitItems()
	{
		outfitCat.DestroyPanelItems();
		foreach(Outfit o in hero.em.outfits)
		{
			if (o!=null)
				CreatePanelItemForEquippableObject(o.gameObject, outfitCat, hero);
		}
		outfitsPanelItem.SetText( LanguageManager.GetString("MassiveGui_Outfits_Dots") , "#FFFFFF");
	}

	/// <summary>
	/// Same rebuild for headgear from hero.em.hats.
	/// </summary>
	public void UpdateHeadgearItems()
	{
		headgearCat.DestroyPanelItems();
		foreach(Hat o in hero.em.hats)
		{
			if (o!=null)
				CreatePanelItemForEquippableObject(o.gameObject, headgearCat, hero);
		}
		headgearPanelItem.SetText( LanguageManager.GetString("MassiveGui_Headgear_Dots") , "#FFFFFF");
	}

	/// <summary>
	/// Same rebuild for shields from hero.em.shields.
	/// </summary>
	public void UpdateShieldItems()
	{
		shieldsCat.DestroyPanelItems();
		foreach(Shield s in hero.em.shields)
		{
			if (s!=null)
				CreatePanelItemForEquippableObject(s.gameObject, shieldsCat, hero);
		}
		shieldsPanelItem.SetText( LanguageManager.GetString("MassiveGui_Shields_Dots") , "#FFFFFF");
	}

	/// <summary>
	/// Potions are inventory entries with a Consumable component. Unlike the other rebuilds, this
	/// one does not reset the parent item's label.
	/// </summary>
	public void UpdatePotionItems()
	{
		potionsCat.DestroyPanelItems();
		foreach(InventoryItem ii in hero.inventory.items)
		{
			if (ii!=null && ii.GetComponent<Consumable>()!=null)
				CreatePanelItemForEquippableObject(ii.gameObject, potionsCat, hero);
		}
	}
	
	/// <summary>
	/// Instantiates categoryPrefab as an inactive child of categoriesContainer at local zero, names
	/// it, gives it a reference to this menu and records it in categories. Callers set
	/// parentCategory themselves; a category without one has no parent link in this code.
	/// </summary>
	public MassiveGuiCategory CreateCategory(string newName , string breadcrumbName)
	{
		MassiveGuiCategory r = Instantiate(categoryPrefab).GetComponent<MassiveGuiCategory>();
		r.gameObject.SetActive(false);
		r.name = newName;
		r.massiveGui = GetComponent<MassiveGui>();
		categories.Add(r);
		// Only the very first category created becomes current automatically. Later ones wait for
		// SetAsCurrentCategory.
		if (categories.Count==1) currentCategory = r;
		r.transform.parent = categoriesContainer.transform;
		r.transform.localPosition = Vector3.zero;
		r.categoryName = newName;
		r.breadcrumbName = breadcrumbName;
		return r;
	}

	/// <summary>
	/// Writes the key-hint line into actions. If the selected item has action text, the first line
	/// is "[key] action" in the coin colour, followed by a navigation line "[Up/Down/Back]
	/// Navigate". Only the key names vary, based on the hero's input type and whether touch
	/// controls exist.
	/// </summary>
	public void UpdateActionsText ()
	{
		if (hero.ui)
		{
			bool heroIsNotUsingKeyboard = (hero.GetPlayerInputType () != LocalCoopSetupInputType.Keyboard);

			actions.text = string.Empty;
				if (currentCategory.selectedItem!=null && currentCategory.selectedItem.actionText!=string.Empty)
				{
					string confirmKey = null;
					// Without touch controls, the volume and decal items show "Left/Right" as
					// their key, because Update adjusts those items with left and right.
					if ((hero.mobileButtonArea==null) && (currentCategory.selectedItem==musicPanelItem || currentCategory.selectedItem==soundEffectsPanelItem || currentCategory.selectedItem==decalLimitPanelItem))
					{
						StringBuilder sb	 =	new StringBuilder ();
						sb.Append(LanguageManager.GetString("MassiveGui_Left"));
						sb.		Append	("/");
						sb.		Append	(LanguageManager.GetString("MassiveGui_Right"));
						confirmKey = sb.		ToString ();
					}
					else
					if (heroIsNotUsingKeyboard)
						confirmKey = hero.input.confirm.GetDisplayName (hero);
					else
					{
						// A keyboard player with touch controls sees a localised "Confirm" instead
						// of a key name; otherwise the interact binding's display name is shown.
						if (hero.mobileButtonArea!=null)
							confirmKey = LanguageManager.GetString("MassiveGui_Confirm");
						else confirmKey = hero.input.interact.GetDisplayName (hero);
					}
					actions.text += "["+confirmKey+"] <color="+Coin.fontColor+">"+currentCategory.selectedItem.actionText+"</color>\n";
				}
			string backKey = null;
			if (heroIsNotUsingKeyboard)
				backKey = hero.input.goBack.GetDisplayName (hero);
			else
			{
				if (hero.mobileButtonArea!=null)
					backKey = LanguageManager.GetString("MassiveGui_Back");
				else backKey = LanguageManager.GetString("MassiveGui_Esc");
			}
			StringBuilder ss = new StringBuilder ();
			// The trailing run of non-breaking spaces pads the navigation line so it keeps its
			// width when text is laid out.
			ss.Append ("[%UP%/%DOWN%/%CANCEL%] <color=#00deff>%NAVIGATE%</color>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0");
			ss.Replace ("%UP%" , LanguageManager.GetString("MassiveGui_Up"));
			ss.Replace ("%DOWN%" , LanguageManager.GetString("MassiveGui_Down"));
			ss.Replace ("%CANCEL%" , backKey);
			ss.Replace ("%NAVIGATE%" , LanguageManager.GetString("MassiveGui_Navigate"));
			actions.text += ss.ToString ();
		}
	}

	/// <summary>
	/// True when InControl reports at least one input device. Each read also writes a log line.
	/// </summary>
	private bool AControllerIsConnected
	{
		get
		{
			bool controllerIsConnected = InControl.InputManager.Devices.Count > 0;
			Debug.Log("A controller is connected: " + controllerIsConnected);
			return controllerIsConnected;
		}
	}

	private void DisplayNoControllerDetectedAlert(Hero hero)
	{
		alert.ShowAlert(LanguageManager.GetString("MassiveGui_NoControllerConnected"), AlertColor.Red, hero);
	}

	/// <summary>
	/// Runs every frame while the menu is active. It first advances any slide animation and re-lays
	/// out the frame, then stops early during a challenge transition. Otherwise it turns raw keys
	/// and hero actions into up, down, left, right and confirm. Navigation wraps around the current
	/// category's items; left and right adjust the volume and decal items; confirm runs the
	/// selected item's action, adjusts one of those items, or opens its target category. It ends by
	/// refreshing the right panel's details.
	/// </summary>
	public void Update ()
	{
		if (slidingUp)
		{
			Vector3 newPos = transform.position;
			// Y eases from -1 to 0. GUITexture and GUIText positions are in viewport units, so -1
			// places the whole menu one screen height below view.
			newPos.y = Mathf.SmoothStep (-1, 0, sshSlide.GetPercentage());
			transform.position = newPos;
			if (sshSlide.IsDone())
			{
				slidingUp = false;
			}
		}
		else if (slidingDown)
		{
			Vector3 newPos = transform.position;
			newPos.y = Mathf.SmoothStep (0, -1, sshSlide.GetPercentage());
			transform.position = newPos;
			if (sshSlide.IsDone())
			{
				slidingDown = false;

				// Remove alerts
				if (alert.gameObject.activeSelf)
				{
					alert.gameObject.SetActive(false);
				}

				if (hero.mobileButtonArea && SettingsManager.Global.savedSettings.mobileMovementTouchType == MobileMovementTouchType.Static)
				{
					hero.mobileButtonArea.movementArea.movementTrianglesStatic.gameObject.SetActive(true);
				}

				gameObject.SetActive(false);
			}
		}
		UpdatePositions ();
		// -10 is a sentinel meaning "no move this frame". It lies outside every real index,
		// including the -1 that IndexOf gives when nothing is selected.
		int targetIndex = -10;
		int currentIndex = currentCategory.items.IndexOf (currentCategory.selectedItem);
		bool goingUp = false;
		bool goingDown = false;
		// Repeat interval in seconds for a held direction. A fresh press stamps lastTimeMoved 0.18
		// s ahead, so the first repeat comes about 0.26 s after the press and later repeats about
		// every 0.08 s, as far as frame timing allows.
		float holdMultiplier = 0.08f;
		
		ChallengeManager cm = ChallengeManager.Get ();
		// Returning here skips input and the right-panel refresh, while the layout above has
		// already been updated for this frame.
		if (cm.transitioningIntoChallenge) return;
		
		// Confirm counts from the hero's Confirm action (not during a slide-down), from the Return
		// key (at any time), or from Interact when the hero is on keyboard.
		bool enterShouldBeProcessed = (!slidingDown && HeroInput.GetActionDown (MimAction.Confirm , hero)) || (Input.GetKeyDown(Game.GetReturnKeyCode())) || (hero.GetPlayerInputType () == LocalCoopSetupInputType.Keyboard && HeroInput.GetActionDown (MimAction.Interact, hero));
		// Because && binds tighter than ||, slidingDown gates only the keyboard key checks in
		// these flags; the hero action checks count even during a slide-down.
		bool upWasPressed = !slidingDown && ((Input.GetKeyDown (KeyCode.W)) || (Input.GetKeyDown (KeyCode.UpArrow))) || (HeroInput.GetActionDown (MimAction.MoveUp, hero)) || (HeroInput.GetActionDown (MimAction.PrevItem, hero));
		bool upIsPressed = !slidingDown && ((Input.GetKey (KeyCode.W)) || (Input.GetKey (KeyCode.UpArrow))) || (HeroInput.GetAction (MimAction.MoveUp, hero)) || (HeroInput.GetAction (MimAction.PrevItem, hero));
		bool rightWasPressed = !slidingDown && ((Input.GetKeyDown (KeyCode.D)) || (Input.GetKeyDown (KeyCode.RightArrow))) || (HeroInput.GetActionDown (MimAction.MoveRight, hero)) || (hero.inputAxisHelper.dpadRight_getKeyDown);
		bool downWasPressed = !slidingDown && ((Input.GetKeyDown (KeyCode.S)) || (Input.GetKeyDown (KeyCode.DownArrow))) || (HeroInput.GetActionDown (MimAction.MoveDown, hero)) || (HeroInput.GetActionDown (MimAction.NextItem, hero));
		bool downIsPressed = !slidingDown && ((Input.GetKey (KeyCode.S)) || (Input.GetKey (KeyCode.DownArrow))) || (HeroInput.GetAction (MimAction.MoveDown, hero)) || (HeroInput.GetAction (MimAction.NextItem, hero));
		bool leftWasPressed = !slidingDown && ((Input.GetKeyDown (KeyCode.A)) || (Input.GetKeyDown (KeyCode.LeftArrow))) || (HeroInput.GetActionDown (MimAction.MoveLeft, hero)) || (hero.inputAxisHelper.dpadLeft_getKeyDown);
		// Only one direction is handled per frame, checked in order: up press, up held, down
		// press, down held.
		if (upWasPressed)
		{
			// Keyboard players always get their press. Other input must wait keyDownTimeLimit
			// seconds after the last counted press, which filters repeated down-events from one
			// gamepad press.
			if (hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard || Time.realtimeSinceStartup >= timeLastPressedKeyDown + keyDownTimeLimit)
			{
				timeLastPressedKeyDown = Time.realtimeSinceStartup;
				goingUp = true;
				lastTimeMovedUp = Time.realtimeSinceStartup + holdMultiplier*2.25f;
			}
		}
		else if (upIsPressed)
		{
			if (Time.realtimeSinceStartup >= lastTimeMovedUp+holdMultiplier) {
				goingUp = true;
				lastTimeMovedUp = Time.realtimeSinceStartup;
			}
		}
		else if (downWasPressed)
		{
			if (hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard || Time.realtimeSinceStartup >= timeLastPressedKeyDown + keyDownTimeLimit)
			{
				timeLastPressedKeyDown = Time.realtimeSinceStartup;
				goingDown = true;
				lastTimeMovedDown = Time.realtimeSinceStartup + holdMultiplier*2.25f;
			}
		}
		else if (downIsPressed)
		{
			if (Time.realtimeSinceStartup >= lastTimeMovedDown+holdMultiplier) {
				goingDown = true;
				lastTimeMovedDown = Time.realtimeSinceStartup;
			}
		}
		
		// While the developer console is open, no navigation, adjustment or action runs; only the
		// right-panel refresh at the end still happens.
		if (!hero.ui.devConsole.IsOpen())
		{
			if (goingUp) {
				targetIndex = currentIndex - 1;
				// Moving up from the first item wraps to the last one, and moving down from the
				// last wraps to index 0.
				if (targetIndex == -1) {
					targetIndex = currentCategory.items.Count - 1;
				}
			} else if (goingDown) {
				targetIndex = currentIndex + 1;
				if (targetIndex == currentCategory.items.Count) {
					targetIndex = 0;
				}
			}
		
			else if (leftWasPressed) {
				if (currentCategory.selectedItem == musicPanelItem) {
					hero.ui.vm.LowerMusicLevel();
				}
				else if (currentCategory.selectedItem == soundEffectsPanelItem) {
					hero.ui.vm.LowerSfxLevel();
				}
				else if (currentCategory.selectedItem == decalLimitPanelItem) {
					// The decal limit is kept as notches in PlayerPrefs, and the level creator's
					// limit is notches times 50 (4 notches give 200). Left stops at 0 and plays
					// the select sound only when a step actually happened.
					int notches = PlayerPrefs.GetInt("DecalLimitNotches");
					if (notches > 0) {
						notches--;
						PlayerPrefs.SetInt("DecalLimitNotches" , notches);
						PlayerPrefsManager.SavePlayerPrefs();
						hero.levelCreator.decalLimit = notches * 50;
						
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					}
				}
			}
			else if (rightWasPressed) {
				if (currentCategory.selectedItem == musicPanelItem) {
					hero.ui.vm.RaiseMusicLevel();
				}
				else if (currentCategory.selectedItem == soundEffectsPanelItem) {
					hero.ui.vm.RaiseSfxLevel();
				}
				else if (currentCategory.selectedItem == decalLimitPanelItem) {
					int notches = PlayerPrefs.GetInt("DecalLimitNotches");
					// Right is capped at Game.MaxDecalNotches. Confirm, further down, cycles
					// separately and wraps at 10.
					if (notches < Game.MaxDecalNotches) {
						notches++;
						PlayerPrefs.SetInt("DecalLimitNotches" , notches);
						PlayerPrefsManager.SavePlayerPrefs();
						hero.levelCreator.decalLimit = notches * 50;
						
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					}
				}
			}
			else if (enterShouldBeProcessed && currentCategory.selectedItem != null && currentCategory.selectedItem.action != MassiveGuiPanelItemAction.Empty) {
				MassiveGuiPanelItemAction act = currentCategory.selectedItem.action;
				switch (act) {
				case MassiveGuiPanelItemAction.Resume:
					SlideDownAndResumeGame();
					break;
				case MassiveGuiPanelItemAction.ToggleLockCursorToWindow:
				{
					// Flips the saved cursor-lock setting, applies it at once through
					// CursorManager, and saves settings.
					if (SettingsManager.Global.savedSettings.lockCursorToWindow) {
						SettingsManager.Global.savedSettings.lockCursorToWindow = false;
						CursorManager.LockCursorToWindow(false);
					}
					else {
						SettingsManager.Global.savedSettings.lockCursorToWindow = true;
						CursorManager.LockCursorToWindow(true);
					}
					SettingsManager.Global.SaveSettings();
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				// Saves settings, reloads the named scene, and resets time scale so the reloaded
				// scene does not start paused.
				case MassiveGuiPanelItemAction.RestartTallowmere:
				{
					SettingsManager.Global.SaveSettings();
					Application.LoadLevel("Dungeon-Day14");
					Time.timeScale = 1;
					break;
				}
				case MassiveGuiPanelItemAction.SetLanguage:
				{
					// The language is saved and loaded into the dictionary, challenge strings are
					// re-fetched, and the scene is reloaded with time scale reset, so the whole UI
					// is rebuilt in the new language.
					SettingsManager.Global.savedSettings.language = (currentCategory.selectedItem.languageToUse);
					LanguageManager.Global.LoadLanguageIntoDictionary(currentCategory.selectedItem.languageToUse , false);

					StringBuilder str = new StringBuilder();
					str.Append(LanguageManager.GetString("Language_LanguageSet"));
					str.Append("\n");
					str.Append(LanguageManager.GetString("Language_RestartToFullyApply"));

					SettingsManager.Global.SaveSettings();

					ChallengeManager.Get().ReapplyLanguageStrings();

					Time.timeScale = 1;
					Application.LoadLevel("Dungeon-Day14");
				}
					break;
				case MassiveGuiPanelItemAction.ChangeMobileMovementType:
					{
						// Switches between Slider and Static movement and shows which one is on.
						// MobileMovementArea.Global is notified before the new type is written to
						// savedSettings at the end of this block.
						MobileMovementTouchType movementType = SettingsManager.Global.savedSettings.mobileMovementTouchType;
						if (movementType == MobileMovementTouchType.Slider)
						{
							movementType = MobileMovementTouchType.Static;
							hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
							alert.ShowAlert(LanguageManager.GetString("MassiveGui_StaticMovementEnabled_Caps"), AlertColor.Green, hero);
						}
						else if (movementType == MobileMovementTouchType.Static)
						{
							movementType = MobileMovementTouchType.Slider;
							hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
							alert.ShowAlert(LanguageManager.GetString("MassiveGui_SliderMovementEnabled_Caps"), AlertColor.Green, hero);
						}

						if (MobileMovementArea.Global)
						{
							MobileMovementArea.Global.OnMovementTypeChanged();
						}

						SettingsManager.Global.savedSettings.mobileMovementTouchType = movementType;
						SettingsManager.Global.SaveSettings();
					}
					break;
				// Developer shortcuts: each calls a DevConsole.Global method or sets
				// forceItemRarity, then shows a fixed English confirmation.
				case MassiveGuiPanelItemAction.SetMonsterDensity:
				{
					DevConsole.Global.SetMonsterDensity(currentCategory.selectedItem.setMonsterDensity);
					alert.ShowAlert("Monster Density: "+currentCategory.selectedItem.setMonsterDensity, AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SetRoomCTF:
				{
					DevConsole.Global.SetRoomCTF();
					alert.ShowAlert("Set Room CTF", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SetRoomZaeries:
				{
					DevConsole.Global.SetRoomZaeries();
					alert.ShowAlert("Set Room Zaeries", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.MaxHealthUp:
				{
					DevConsole.Global.MaxHealthUp();
					alert.ShowAlert("Max Health Up", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.MaxSouls:
				{
					DevConsole.Global.MaxSouls();
					alert.ShowAlert("Max Souls", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SpawnChestWithClub:
				{
					DevConsole.Global.SpawnChestWithClub();
					alert.ShowAlert("Spawn Chest With Club", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SpawnChestWithAxe:
				{
					DevConsole.Global.SpawnChestWithAxe();
					alert.ShowAlert("Spawn Chest With Axe", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SpawnChestWithShield:
				{
					DevConsole.Global.SpawnChestWithShield();
					alert.ShowAlert("Spawn Chest With Shield", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SpawnChestWithOutfit:
				{
					DevConsole.Global.SpawnChestWithOutfit();
					alert.ShowAlert("Spawn Chest With Outfit", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SpawnChestWithHeadgear:
				{
					DevConsole.Global.SpawnChestWithHeadgear();
					alert.ShowAlert("Spawn Chest With Headgear", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.GiveAllWeapons:
				{
					DevConsole.Global.GiveAllWeapons();
					alert.ShowAlert("Give All Weapons", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SetRoomJazza:
				{
					DevConsole.Global.SetRoomJazza();
					alert.ShowAlert("Set Room Jazza", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SetRoomHydra:
				{
					DevConsole.Global.SetRoomHydra();
					alert.ShowAlert("Set Room Hydra", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SetRoomKidnapping:
				{
					DevConsole.Global.SetRoomKidnapping(hero);
					alert.ShowAlert("Set Room Kidnapping", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.ForceItemRarity3:
				{
					DevConsole.Global.forceItemRarity = 3;
					alert.ShowAlert("Item rarity set to 3", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.ForceItemRarity4:
				{
					DevConsole.Global.forceItemRarity = 4;
					alert.ShowAlert("Item rarity set to 4", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.ForceItemRarity5:
				{
					DevConsole.Global.forceItemRarity = 5;
					alert.ShowAlert("Item rarity set to 5", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.ForceItemRarity6:
				{
					DevConsole.Global.forceItemRarity = 6;
					alert.ShowAlert("Item rarity set to 6", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.ForceItemRarity7:
				{
					DevConsole.Global.forceItemRarity = 7;
					alert.ShowAlert("Item rarity set to 7", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.SkipRoom:
				{
					DevConsole.Global.SkipRoom();
					alert.ShowAlert("Ready to skip", AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.ToggleAllowBlood:
				{
					// Flips the saved blood setting, confirms with a localised alert, saves
					// settings and plays the select sound.
					if (SettingsManager.Global.savedSettings.allowBlood) {
						SettingsManager.Global.savedSettings.allowBlood = false;
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_BloodDISABLED"), AlertColor.Green, hero);
					}
					else {
						SettingsManager.Global.savedSettings.allowBlood = true;
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_BloodENABLED"), AlertColor.Green, hero);
					}
					SettingsManager.Global.SaveSettings();
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.ToggleScorchMarks:
				{
					// The preference is read as 1 or not-1 and flipped, with a matching alert. If
					// the key were missing, pref stays 1 and no alert is shown, though Init writes
					// the key beforehand.
					int pref = 1;
					if (PlayerPrefs.HasKey("AllowScorchMarks")) {
						if (PlayerPrefs.GetInt("AllowScorchMarks")==1)
						{
							pref = 0;
							alert.ShowAlert(LanguageManager.GetString("MassiveGui_ScorchMarksOFF"), AlertColor.Green, hero);
						}
						else
						{
							pref = 1;
							alert.ShowAlert(LanguageManager.GetString("MassiveGui_ScorchMarksON"), AlertColor.Green, hero);
						}
					}
					PlayerPrefs.SetInt("AllowScorchMarks" , pref);
					PlayerPrefsManager.SavePlayerPrefs();
					
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.WiiUSaveGame:
					break;
				case MassiveGuiPanelItemAction.SetTargetFps_NegativeOne: {
					// -1 is passed as the "maximum" target; the 30 and 60 cases pass those rates
					// directly.
					FpsManager.SetTargetFps(-1);
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.SetTargetFps_Thirty: {
					FpsManager.SetTargetFps(30);
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.SetTargetFps_Sixty: {
					FpsManager.SetTargetFps(60);
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.ToggleFpsCounter: {
					FpsManager.Global.ToggleFpsCounter();
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.ToggleXInput: {
					// The message reads the preference after DevHelper toggles it, so it reports
					// the new state and asks for a restart to apply it.
					DevHelper.ToggleXInputPlayerPref();
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);

					StringBuilder strb = new StringBuilder();
					if (PlayerPrefs.GetInt("EnableXInput")== 1)
					{
						strb.Append(LanguageManager.GetString("MassiveGui_XInputENABLED"));
					}
					else
					{
						strb.Append(LanguageManager.GetString("MassiveGui_XInputDISABLED"));
					}
					strb.Append("\n");
					strb.Append(LanguageManager.GetString("MassiveGui_RestartTallowmereToApply"));
					alert.ShowAlert(strb.ToString(), AlertColor.Green, hero);
					break;
				}
				case MassiveGuiPanelItemAction.RepositionMobileButtons: {
					// Switches the MobileInputTypeHandler to touch-screen mode, shows the button
					// position editor and closes the menu. SlideUp hides that editor again the
					// next time the menu opens.
					GameObject.FindWithTag("MobileInputTypeHandler").GetComponent<MobileInputTypeHandler>().ActivateTouchScreen();
					hero.mobileButtonArea.mobileButtonPositionEditor.gameObject.SetActive(true);
					SlideDown();
					break;
				}
				case MassiveGuiPanelItemAction.StartChallenge: {
					// Setting transitioningIntoChallenge makes Update return early from now on. A
					// persistent QUICK_RESTART object with a QuickRestart component (kittensToKill
					// 0) is left for the next scene, the challenge is recorded, and LoadNewLevel
					// is invoked once the black overlay has had its full duration to cover the
					// screen.
					ChallengeManager.Get().transitioningIntoChallenge = true;
					GameObject quickRestartObj = new GameObject();
					quickRestartObj.name = "QUICK_RESTART";
					quickRestartObj.tag = "QUICK_RESTART";
					GameObject.DontDestroyOnLoad(quickRestartObj);
					QuickRestart qr = quickRestartObj.AddComponent<QuickRestart>();
					qr.kittensToKill = 0;
					ChallengeManager.Get().SetCurrentChallenge(currentCategory.selectedItem.challenge);
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					if (hero.ui!=null) hero.ui.bigBlackScreenOverlay.ShowOverlay();
					hero.levelCreator.Invoke("LoadNewLevel" , BigBlackScreenOverlay.duration);
					break;
				}
				case MassiveGuiPanelItemAction.InvertDPadXAxis:
				{
					// Each inversion flips one flag on hero.input and writes the hero's input file
					// at once, so the change persists.
					hero.input.invertDPadXAxis = !hero.input.invertDPadXAxis;
					HeroInput.SaveInputToFile(hero);
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.InvertDPadYAxis:
				{
					hero.input.invertDPadYAxis = !hero.input.invertDPadYAxis;
					HeroInput.SaveInputToFile(hero);
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.InvertThumbstickXAxis:
				{
					hero.input.invertThumbstickXAxis = !hero.input.invertThumbstickXAxis;
					HeroInput.SaveInputToFile(hero);
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.InvertThumbstickYAxis:
				{
					hero.input.invertThumbstickYAxis = !hero.input.invertThumbstickYAxis;
					HeroInput.SaveInputToFile(hero);
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.ReassignController:
				{
					// A negative index means this menu's own hero; otherwise the hero at that
					// index in gameInfo.heroes is reassigned. The prompt shows index + 1 as the
					// player number.
					if (currentCategory.selectedItem.heroIndexForControllerAssignment < 0) {
						hero.ui.inputDeviceReassigner.hero = hero;
					} else {
						hero.ui.inputDeviceReassigner.hero = hero.ui.gameInfo.heroes[currentCategory.selectedItem.heroIndexForControllerAssignment];
					}

					StringBuilder str = new StringBuilder();
					str.Append(LanguageManager.GetString("MassiveGui_PlayerXPressAnyButtonOnTheController"));
					str.Replace("%NUMBER%" , (currentCategory.selectedItem.heroIndexForControllerAssignment+1).ToString());

					hero.ui.inputDeviceReassigner.text.text = str.ToString();

					hero.ui.inputDeviceReassigner.gameObject.SetActive(true);
					
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					
					SlideDown();
					
					// Time scale 0 freezes gameplay while the reassigner waits for a button. The
					// slide-down still completes because sshSlide runs on real time.
					Time.timeScale = 0f;
					break;
				}
				case MassiveGuiPanelItemAction.AllowVibration: {
					// The vibration key is per hero position, such as "Hero0_AllowVibration" for
					// the first hero. A stored 1 becomes 0, and anything else, including a missing
					// key read as 0, becomes 1.
					int controllerIndex = hero.ui.gameInfo.heroes.IndexOf(hero);
					int valueToSet = PlayerPrefs.GetInt("Hero"+controllerIndex+"_AllowVibration");
					if (valueToSet==1)
						PlayerPrefs.SetInt("Hero"+controllerIndex+"_AllowVibration",0);
					else PlayerPrefs.SetInt("Hero"+controllerIndex+"_AllowVibration",1);
					PlayerPrefsManager.SavePlayerPrefs();
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					
					break;
				}
				case MassiveGuiPanelItemAction.SetAntiAliasing: {
					// Applies the sample count at once and stores it under AntiAliasingAmount.
					QualitySettings.antiAliasing = (int) currentCategory.selectedItem.antiAliasingAmount;
					PlayerPrefs.SetInt("AntiAliasingAmount",currentCategory.selectedItem.antiAliasingAmount);
					PlayerPrefsManager.SavePlayerPrefs();
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.ResetIosAchievements: {
					break;
				}
				case MassiveGuiPanelItemAction.ToggleUpDownNavigatesWeaponWheel: {
					// This preference uses 1 and -1. A missing key reads as 0 and so turns into 1.
					if (PlayerPrefs.GetInt("UpDownNavigatesWeaponWheel")==1) {
						PlayerPrefs.SetInt("UpDownNavigatesWeaponWheel",-1);
					}
					else {
						PlayerPrefs.SetInt("UpDownNavigatesWeaponWheel",1);
					}
					PlayerPrefsManager.SavePlayerPrefs();
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.ToggleAutomaticControllerInputSelection: {
					// Same 1 and -1 toggle, through the AutomaticDeviceSelectionManager property
					// instead of PlayerPrefs directly.
					if (AutomaticDeviceSelectionManager.Global.SettingValue == 1)
					{
						AutomaticDeviceSelectionManager.Global.SettingValue = -1;
					}
					else
					{
						AutomaticDeviceSelectionManager.Global.SettingValue = 1;
					}
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);

					break;
				}
				case MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff: {
					// Another 1 and -1 toggle; an unset preference reads as 0 and becomes 1.
					int val = PlayerPrefs.GetInt("AutoEquipBetterLoot");
					if (val==1)
					{
						PlayerPrefs.SetInt("AutoEquipBetterLoot",-1);
					}
					else
					{
						PlayerPrefs.SetInt("AutoEquipBetterLoot",1);
					}
					PlayerPrefsManager.SavePlayerPrefs();
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.SelectAttributeForItemComparison: {
					// The chosen attribute is stored as its enum's integer value, so that enum's
					// numbering must stay stable for saved choices to keep their meaning.
					PlayerPrefs.SetInt("ChosenItemComparisonAttributeType",((int) currentCategory.selectedItem.autoEquip_EquipmentAttributeType));
					PlayerPrefsManager.SavePlayerPrefs();
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					break;
				}
				case MassiveGuiPanelItemAction.ChangeFontSize: {
					hero.ui.fontSizeHelper.IncrementFontSize();
					break;
				}
				case MassiveGuiPanelItemAction.ShowSteamLeaderboards: {
					// The leaderboard page is opened by sending an OpenURL message to the object
					// tagged SteamOverlayHelper. If steamManager is missing, a red alert is shown
					// instead.
					if (hero.ui.steamManager!=null) {
						GameObject sohObj = GameObject.FindWithTag("SteamOverlayHelper");
						sohObj.SendMessage("OpenURL", "http://steamcommunity.com/stats/STEAM_APP_ID/leaderboards/LEADERBOARD_ID");
					}
					else
					{
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_ErrorNotLoggedIntoSteam"), AlertColor.Red, hero);
					}
					break;
				}
				case MassiveGuiPanelItemAction.ShowIosLeaderboards: {
					break;
				}
				case MassiveGuiPanelItemAction.ShowIosAchievements: {
					break;
				}
				case MassiveGuiPanelItemAction.UseKeyboard: {
					// player.number is 1-based, hence the -1 index. In single-player, switching to
					// keyboard from another device also sets automatic device selection to -1.
					if (hero.ui.gameInfo.heroes.Count == 1 &&
					    hero.ui.gameInfo.PlayerInputTypes[hero.player.number-1] != LocalCoopSetupInputType.Keyboard)
					{
						AutomaticDeviceSelectionManager.Global.SettingValue = -1;
					}
					
					hero.ui.gameInfo.PlayerInputTypes[hero.player.number-1] = LocalCoopSetupInputType.Keyboard;
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					hero.interactionText.UpdateButtonMaterial(hero);

					HeroInput.SaveInputToFile(hero);
					break;
				}
				case MassiveGuiPanelItemAction.UseXboxGamepad: {

					// Gamepad types are saved only when InControl sees a connected device;
					// otherwise a red alert is shown and the stored input type stays as it was.
					if (AControllerIsConnected)
					{
						hero.ui.gameInfo.PlayerInputTypes[hero.player.number-1] = LocalCoopSetupInputType.Xbox;
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						hero.interactionText.UpdateButtonMaterial(hero);

						HeroInput.SaveInputToFile(hero);
					}
					else
					{
						DisplayNoControllerDetectedAlert(hero);
					}
					break;
				}
				case MassiveGuiPanelItemAction.UsePlayStationGamepad: {


					if (AControllerIsConnected)
					{
						hero.ui.gameInfo.PlayerInputTypes[hero.player.number-1] = LocalCoopSetupInputType.PlayStation;
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						hero.interactionText.UpdateButtonMaterial(hero);

						HeroInput.SaveInputToFile(hero);
					}
					else
					{
						DisplayNoControllerDetectedAlert(hero);
					}
					break;
				}
				case MassiveGuiPanelItemAction.ShowPlayerColumns: {
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					hero.ui.playerColumnManager.ShowColumns(hero);
					SlideDown();
					break;
				}
				case MassiveGuiPanelItemAction.CreateNewLocalCoopGame: {
					// Any keyboard co-op marker is removed, so the co-op scene starts as plain
					// local co-op. With more than one hero and cheat lines hidden, the saved game
					// for that player count is deleted before a new game is created.
					GameObject obj = GameObject.FindWithTag("KEYBOARD_COOP");
					if (obj!=null) GameObject.Destroy(obj);
					loadLocalCoopScene = true;
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					if (hero.ui.gameInfo.heroes.Count>1 && hero.ui.devConsole.cheatLines.gameObject.activeSelf==false) {
						GameSaver.DeleteSavedGameFile(hero.ui.gameInfo.heroes.Count);
					}
					CreateNewGame( );
					break;
				}
				case MassiveGuiPanelItemAction.CreateNewKeyboardCoopGame: {
					GameObject tempObj = GameObject.FindWithTag("KEYBOARD_COOP");
					if (tempObj!=null) GameObject.Destroy(tempObj);
					
					// A fresh persistent KEYBOARD_COOP marker replaces any old one. It survives
					// the scene load, and CreatePanelItemForEditControls checks for it.
					GameObject obj = new GameObject();
					obj.name = "KEYBOARD_COOP";
					obj.tag = "KEYBOARD_COOP";
					GameObject.DontDestroyOnLoad(obj);
					
					loadLocalCoopScene = true;
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					if (hero.ui.gameInfo.heroes.Count>1 && hero.ui.devConsole.cheatLines.gameObject.activeSelf==false) {
						GameSaver.DeleteSavedGameFile(hero.ui.gameInfo.heroes.Count);
					}
					CreateNewGame( );
					break;
				}
				case MassiveGuiPanelItemAction.TogglePunishment: {
					// Flips the punishment and rewrites the item as a green check mark plus its
					// name, or the name alone in the deactivated colour. The selection is restored
					// by the index captured before UpdatePunishmentItems, and then the punisher's
					// breadcrumb, current category and final punishment list are updated.
					currentCategory.selectedItem.punishment.isEnabled = !currentCategory.selectedItem.punishment.isEnabled;
					
					int selectedItemIndex = currentCategory.items.IndexOf(currentCategory.selectedItem);

					string updatedText = (currentCategory.selectedItem.punishment.isEnabled) ? "<color=#05cb00>"+Symbols.Checkmark+"</color> " : string.Empty;
					updatedText += LanguageManager.GetString(currentCategory.selectedItem.punishment.prefName);

					string updatedColor = (currentCategory.selectedItem.punishment.isEnabled) ? "#ffffff" : hero.ui.punisher.deactivatedColor;
					
					currentCategory.selectedItem.SetText(updatedText , updatedColor);

					// Update all buttons
					hero.ui.punisher.UpdatePunishmentItems();

					currentCategory.SetSelectedItem(currentCategory.items[selectedItemIndex]);

					// Show message
					string msg;
					if (currentCategory.selectedItem.punishment.isEnabled)
						msg = LanguageManager.GetString("MassiveGui_PunishmentACTIVATED");
					else
						msg = LanguageManager.GetString("MassiveGui_PunishmentDEACTIVATED");
					
					alert.ShowAlert(msg , AlertColor.Green, hero);
					
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);

					hero.ui.punisher.UpdateBreadcrumb();
					hero.ui.punisher.punishmentsCat.SetAsCurrentCategory();
					hero.ui.punisher.finalPunishments.TogglePunishment(currentCategory.selectedItem.punishment);
					break;
				}
				case MassiveGuiPanelItemAction.EditControlsForKeyboardCoopPlayer: {
					// Opens the control editor for the hero stored on the co-op item, not
					// necessarily the hero that owns this menu.
					hero.ui.editControls.ShowControls(currentCategory.selectedItem.keyboardCoopHero);
					SlideDown();
					break;
				}
				case MassiveGuiPanelItemAction.EditControls: {
					hero.ui.editControls.ShowControls(hero);
					SlideDown();
					break;
				}
				case MassiveGuiPanelItemAction.ShowHighScores: {
					// High scores are shown with this hero's sacrificed-kitten count, and the menu
					// slides away.
					hero.ui.highScoresGUI.ShowHighScores(hero.kittensSacrificed , hero);
					SlideDown();
					break;
				}
				case MassiveGuiPanelItemAction.ShowTutorial: {
					// Time is unpaused before the tutorial starts. The selection returns to the
					// first item, so the next opening starts at the top.
					TimeScaleHelper.SetTimeScale(1f);
					hero.ui.tutorial.BeginTutorial();
					currentCategory.SetSelectedItem(currentCategory.items[0]);
					SlideDown();
					break;
				}
				case MassiveGuiPanelItemAction.ToggleFullScreen: {
					Screen.fullScreen = !Screen.fullScreen;
					break;
				}
				case MassiveGuiPanelItemAction.SetResolution: {
					// Mobile sizes are applied in fullscreen and saved as rounded width and
					// height. Desktop modes keep the current fullscreen state and use the mode's
					// own refresh rate.
					if (currentCategory.selectedItem.useMobileScreenSize)
					{
						Debug.Log("Setting resolution to "+currentCategory.selectedItem.mobileScreenSize);
						Screen.SetResolution(Mathf.RoundToInt(currentCategory.selectedItem.mobileScreenSize.x), Mathf.RoundToInt(currentCategory.selectedItem.mobileScreenSize.y), true);
						PlayerPrefs.SetInt("Mobile_ChosenScreenWidth" , Mathf.RoundToInt(currentCategory.selectedItem.mobileScreenSize.x));
						PlayerPrefs.SetInt("Mobile_ChosenScreenHeight" , Mathf.RoundToInt(currentCategory.selectedItem.mobileScreenSize.y));
						PlayerPrefsManager.SavePlayerPrefs();
						
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					}
					else
					{
						Screen.SetResolution(currentCategory.selectedItem.resolution.width, currentCategory.selectedItem.resolution.height, Screen.fullScreen, currentCategory.selectedItem.resolution.refreshRate);
					}
					break;
				}
				case MassiveGuiPanelItemAction.SellAllJunk: {
					break;
				}
				case MassiveGuiPanelItemAction.Sell: {
					GameObject go = currentCategory.selectedItem.correspondingGameObject;
					Weapon2 weap = go.GetComponent<Weapon2>();
					Shield shield = go.GetComponent<Shield>();
					Outfit outfit = go.GetComponent<Outfit>();
					Hat headgear = go.GetComponent<Hat>();
					InventoryItem ii = go.GetComponent<InventoryItem>();
					// Selling is refused for the hero's only weapon, only shield or only outfit.
					// Headgear has no such check.
					if (weap!=null && hero.inventory.GetWeaponCount()==1) {
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_CantSellYourOnlyWeapon"), AlertColor.Red, hero);
					}
					else if (shield!=null && hero.em.shields.Count==1) {
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_CantSellYourOnlyShield"), AlertColor.Red, hero);
					}
					else if (outfit!=null && hero.em.outfits.Count==1) {
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_CantSellYourOnlyOutfit"), AlertColor.Red, hero);
					}
					else {
						// The sell value is the rounded home price times MerchantSellReduction,
						// split evenly among all heroes with each share rounded on its own. 100
						// coins for three heroes pays 33 each; 101 for two heroes pays 50 each,
						// since Mathf.RoundToInt rounds 50.5 to the even 50.
						int coinsToGiveBack = Mathf.RoundToInt( Merchant.GetPurchasePriceOfObject(go, MerchantType.Home) * MerchantSellReduction );
						// SPLIT COINS FOR OTHER HEROES
						foreach (Hero heroToPay in hero.ui.gameInfo.heroes) {
							heroToPay.GiveCoins( Mathf.RoundToInt(coinsToGiveBack / ((hero.ui.gameInfo.heroes.Count*1f))) );
						}
						hero.stats.itemsSold++;
						HeroCollectablesText.UpdateCoinText(hero);
						hero.ui.vm.PlaySoundEffect(hero.coinSound);
						
						// WORK WITH CONSUMABLES, DECREMENTING THEIR QUANTITY IF > 0 INSTEAD OF DESTROYING THEM
						bool destroySelectedItemPanel = true;
						
						Consumable consumable = go.GetComponent<Consumable>();
						// A consumable loses one unit. If units remain, its panel stays and its
						// description is rebuilt with the sell-one price from MerchantValue; at
						// zero it is removed from the inventory and its panel is destroyed below.
						if (consumable!=null) {
							consumable.quantity--;
							if (consumable.quantity > 0) {
								destroySelectedItemPanel = false;
								
								StringBuilder myValueSb = new StringBuilder();
								myValueSb.Append(consumable.GetDescriptionForRightPanel());
								myValueSb.Append("\n\n");
								myValueSb.Append("<color=%COLOR%>");
								myValueSb.Append(LanguageManager.GetString("MassiveGui_SellOneForXCoins"));
								myValueSb.Append("</color>");
								
								myValueSb.Replace( "%COLOR%" , Coin.fontColor );

								int onlyCoins = (int)(consumable.GetComponent<MerchantValue>().coins * MassiveGui.MerchantSellReduction);
								string numberCoins = NumberHelper.NumberFormat( onlyCoins );
								
								myValueSb.Replace( "%NUMBER%" , numberCoins );
								if (LanguageManager.Global.currentLanguage == Language.Russian)
								{
									string rubleStr = LanguageManager.GetRussianCoinStringFromCoins(onlyCoins);
									myValueSb.Replace("%RUSSIAN_COIN%" ,  rubleStr);
								}

								currentCategory.selectedItem.detailText = myValueSb.ToString();
								rightPanel.text.text = currentCategory.selectedItem.detailText;
							}
							else {
								hero.inventory.items.Remove(ii);
							}
						}
						else if (outfit!=null) {
							hero.em.outfits.Remove(outfit);
							// If the sold outfit was worn, the first remaining outfit is equipped.
							// The earlier check guarantees at least one remains.
							if (hero.outfit==outfit) hero.em.outfits[0].Equip(hero);
						}
						else if (shield!=null) {
							hero.em.shields.Remove(shield);
							if (hero.shield==shield) hero.em.shields[0].Equip(hero);
						}
						else if (weap!=null) {

							WeaponWheelSlot wheelSlotWithThisWeapon = null;
							string weaponTag = weap.gameObject.tag;

							int numberOfUniqueGameObjectsWithTag = 0;
							// Wheel refilling applies only in single-player with auto-equip on. It
							// finds the wheel slot holding this weapon and counts wheel slots
							// whose item has the same tag.
							if (hero.ui.gameInfo.heroes.Count==1 && Hero.AutoEquipBetterLoot())
							{
								numberOfUniqueGameObjectsWithTag = 0;

								foreach (WeaponWheelSlot wws in hero.ui.weaponWheel.slots)
								{
									if (wws.correspondingInventoryItem != null)
									{
										if (wws.correspondingInventoryItem.GetComponent<Weapon2>() == weap)
										{
											wheelSlotWithThisWeapon = wws;
										}

										if (wws.correspondingInventoryItem.gameObject.tag == weap.gameObject.tag)
											numberOfUniqueGameObjectsWithTag++;
									}
								}
							}

							hero.inventory.items.Remove(weap);

							// IF ONLY 1 PLAYER AND THE SOLD WEAPON WAS THE ONLY ONE OF ITS KIND IN THE WHEEL, PUT THE NEXT BEST ITEM OF THAT KIND INTO THE WHEEL
							if (wheelSlotWithThisWeapon!=null && numberOfUniqueGameObjectsWithTag==1)
							{
								Weapon2 bestWeaponToPlaceOnWheel = null;
								int newBestScore = 0;
								int comparisonScore = 0;
								// Compare each weapon in the inventory to the best one found in the loop so far
								foreach (InventoryItem iiInLoop in hero.inventory.items)
								{
									if (iiInLoop.gameObject.tag == weaponTag)
									{
										// SET THE FIRST ONE FOUND TO BE THE BEST SO FAR TO COMPARE TO
										if (bestWeaponToPlaceOnWheel == null)
										{
											bestWeaponToPlaceOnWheel = iiInLoop.GetComponent<Weapon2>();
										}
										else // STARTING WITH THE *SECOND ITEM* FROM THE INVENTORY, TEST EACH ONE FOR HIGHEST ATTRIBUTES
										{
											comparisonScore = HeroEquipmentText.GetBetterOrWorseIndicatorValue (comparisonScore, bestWeaponToPlaceOnWheel.GetComponent<EquipmentAttributes>(), iiInLoop.GetComponent<EquipmentAttributes>(), ref newBestScore);

											if (comparisonScore == 1)
											{
												bestWeaponToPlaceOnWheel = iiInLoop.GetComponent<Weapon2>();
											}
										}
									}
								}
								
								//UPDATE THE WHEEL SLOT WITH THE NEW BEST ITEM
								if (bestWeaponToPlaceOnWheel != null)
								{
									hero.ui.weaponWheel.AddInventoryItemToWheel(bestWeaponToPlaceOnWheel , wheelSlotWithThisWeapon);
								}
							}
						}
						else if (headgear!=null) {
							hero.em.hats.Remove(headgear);
							// After removing the hat, the first remaining hat is equipped if there
							// is one.
							if (hero.em.hats.Count>0) {
								hero.em.hats[0].Equip(hero);
							}
						}
						
						// The panel and object are destroyed only for non-consumables and used-up
						// consumables. If the sold item was being held, inventory item 0 is
						// equipped instead, and the item is also removed from the weapon wheel.
						if (destroySelectedItemPanel) {
							currentCategory.DestroySelectedItem();
							
							if (ii!=null) {
								hero.inventory.items.Remove(ii);
								
								// REPLACE THE ITEM THE PLAYER IS HOLDING WITH THE ONE FROM THE INVENTORY AT INDEX 0, WHICH SHOULD BE THE DEFAULT WEAPON AND REQUIRED
								if (hero.inventory.equippedItem==ii) hero.inventory.Equip(hero.inventory.items[0].gameObject, true);
								
								// Remove from wheel
								hero.ui.weaponWheel.RemoveInventoryItemFromWheel(ii);
							}
							
							Destroy(go);
						}
						
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_TransactionComplete"), AlertColor.Green, hero);
					}
					
					break;
				}
				case MassiveGuiPanelItemAction.SlideDown: {
					SlideDown();
					// Closes the menu and resets the selection to the first item, so it reopens at
					// the top.
					currentCategory.SetSelectedItem(currentCategory.items[0]);
					break;
				}
				case MassiveGuiPanelItemAction.Equip: {
					// Outfits, shields and hats each use their own Equip. Anything else goes
					// through the inventory. The equip sound plays only if the object's
					// RarityNames provides one.
					Outfit outfit = currentCategory.selectedItem.correspondingGameObject.GetComponent<Outfit>();
					Shield shield = currentCategory.selectedItem.correspondingGameObject.GetComponent<Shield>();
					Hat hat = currentCategory.selectedItem.correspondingGameObject.GetComponent<Hat>();
					if (outfit!=null) {
						outfit.Equip(hero);
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_OutfitEquipped"), AlertColor.Green, hero);
					}
					else if (shield!=null) {
						shield.Equip(hero);
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_ShieldEquipped"), AlertColor.Green, hero);
					}
					else if (hat!=null) {
						hat.Equip(hero);
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_HeadgearEquipped"), AlertColor.Green, hero);
					}
					else {
						hero.inventory.Equip(currentCategory.selectedItem.correspondingGameObject, true);
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_ItemEquipped"), AlertColor.Green, hero);
					}
					RarityNames rn = currentCategory.selectedItem.correspondingGameObject.GetComponent<RarityNames>();
					if (rn!=null && rn.equipSound!=null) hero.ui.vm.PlaySoundEffect(rn.equipSound);
					break;
				}
				case MassiveGuiPanelItemAction.Purchase: {
					GameObject go = currentCategory.selectedItem.correspondingGameObject;
					// Active punishments can forbid buying anti-stun or healing potions; those
					// checks run before any coins are spent.
					if (hero.ui.punisher.finalPunishments.NoAntiStunPotions() && go.GetComponent<AntiStunPotion>()!=null) {
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_NoAntiStunPotionsAllowed"), AlertColor.Red, hero);
					}
					else if (hero.ui.punisher.finalPunishments.NoHealingPotions() && go.GetComponent<HealthPotion>()!=null) {
						alert.ShowAlert(LanguageManager.GetString("MassiveGui_NoHealingPotionsAllowed"), AlertColor.Red, hero);
					}
					else {
						MerchantValue mv = go.GetComponent<MerchantValue>();
						// The charge is the stored base price plus the rarity surcharge, the same
						// total shown in the item's description. A rarity-4 item at 500 costs
						// 1300.
						int cost = mv.coins + GetExtraCoinCostWhenBuyingSomething(go.GetComponent<EquipmentAttributes>());
						if (hero.coins >= cost) {
							hero.SpendCoins(cost);
							hero.stats.itemsPurchased++;
							HeroCollectablesText.UpdateCoinText(hero);
							hero.ui.vm.PlaySoundEffect(hero.coinSound);
							
							Weapon2 weap = go.GetComponent<Weapon2>();
							Shield shield = go.GetComponent<Shield>();
							Garment outfit = go.GetComponent<Garment>();
							Consumable consumable = go.GetComponent<Consumable>();
							if (weap!=null) {
								hero.inventory.AddItemToInventory (weap);
								hero.inventory.Equip(weap.gameObject, true);
							}
							else if (shield!=null) {
								shield.Equip(hero);
							}
							else if (outfit!=null) {
								outfit.Equip(hero);
							}
							else if (consumable!=null) {
								// Consumables are bought as a new instance, so the merchant's copy
								// and its panel stay for further purchases; other items move to
								// the hero and their panel is destroyed.
								Consumable c = Instantiate(consumable.gameObject).GetComponent<Consumable>();
								hero.inventory.AddItemToInventory (c);
							}
							
							if (consumable==null) {
								currentCategory.DestroySelectedItem();
							}
							// With a merchant on the current category, the bought object is
							// dropped from itemsForSale and the hero's items category is rebuilt
							// so it shows the purchase.
							if (currentCategory.merchant!=null) {
								currentCategory.merchant.itemsForSale.Remove( go );
								currentCategory.merchant.CreateHeroItemsCatAndPanelItems( );
							}
							alert.ShowAlert(LanguageManager.GetString("MassiveGui_PurchaseComplete"), AlertColor.Green, hero);
						}
						else {
							alert.ShowAlert(LanguageManager.GetString("MassiveGui_InsufficientFunds"), AlertColor.Red, hero);
						}
					}
					break;
				}
				case MassiveGuiPanelItemAction.CreateNewGame: {
					OnUserSelectedToStartNewSingleplayerGame();
					break;
				}
				case MassiveGuiPanelItemAction.ExitGame: {
					hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					// The camera container stops, the overlay fades in, and ExecuteQuit runs
					// shortly after the overlay's duration. Disabling this component stops further
					// Updates, while the pending Invoke still fires as long as the GameObject
					// stays active.
					hero.ui.cameraContainer.enabled = false;
					Time.timeScale = 1;
					hero.ui.bigBlackScreenOverlay.ShowOverlay();
					Invoke("ExecuteQuit" , BigBlackScreenOverlay.duration+0.1f);
					GetComponent<MassiveGui>().enabled = false;
					break;
				}
				case MassiveGuiPanelItemAction.ReturnToParentMenu: {
					// Relies on the current category having a parentCategory; root categories have
					// none.
					currentCategory.parentCategory.SetAsCurrentCategory();
					break;
				}
				case MassiveGuiPanelItemAction.RaiseMusicLevel: {
					hero.ui.vm.RaiseMusicLevel();
					break;
				}
				case MassiveGuiPanelItemAction.LowerMusicLevel: {
					hero.ui.vm.LowerMusicLevel();
					break;
				}
				case MassiveGuiPanelItemAction.RaiseSfxLevel: {
					hero.ui.vm.RaiseSfxLevel();
					break;
				}
				case MassiveGuiPanelItemAction.LowerSfxLevel: {
					hero.ui.vm.LowerSfxLevel();
					break;
				}
				default: {
					// Any action enum without a case here only logs a warning, so new actions need
					// a case in this switch.
					Debug.LogWarning ("WARNING: NO CASE SET FOR "+currentCategory.selectedItem.action);
					break;
				}
				}
			}
			else if (enterShouldBeProcessed && currentCategory.selectedItem!=null && currentCategory.selectedItem == musicPanelItem) {
				if (hero.ui.vm.musicLevel == 10) {
					hero.ui.vm.musicLevel = 0;
					hero.ui.vm.LowerMusicLevel();
				}
				else hero.ui.vm.RaiseMusicLevel();
			}
			else if (enterShouldBeProcessed && currentCategory.selectedItem!=null && currentCategory.selectedItem == soundEffectsPanelItem) {
				if (hero.ui.vm.sfxLevel == 10) {
					hero.ui.vm.sfxLevel = 0;
					hero.ui.vm.LowerSfxLevel();
				}
				else hero.ui.vm.RaiseSfxLevel();
			}
			else if (enterShouldBeProcessed && currentCategory.selectedItem != null && currentCategory.selectedItem==decalLimitPanelItem) {
				// Confirm cycles the decal notches from 0 to 10 and back to 0, so confirming at 10
				// sets the limit to 0.
				int notches = PlayerPrefs.GetInt("DecalLimitNotches" );
				if (notches < 10) {
					notches++;
				}
				else {
					notches = 0;
				}
				PlayerPrefs.SetInt("DecalLimitNotches" , notches);
				PlayerPrefsManager.SavePlayerPrefs();
				
				hero.levelCreator.decalLimit = notches * 50;
				hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
			}
			else if (enterShouldBeProcessed && currentCategory.selectedItem != null && currentCategory.selectedItem.categoryToActivate != null) {
				hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
				currentCategory.selectedItem.categoryToActivate.SetAsCurrentCategory();
				return;
			}
		}
		
		if (targetIndex > -10) {
			// The move applies only when the index changes and something is selected. A category
			// with a single item or nothing selected stays silent.
			if (targetIndex != currentIndex && currentCategory.selectedItem != null) {
				currentCategory.SetSelectedItem(currentCategory.items[targetIndex]);
				hero.ui.vm.PlaySoundEffect(leftPanel.itemUpDownSound);
			}
		}
		
		// Runs every frame the early returns above do not skip, so the right panel keeps up with
		// the current selection.
		rightPanel.UpdateDetails (hero);
	}

	public void ExecuteQuit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Starts a new run only when the level creator is Idle, and switches it to CreatingLevel right
	/// away so further presses do nothing. It unpauses time and audio, removes the LevelModifier
	/// object, covers the screen, and loads either the co-op setup scene or a new level after the
	/// overlay duration. Finally it disables this menu if the hero is alive and destroys the
	/// ChallengeManager object.
	/// </summary>
	public void CreateNewGame()
	{
		LevelCreator lc = hero.levelCreator;
		if (lc.state == LevelCreatorState.Idle)
		{
			hero.ui.cameraContainer.enabled = false;
			TimeScaleHelper.SetTimeScale(1);
			AudioListener.pause = false;
			GameObject lm = GameObject.FindGameObjectWithTag("LevelModifier");
			Destroy(lm);
			lc.state = LevelCreatorState.CreatingLevel;
			MyUI ui = hero.ui;
			ui.bigBlackScreenOverlay.ShowOverlay();
			
			// loadLocalCoopScene picks the scene: the co-op setup scene through this component,
			// otherwise LoadNewLevel through the level creator, each delayed by the overlay's
			// duration.
			if (loadLocalCoopScene) Invoke("LoadLocalCoopSetupScene" , BigBlackScreenOverlay.duration);
			else lc.Invoke ("LoadNewLevel", BigBlackScreenOverlay.duration);
			PlayerPrefsManager.SavePlayerPrefs();
			if (hero.isAlive) enabled = false;
			
			Destroy (ChallengeManager.Get().gameObject);
		}
	}

	public void LoadLocalCoopSetupScene()
	{
		Application.LoadLevel("LocalCoopSetup");
	}

	/// <summary>
	/// Lays out the menu in screen pixels every frame, so it follows resolution and font-scale
	/// changes. The background rectangle is sized and centred first; then every border, shadow,
	/// corner, panel, title and hint position is derived from it or from elements already placed.
	/// Order therefore matters: each element reads insets written earlier in this method.
	/// </summary>
	public void UpdatePositions ()
	{
		int horizontalPadding = 25;
		
		Rect bg = background.pixelInset;
		// Width is the screen width minus 75, capped at 1024 scaled by the font scale. On a 1920
		// by 1080 screen at scale 1, this gives 1024 wide and, below, min(1005, 768) = 768 high.
		bg.width = Mathf.Min (Screen.width-(horizontalPadding*3), 1024*FontSizeHelper.fontScale);

		bool shouldBeExtended = false;
		
		if (shouldBeExtended)
		{
			
		}
		else if (Screen.height <= 480) {
			// On screens 480 pixels tall or less, the menu takes nearly the full height, leaving
			// 25 pixels.
			bg.height = Screen.height-(horizontalPadding);
		}
		else {
			bg.height = Mathf.Min (Screen.height-(horizontalPadding*3), 768*FontSizeHelper.fontScale);
		}
		// With touch controls, the frame loses 5% of the screen height and moves up 2.5%, leaving
		// room at the bottom.
		if (hero.mobileButtonArea!=null && !shouldBeExtended) bg.height -= Screen.height*0.05f;
		bg.x = (Screen.width * 0.5f) - (background.pixelInset.width*0.5f);
		if (shouldBeExtended)
			bg.y = Screen.height - bg.height - 20;
		else
			bg.y = (Screen.height *0.5f) - (background.pixelInset.height*0.5f);
		if (hero.mobileButtonArea!=null && !shouldBeExtended)
			bg.y += Screen.height*0.025f;
		background.pixelInset = bg;

		// Arrange all of the sprites!
		Rect top = borderTop.pixelInset;
		top.y = (bg.y + bg.height);
		top.x = bg.x - borderLeft.pixelInset.width;
		top.width = bg.width + (borderLeft.pixelInset.width * 2);
		borderTop.pixelInset = top;
		Rect right = borderRight.pixelInset;
		right.x = bg.x + bg.width;
		right.y = bg.y;
		right.height = bg.height;
		borderRight.pixelInset = right;
		Rect bottom = borderBottom.pixelInset;
		bottom.y = bg.y;
		// The bottom border's x is placed at the right edge with a negated width, so the strip
		// spans back to bg.x. Later code uses Mathf.Abs wherever it needs the real length.
		bottom.x = bg.x + bg.width;
		bottom.width = bg.width * -1;
		borderBottom.pixelInset = bottom;
		Rect left = borderLeft.pixelInset;
		left.x = bg.x - borderLeft.pixelInset.width;
		left.y = bg.y + bg.height;
		// The left border is anchored at the top with a negated height, spanning down to bg.y,
		// like the bottom border.
		left.height = bg.height * -1;
		borderLeft.pixelInset = left;
		Rect innerTop = innerShadowTop.pixelInset;
		innerTop.y = (bg.y + bg.height) - innerTop.height;
		innerTop.x = bg.x;
		innerTop.width = bg.width;
		innerShadowTop.pixelInset = innerTop;
		Rect innerRight = innerShadowRight.pixelInset;
		innerRight.x = bg.x + bg.width;
		innerRight.y = bg.y + borderBottom.pixelInset.height;
		innerRight.height = bg.height - borderBottom.pixelInset.height;
		innerShadowRight.pixelInset = innerRight;
		Rect innerBottom = innerShadowBottom.pixelInset;
		innerBottom.width = bg.width;
		innerBottom.y = bg.y + borderBottom.pixelInset.height;
		innerBottom.x = bg.x;
		innerShadowBottom.pixelInset = innerBottom;
		Rect innerLeft = innerShadowLeft.pixelInset;
		innerLeft.x = bg.x;
		innerLeft.y = bg.y + borderBottom.pixelInset.height;
		innerLeft.height = bg.height - borderBottom.pixelInset.height;
		innerShadowLeft.pixelInset = innerLeft;
		Rect topShadow = outerShadowTop.pixelInset;
		topShadow.y = borderTop.pixelInset.y + borderTop.pixelInset.height;
		topShadow.x = borderTop.pixelInset.x;
		topShadow.width = borderTop.pixelInset.width;
		outerShadowTop.pixelInset = topShadow;
		Rect rightShadow = outerShadowRight.pixelInset;
		rightShadow.x = borderRight.pixelInset.x + borderRight.pixelInset.width;
		rightShadow.y = borderRight.pixelInset.y;
		rightShadow.height = borderRight.pixelInset.height + borderTop.pixelInset.height;
		outerShadowRight.pixelInset = rightShadow;
		Rect bottomShadow = outerShadowBottom.pixelInset;
		bottomShadow.y = borderBottom.pixelInset.y - outerShadowBottom.pixelInset.height;
		bottomShadow.x = borderBottom.pixelInset.x - Mathf.Abs(borderBottom.pixelInset.width) - borderLeft.pixelInset.width;
		bottomShadow.width = Mathf.Abs(borderBottom.pixelInset.width) + (borderLeft.pixelInset.width * 2);
		outerShadowBottom.pixelInset = bottomShadow;
		Rect leftShadow = outerShadowLeft.pixelInset;
		leftShadow.height = Mathf.Abs(borderLeft.pixelInset.height) + (borderBottom.pixelInset.height * 1);
		leftShadow.x = borderLeft.pixelInset.x - outerShadowLeft.pixelInset.width;
		leftShadow.y = background.pixelInset.y;
		outerShadowLeft.pixelInset = leftShadow;
		Rect cornerShadowBottomRightTemp = cornerShadowTopRight.pixelInset;
		cornerShadowBottomRightTemp.x = borderTop.pixelInset.x + borderTop.pixelInset.width;
		cornerShadowBottomRightTemp.y = borderTop.pixelInset.y + borderTop.pixelInset.height;
		cornerShadowTopRight.pixelInset = cornerShadowBottomRightTemp;
		Rect cornerShadowTopRightTemp = cornerShadowBottomRight.pixelInset;
		cornerShadowTopRightTemp.x = cornerShadowTopRight.pixelInset.x;
		cornerShadowTopRightTemp.y = borderBottom.pixelInset.y - cornerShadowBottomRight.pixelInset.height;
		cornerShadowBottomRight.pixelInset = cornerShadowTopRightTemp;
		Rect cornerShadowTopLeftTemp = cornerShadowBottomLeft.pixelInset;
		cornerShadowTopLeftTemp.x = borderLeft.pixelInset.x - cornerShadowBottomLeft.pixelInset.width;
		cornerShadowTopLeftTemp.y = cornerShadowBottomRight.pixelInset.y;
		cornerShadowBottomLeft.pixelInset = cornerShadowTopLeftTemp;
		Rect cornerShadowBottomLeftTemp = cornerShadowTopLeft.pixelInset;
		cornerShadowBottomLeftTemp.x = cornerShadowBottomLeft.pixelInset.x;
		cornerShadowBottomLeftTemp.y = outerShadowTop.pixelInset.y;
		cornerShadowTopLeft.pixelInset = cornerShadowBottomLeftTemp;
		int titleOffset = 15;
		Vector2 breadcrumbOffset = breadcrumbTrail.text.pixelOffset;
		breadcrumbOffset.y = borderTop.pixelInset.y - titleOffset;
		breadcrumbOffset.x = leftPanel.background.pixelInset.x;
		breadcrumbTrail.text.pixelOffset = breadcrumbOffset;
		int titleVerticalOffset = 30;
		int titleTitleOffset = 0;
		Vector2 titleOffsetTemp = titleText.pixelOffset;
		// The title sits below the breadcrumb by the breadcrumb's measured height plus 15 pixels,
		// less a 2-pixel nudge.
		titleOffsetTemp.y = breadcrumbTrail.text.pixelOffset.y - breadcrumbTrail.text.GetScreenRect().height - titleOffset + 2f;
		titleOffsetTemp.x = background.pixelInset.x + 57f;
		titleText.pixelOffset = titleOffsetTemp;
		Rect leftPanelBackground = leftPanel.background.pixelInset;
		// The left list gets a third of the frame minus 25 pixels, and the right panel gets the
		// rest minus 75. With a 1024-pixel frame, that is about 313 and 636 pixels.
		leftPanelBackground.width = background.pixelInset.width * 0.33f - horizontalPadding;
		leftPanelBackground.x = background.pixelInset.x + horizontalPadding;
		// The panel height is the frame height minus two 30-pixel title gaps, the title text
		// height and 25 pixels of padding.
		leftPanelBackground.height = background.pixelInset.height - titleVerticalOffset - titleText.GetScreenRect().height - titleVerticalOffset - horizontalPadding - titleTitleOffset;



		leftPanelBackground.y = background.pixelInset.y + horizontalPadding;
		leftPanel.background.pixelInset = leftPanelBackground;
		Rect leftPanelBorderTop = leftPanel.borderTop.pixelInset;
		leftPanelBorderTop.y = leftPanel.background.pixelInset.y + leftPanel.background.pixelInset.height;
		leftPanelBorderTop.width = leftPanel.background.pixelInset.width + (leftPanel.borderRight.pixelInset.width * 2);
		leftPanelBorderTop.x = leftPanel.background.pixelInset.x - leftPanel.borderRight.pixelInset.width;
		leftPanel.borderTop.pixelInset = leftPanelBorderTop;
		Rect leftPanelBorderRight = leftPanel.borderRight.pixelInset;
		leftPanelBorderRight.x = leftPanel.background.pixelInset.x + leftPanel.background.pixelInset.width;
		leftPanelBorderRight.height = leftPanel.background.pixelInset.height;
		leftPanelBorderRight.y = leftPanel.background.pixelInset.y;
		leftPanel.borderRight.pixelInset = leftPanelBorderRight;
		Rect leftPanelBorderBottom = leftPanel.borderBottom.pixelInset;
		leftPanelBorderBottom.y = leftPanel.borderRight.pixelInset.y;
		leftPanelBorderBottom.x = leftPanel.background.pixelInset.x + leftPanel.background.pixelInset.width;
		leftPanelBorderBottom.width = leftPanel.background.pixelInset.width * -1;
		leftPanel.borderBottom.pixelInset = leftPanelBorderBottom;
		Rect leftPanelBorderLeft = leftPanel.borderLeft.pixelInset;
		leftPanelBorderLeft.x = leftPanel.background.pixelInset.x - leftPanelBorderLeft.width;
		leftPanelBorderLeft.height = leftPanel.background.pixelInset.height * -1;
		leftPanelBorderLeft.y = leftPanel.background.pixelInset.y + leftPanel.background.pixelInset.height;
		leftPanel.borderLeft.pixelInset = leftPanelBorderLeft;
		Rect leftShadowTop = leftPanel.shadowTop.pixelInset;
		leftShadowTop.y = leftPanel.borderTop.pixelInset.y + leftPanel.borderTop.pixelInset.height;
		leftShadowTop.width = leftPanel.borderTop.pixelInset.width;
		leftShadowTop.x = leftPanel.borderTop.pixelInset.x;
		leftPanel.shadowTop.pixelInset = leftShadowTop;
		Rect leftShadowRight = leftPanel.shadowRight.pixelInset;
		leftShadowRight.y = leftPanel.borderRight.pixelInset.y;
		leftShadowRight.height = leftPanel.borderRight.pixelInset.height;
		leftShadowRight.x = leftPanel.borderRight.pixelInset.x + leftPanel.borderRight.pixelInset.width;
		leftPanel.shadowRight.pixelInset = leftShadowRight;
		Rect leftShadowBottom = leftPanel.shadowBottom.pixelInset;
		leftShadowBottom.x = leftPanel.borderBottom.pixelInset.x - Mathf.Abs(leftPanel.borderBottom.pixelInset.width);
		leftShadowBottom.width = Mathf.Abs(leftPanel.borderBottom.pixelInset.width);
		leftShadowBottom.y = leftPanel.background.pixelInset.y - leftShadowBottom.height;
		leftPanel.shadowBottom.pixelInset = leftShadowBottom;
		Rect leftShadowLeft = leftPanel.shadowLeft.pixelInset;
		leftShadowLeft.x = leftPanel.borderLeft.pixelInset.x - leftShadowLeft.width;
		leftShadowLeft.height = Mathf.Abs(leftPanel.borderLeft.pixelInset.height);
		leftShadowLeft.y = leftPanel.borderLeft.pixelInset.y - Mathf.Abs(leftPanel.borderLeft.pixelInset.height);
		leftPanel.shadowLeft.pixelInset = leftShadowLeft;
		Rect rightPanelBackground = rightPanel.background.pixelInset;
		// The right panel spans the remaining width, matches the left panel's y and height, and is
		// placed 25 pixels inside the frame's right border.
		rightPanelBackground.width = background.pixelInset.width - leftPanel.background.pixelInset.width - horizontalPadding*3;
		rightPanelBackground.x = borderRight.pixelInset.x - horizontalPadding - rightPanel.background.pixelInset.width;
		rightPanelBackground.y = leftPanel.background.pixelInset.y;
		rightPanelBackground.height = leftPanel.background.pixelInset.height;
		rightPanel.background.pixelInset = rightPanelBackground;
		Rect rightPanelBorderTop = rightPanel.borderTop.pixelInset;
		rightPanelBorderTop.width = rightPanelBackground.width + rightPanel.borderRight.pixelInset.width;
		rightPanelBorderTop.x = rightPanelBackground.x;
		rightPanelBorderTop.y = leftPanel.borderTop.pixelInset.y;
		rightPanel.borderTop.pixelInset = rightPanelBorderTop;
		Rect rightPanelBorderRight = rightPanel.borderRight.pixelInset;
		rightPanelBorderRight.x = rightPanelBackground.x + rightPanelBackground.width;
		rightPanelBorderRight.height = leftPanel.borderRight.pixelInset.height;
		rightPanelBorderRight.y = leftPanel.borderRight.pixelInset.y;
		rightPanel.borderRight.pixelInset = rightPanelBorderRight;
		Rect rightPanelBorderBottom = rightPanel.borderBottom.pixelInset;
		rightPanelBorderBottom.y = leftPanel.borderBottom.pixelInset.y;
		rightPanelBorderBottom.x = rightPanel.borderRight.pixelInset.x;
		rightPanelBorderBottom.width = (rightPanel.borderTop.pixelInset.width * -1) + rightPanel.borderLeft.pixelInset.width;
		rightPanel.borderBottom.pixelInset = rightPanelBorderBottom;
		Rect rightPanelBorderLeft = rightPanel.borderLeft.pixelInset;
		rightPanelBorderLeft.x = rightPanel.background.pixelInset.x;
		rightPanelBorderLeft.height = rightPanel.borderRight.pixelInset.height * -1;
		rightPanelBorderLeft.y = leftPanel.borderLeft.pixelInset.y;
		rightPanel.borderLeft.pixelInset = rightPanelBorderLeft;
		Rect shadowTopRight = rightPanel.shadowTop.pixelInset;
		shadowTopRight.y = leftPanel.shadowTop.pixelInset.y;
		shadowTopRight.width = rightPanel.borderTop.pixelInset.width;
		shadowTopRight.x = rightPanel.borderTop.pixelInset.x;
		rightPanel.shadowTop.pixelInset = shadowTopRight;
		Rect shadowRightRight = rightPanel.shadowRight.pixelInset;
		shadowRightRight.x = rightPanel.borderRight.pixelInset.x + rightPanel.borderRight.pixelInset.width;
		shadowRightRight.height = rightPanel.borderRight.pixelInset.height;
		shadowRightRight.y = leftPanel.borderRight.pixelInset.y;
		rightPanel.shadowRight.pixelInset = shadowRightRight;
		Rect shadowBottomRightTemp = rightPanel.shadowBottom.pixelInset;
		shadowBottomRightTemp.width = rightPanel.shadowTop.pixelInset.width;
		shadowBottomRightTemp.x = rightPanel.shadowTop.pixelInset.x;
		shadowBottomRightTemp.y = leftPanel.shadowBottom.pixelInset.y;
		rightPanel.shadowBottom.pixelInset = shadowBottomRightTemp;
		Rect shadowTopLeftTemp = rightPanel.shadowLeft.pixelInset;
		shadowTopLeftTemp.x = rightPanel.borderLeft.pixelInset.x - rightPanel.shadowLeft.pixelInset.width;
		shadowTopLeftTemp.y = leftPanel.shadowLeft.pixelInset.y;
		shadowTopLeftTemp.height = leftPanel.shadowLeft.pixelInset.height;
		rightPanel.shadowLeft.pixelInset = shadowTopLeftTemp;

		Rect titleIconTemp = titleIcon.pixelInset;
		titleIconTemp.x = leftPanel.background.pixelInset.x;
		titleIconTemp.y = titleText.pixelOffset.y - 34;
		titleIcon.pixelInset = titleIconTemp;

		// Categories with the inventory or weapons icon move the title 16 pixels right, and the
		// shields icon moves 9 pixels left. Categories with no known icon line the title up with
		// the breadcrumb. Each category's own offsets are then added on top.
		if (currentCategory.iconTexture == titleTextureInventory)
		{
			Vector2 title_temp = titleText.pixelOffset;
			title_temp.x += 16;
			titleText.pixelOffset = title_temp;
		}
		else if (currentCategory.iconTexture == titleTextureShields)
		{
			Rect titleIconTemp2 = titleIcon.pixelInset;
			titleIconTemp2.x -= 9;
			titleIcon.pixelInset = titleIconTemp2;
		}
		else if (currentCategory.iconTexture == titleTextureWeapons)
		{
			Vector2 title_temp = titleText.pixelOffset;
			title_temp.x += 16;
			titleText.pixelOffset = title_temp;
		}
		else
		{
			Vector2 title_temp = titleText.pixelOffset;
			title_temp.x = breadcrumbTrail.text.pixelOffset.x;
			titleText.pixelOffset = title_temp;
		}

		Vector2 titleTextTemp = titleText.pixelOffset;
		titleTextTemp.x += currentCategory.titleTextXOffset;
		titleText.pixelOffset = titleTextTemp;
		
		Rect titleIconTemp3 = titleIcon.pixelInset;
		titleIconTemp3.x += currentCategory.titleIconXOffset;
		titleIcon.pixelInset = titleIconTemp3;
		
		
		// The title shadow follows the title at 2 pixels right and 2 pixels down.
		Vector2 titleTextShadowTemp = titleTextShadow.pixelOffset;
		titleTextShadowTemp.y = titleText.pixelOffset.y - 2;
		titleTextShadowTemp.x = titleText.pixelOffset.x + 2;
		titleTextShadow.pixelOffset = titleTextShadowTemp;

		// Item and selector positions depend on the left panel background set above, so they are
		// refreshed after it.
		leftPanel.UpdateItemPositions ();
		leftPanel.selector.UpdatePosition ();

		Vector2 newActionsPosition = actions.pixelOffset;
		// The hint text goes past the right panel's border and 19 pixels above the top of the left
		// panel.
		newActionsPosition.x = rightPanel.borderRight.pixelInset.x + 15;
		newActionsPosition.y = (leftPanel.borderRight.pixelInset.y + leftPanel.borderRight.pixelInset.height) + titleOffset + 4;
		actions.pixelOffset = newActionsPosition;

		Vector2 newActionsShadowPosition = actionsShadow.pixelOffset;
		newActionsShadowPosition.x = actions.pixelOffset.x + 2;
		newActionsShadowPosition.y = actions.pixelOffset.y - 2;
		actionsShadow.pixelOffset = newActionsShadowPosition;
		
		// The background is re-enabled here if something switched it off, so it shows again on the
		// next layout.
		if (!background.gameObject.activeSelf)
		{
			background.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Clears any keyboard co-op marker and the root NewGameInfo object, so the next run starts as
	/// single-player. With one hero and cheat lines hidden, saved game slot 1 is deleted before
	/// CreateNewGame runs.
	/// </summary>
	public void OnUserSelectedToStartNewSingleplayerGame()
	{
		GameObject keyboardCoopObj = GameObject.FindWithTag("KEYBOARD_COOP");
		if (keyboardCoopObj!=null) Destroy(keyboardCoopObj);
		hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
		GameObject newGameInfoObj = GameObject.Find("/NewGameInfo");
		if (newGameInfoObj!=null) Destroy(newGameInfoObj);
		if (hero.ui.gameInfo.heroes.Count==1 && hero.ui.devConsole.cheatLines.gameObject.activeSelf==false)
		{
			GameSaver.DeleteSavedGameFile(1);
		}
		CreateNewGame();
	}

	/// <summary>
	/// num starts and stays at zero, so whenever the news category has items, the item is reset to
	/// the plain label in white. The highlighted "new" label path is not taken with that value.
	/// </summary>
	public void UpdateUnreadNewsCount()
	{
		int num = 0;
		if (newsCat.items.Count > 0) {
			if (num > 0)  {
				StringBuilder sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("MassiveGui_TipsAndTricks_Caps_Dots"));
				sb.Append(" ");
				sb.Append(LanguageManager.GetString("MassiveGui_NumberNew"));
				sb.Replace("%NUMBER%" , num.ToString());
				newsPanelItem.SetText( sb.ToString(), "#FFEA00");
			}
			else {
				newsPanelItem.SetText(LanguageManager.GetString("MassiveGui_TipsAndTricks_Caps_Dots"), "#FFFFFF");
			}
		}
	}

	/// <summary>
	/// Opens the menu: it hides overlays that would sit on top of it (saved-game notice, button
	/// editor, movement triangles, other heroes' item pop-ups), resets the position to one screen
	/// below, and starts a 0.3-second real-time slide that Update advances. It also marks the
	/// tutorial's inventory step as done when the inventory is opened at tutorial position 5.
	/// </summary>
	public void SlideUp()
	{
		if (hero.ui.savedGameLoadedOkay.activeSelf) hero.ui.savedGameLoadedOkay.SetActive(false);
		if (currentCategory == inventoryCat)
		{
			if (hero.ui.tutorial.enabled && hero.ui.tutorial.position == 5)
			{
				hero.ui.tutorial.inventoryHasBeenShown = true;
			}
		}

		if (hero.mobileButtonArea!=null)
		{
			if (hero.mobileButtonArea.mobileButtonPositionEditor.gameObject.activeSelf) hero.mobileButtonArea.mobileButtonPositionEditor.gameObject.SetActive(false);
		}
		
		if (hero.mobileButtonArea && hero.mobileButtonArea.movementArea.movementTrianglesSlider.gameObject.activeSelf) hero.mobileButtonArea.movementArea.movementTrianglesSlider.gameObject.SetActive(false);
		if (hero.mobileButtonArea && hero.mobileButtonArea.movementArea.movementTrianglesStatic.gameObject.activeSelf) hero.mobileButtonArea.movementArea.movementTrianglesStatic.gameObject.SetActive(false);

		if (hero.ui.gameInfo.heroes.Count > 1) {
			foreach (Hero otherHero in hero.ui.gameInfo.heroes) {
				otherHero.PlayerHud.itemPopUp.Hide ();
			}
		}
		
		slidingUp = true;
		{
			Vector3 newPos = transform.position;
			newPos.y = -1;
			transform.position = newPos;
			sshSlide = SmoothStepHelperRealTime.CreateWithDuration(0.3f);
			gameObject.SetActive (true);
			hero.ui.vm.PlaySoundEffect (slideUpSound);
			if (hero.ui.heroEquipmentText.activeSelf && hero.ui.heroEquipmentTextFadeOut.enabled == false) hero.ui.heroEquipmentTextFadeOut.FadeOut();
			if (hero.ui.bigRoomText.gameObject.activeSelf && hero.ui.bigRoomText.isShowing) hero.ui.bigRoomText.Hide ();

			if (hero.mobileButtonArea!=null)
			{
				hero.mobileButtonArea.pauseText.gameObject.SetActive(true);
			}
		}
	}

	public void SlideDown()
	{
		// Starts a 0.3-second real-time slide out. The GameObject stays active until Update sees
		// the animation finish, so the menu keeps drawing during the slide.
		CursorManager.LockCursorToWindow(true);
		slidingDown = true;
		sshSlide = SmoothStepHelperRealTime.CreateWithDuration(0.3f);
		hero.ui.vm.PlaySoundEffect (slideDownSound);
		slideDownFrameNumber = Time.frameCount;
		// Equipment text is refreshed only in single-player, when the menu closes.
		if (hero.ui.gameInfo.heroes.Count < 2) hero.inventory.UpdateEquipmentText (false);
		if (hero.mobileButtonArea!=null)
		{
			hero.mobileButtonArea.pauseText.gameObject.SetActive(false);
		}
	}
}
