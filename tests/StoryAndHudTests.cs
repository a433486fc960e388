/*
 * Integration tests drive the story cutscenes, NPC conversations, co-op revive, HUD widgets,
 * tutorial, combat log, demo timer, cheats and platform switches through a hosted engine loop.
 * Each test builds a dungeon scene with BuildStoryScene, wires the extra scene objects a real
 * scene would hold, and then advances time with EngineHost.RunFor, Frame and key presses. Objects
 * are often made inactive, filled in and only then activated, so their wake-up code sees complete
 * fields. Assertions check both the visible text and the shared state on the hero, its UI and the
 * home-town manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Press and Restart are not declared here, so they come from the GameTest base, which also
/// supplies the per-test engine state.
/// </summary>
public class StoryAndHudTests : GameTest
{
	/// <summary>
	/// A scene object with one script, its engine-typed fields given blank children as a scene would.
	/// </summary>
	static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		// The component comes from the rig with its engine-typed fields already filled, so callers
		// only add the links a scene would set.
		T c = Rig.Script<T>(name);
		c.transform.parent = parent;
		// Passing active as false lets a test set fields before SetActive(true) runs the object's
		// wake-up code.
		c.gameObject.SetActive(active);
		return c;
	}

	/// <summary>
	/// A prefab as Resources would hold it: under an inactive parent, so only its copies wake.
	/// </summary>
	static T Prefab<T>(string path) where T : Component
	{
		T c = Rig.Prefab<T>(path);
		// Registered under "Prefabs/" plus the path, so code that loads that resource path
		// receives this object.
		Resources.AddAsset("Prefabs/" + path, c.gameObject);
		return c;
	}

	/// <summary>
	/// The cutscene widgets, which the dungeon scene holds; the story pieces stand in an empty room.
	/// With loot, the dungeon also holds what a slain boss drops and shows (GameplayTests).
	/// </summary>
	static Hero BuildStoryScene(bool withLoot = false)
	{
		// Only the loot variant pulls in the boss and drop setup from GameplayTests; either way
		// the result is a hero inside a built dungeon.
		Hero hero = withLoot ? GameplayTests.Dungeon() : Rig.BuildDungeon();
		Rig.WithoutRoom(hero);
		// Turning the level creator off stops its per-frame update, so no new level work runs
		// while a story scene plays.
		hero.levelCreator.enabled = false;
		Cutscene cutscene = Make<Cutscene>("Cutscene");
		cutscene.rigidbodyJumper = Make<CutsceneRigidbodyJumper>("Jumper");
		// The cutscene widget starts disabled so its update does not run on its own.
		cutscene.enabled = false;
		hero.ui.cutscene = cutscene;
		return hero;
	}

	/// <summary>
	/// Builds a story NPC with a Rigidbody2D, a disabled flipper, a hero-facing component with its
	/// own SpriteRenderer, and a TalkingPoint child, which the cutscene scenes reach for.
	/// </summary>
	static T Speaker<T>(string name) where T : Component
	{
		T npc = Make<T>(name);
		npc.gameObject.AddComponent<Rigidbody2D>();
		npc.gameObject.AddComponent<ObjectIsFlipping>().enabled = false;
		npc.gameObject.AddComponent<ObjectAlwaysFacesHero>().spriteRenderer = npc.gameObject.AddComponent<SpriteRenderer>();
		Make<TalkingPoint>("TalkingPoint", npc.transform);
		return npc;
	}

	[Fact]
	public void J37_TriggersStartTheStoryScenesAndTheCaretakerEscapesWhenMrBiggunsFalls()
	{
		Hero hero = BuildStoryScene(true);
		GoGetLaxativeFromTownCC scene = Make<GoGetLaxativeFromTownCC>("GoGetLaxativeFromTownCC");
		// Disabled so the scene only starts when its trigger fires, not on its own update.
		scene.enabled = false;
		scene.mrBigguns = Speaker<RhinoCat>("MrBigguns");
		scene.ladyT = Speaker<QuestGiver>("LadyT");
		// Speaker makes the TalkingPoint child but does not assign it, so the quest giver's field
		// is linked here.
		scene.ladyT.talkingPoint = scene.ladyT.GetComponentInChildren<TalkingPoint>();
		// The exclamation mark starts hidden, as it does in the scene.
		scene.exclamationMark = Make<ExclamationMark>("ExclamationMark", null, false);
		scene.anchor = new GameObject("Anchor");
		scene.humanCage = new GameObject("Cage");
		scene.leaperGibs = new GameObject("Gibs");
		// The prefab's trigger area holds the starter, pointing at its scene.
		scene.trigger.gameObject.AddComponent<CutsceneTrigger>().cutsceneController = scene;

		// SendMessage stands in for the physics callback, handing the hero's collider to the
		// trigger's OnTriggerEnter2D.
		scene.trigger.gameObject.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
		// Entering the trigger marks the laxative quest, makes this scene the hero's controller,
		// stops damage to the hero and shows the black bars.
		Assert.True(hero.ui.homeTownManager.biggunsNeedsLaxative);
		Assert.Same(scene, hero.cutsceneController);
		Assert.False(hero.CanTakeDamage());
		Assert.True(hero.ui.cutsceneBlackBars.activeSelf);

		List<string> lines = new List<string>();
		// At most eight rounds; each waits 2 s, records the shown line, then presses E to advance.
		// lines[7] only exists if the scene is still running for all eight rounds.
		for (int i = 0; i < 8 && scene.isRunning; i++)
		{
			EngineHost.RunFor(2f);
			lines.Add(hero.ui.cutscene.dialogue.text);
			Press(KeyCode.E);
		}
		Assert.Equal(LanguageManager.GetString("Cutscene_MrBigguns_Meow") + "<color=black></color>", lines[0]);
		Assert.StartsWith(LanguageManager.GetString("Cutscene_Tallowmere_PleaseHurry"), lines[7]);
		Assert.False(scene.isRunning);

		// Two more seconds let the scene wind down: the controller is cleared, the bars hide, the
		// camera follows again and the return-home instruction shows.
		EngineHost.RunFor(2f);
		Assert.Null(hero.cutsceneController);
		Assert.False(hero.ui.cutsceneBlackBars.activeSelf);
		Assert.True(hero.ui.cameraContainer.enabled);
		Assert.Equal(LanguageManager.GetString("Cutscene_Instructions_ReturnHome"), hero.ui.collectablesText.instructionsText.text);

		// Caged as RoomCreator holds her, she escapes when Mr Bigguns falls and mourns him to the end.
		QuestGiver ladyT = scene.ladyT;
		ladyT.Init(hero);
		// The cage setup removes her Rigidbody2D, disables her collider, parents her to the cage
		// and gives her a landing point of (3, 2).
		UnityEngine.Object.DestroyImmediate(ladyT.GetComponent<Rigidbody2D>());
		ladyT.gameObject.AddComponent<BoxCollider2D>().enabled = false;
		ladyT.transform.parent = scene.humanCage.transform;
		ladyT.cageEscapeLandingPosition = new Vector2(3f, 2f);
		hero.ui.homeTownManager.ladyTIsCaged = true;
		GameplayTests.AxeWithHitCircle(hero);
		RhinoCatBossBody body = GameplayTests.RhinoCatBoss(hero);
		((RhinoCatBoss)body.boss).ladyT = ladyT;
		// Killing the boss must undo each cage step: parent moves to the current level container,
		// a Rigidbody2D is added back, the collider is enabled and she stands at (3, 2, 0).
		GameplayTests.SwingUntilSlain(body.boss);
		Assert.Same(hero.levelCreator.currentLevelContainer.transform, ladyT.transform.parent);
		Assert.NotNull(ladyT.GetComponent<Rigidbody2D>());
		Assert.True(ladyT.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(new Vector3(3f, 2f, 0f), ladyT.transform.position);
		Assert.False(hero.ui.homeTownManager.ladyTIsCaged);
		Assert.True(hero.ui.homeTownManager.ladyTHasEscapedFromCage);
		// IsType both checks the controller is the mourning scene and returns it typed for the
		// loop below.
		CutsceneController mourning = Assert.IsType<LadyTMournsBiggunsCC>(hero.cutsceneController);
		// Up to five 2 s rounds with an E press each; the asserts then need the scene to have
		// ended and set her return-home and show flags.
		for (int i = 0; i < 5 && mourning.isRunning; i++)
		{
			EngineHost.RunFor(2f);
			Press(KeyCode.E);
		}
		Assert.False(mourning.isRunning);
		Assert.True(hero.ui.homeTownManager.ladyTHasReturnedHomeFromCage);
		Assert.True(hero.ui.homeTownManager.showLadyT);

		// Her finale trigger, handed its scene as RoomCreator does, starts the finale.
		EngineHost.RunFor(2f);
		FinaleCC finale = Make<FinaleCC>("FinaleCC");
		finale.enabled = false;
		finale.ladyT = Make<QuestGiver>("LadyT");
		// The old man starts inactive, as in the scene.
		finale.oldMan = Make<OldMan1>("OldMan1", null, false);
		finale.oldMan.gameObject.AddComponent<ObjectIsFlipping>().enabled = false;
		// The finale trigger needs a collider and a CutsceneTrigger pointing at the finale before
		// the simulated entry can start it.
		finale.ladyT.finaleTrigger.AddComponent<BoxCollider2D>();
		finale.ladyT.finaleTrigger.AddComponent<CutsceneTrigger>().cutsceneController = finale;
		finale.ladyT.finaleTrigger.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
		Assert.Same(finale, hero.cutsceneController);
		Assert.True(finale.isRunning);
	}

	[Fact]
	public void J38_OldManTellsOfTheLaxativeAndHandsItOverThroughHisEvent()
	{
		Hero hero = BuildStoryScene();
		// The item-get component has an inactive neck child and a link back to the hero.
		hero.itemGet = Make<HeroItemGet>("ItemGet", hero.transform);
		hero.itemGet.hero = hero;
		hero.itemGet.neck = Make<CreatureNeck>("Neck", hero.transform, false);
		hero.ui.homeTownManager.biggunsNeedsLaxative = true;
		// Registered as a prefab so the old man's hand-over can load it by path; its anchor is
		// parented under it.
		HeroGotLaxativeCC cc = Prefab<HeroGotLaxativeCC>("HeroGotLaxativeCC");
		cc.anchor = new GameObject("Anchor");
		cc.anchor.transform.parent = cc.transform;
		cc.enabled = false;
		// The laxative prefab gets a Rigidbody2D.
		Prefab<Laxative>("Laxative").gameObject.AddComponent<Rigidbody2D>();

		// The old man stays inactive until the conversation, hand-over and ending are all linked.
		OldMan1 oldMan = Make<OldMan1>("OldMan1", null, false);
		oldMan.talkingPoint = Make<TalkingPoint>("TalkingPoint", oldMan.transform);
		Conversation conversation = new GameObject("Conversation").AddComponent<Conversation>();
		conversation.transform.parent = oldMan.transform;
		conversation.gameObject.AddComponent<CircleCollider2D>();
		// The speech bubble prefab is inactive and holds a Text child.
		conversation.speechBubblePrefab = new GameObject("SpeechBubble");
		conversation.speechBubblePrefab.SetActive(false);
		new GameObject("Text").AddComponent<UnityEngine.UI.Text>().transform.parent = conversation.speechBubblePrefab.transform;
		GiveLaxativeToHero give = conversation.gameObject.AddComponent<GiveLaxativeToHero>();
		// The hand-over component is disabled until the conversation reaches it.
		give.enabled = false;
		give.oldMan = oldMan;
		OldMan1PrepareConvo ending = conversation.gameObject.AddComponent<OldMan1PrepareConvo>();
		ending.oldMan = oldMan;
		conversation.ending = ending;
		oldMan.conversation = conversation;
		oldMan.hero = hero;
		oldMan.gameObject.SetActive(true);
		// Once the old man is active, the conversation already holds five sentences.
		Assert.Equal(5, conversation.sentences.Count);

		// Called directly with the hero's BoxCollider2D to open the conversation.
		conversation.OnTriggerEnter2D(hero.GetComponent<BoxCollider2D>());
		List<string> shown = new List<string>();
		// Each round presses E and waits 3 s, then records the bubble text; five rounds cover all
		// five sentences.
		for (int i = 0; i < 5; i++)
		{
			Press(KeyCode.E);
			EngineHost.RunFor(3f);
			shown.Add(conversation.speechText.text);
		}
		Assert.Equal(LanguageManager.GetString("Mazaar_MrBiggunsNeedsALaxative") + "<color=#00000000></color>", shown[0]);
		Assert.StartsWith(LanguageManager.GetString("Mazaar_GiveThisElixirToHim"), shown[4]);
		// After the last sentence the hero holds the laxative, the conversation is closed, the
		// got-laxative scene runs, and the old man's first sentence becomes the follow-up
		// question.
		Assert.True(hero.ui.homeTownManager.heroHasLaxativeForBigguns);
		Assert.Null(hero.currentConversation);
		Assert.IsType<HeroGotLaxativeCC>(hero.cutsceneController);
		Assert.Equal(LanguageManager.GetString("Mazaar_HaveYouGivenMyElixirToMrBiggunsYet"), conversation.sentences[0].words);

		// Mr Bigguns's head coming into view sets up his laxative scene with Lady T and the cage of the
		// town's scene; seen before that scene is there, it does so the next time.
		Prefab<GiveLaxativeToBiggunsCC>("GiveLaxativeToBiggunsCC").enabled = false;
		RhinoCat bigguns = Speaker<RhinoCat>("MrBigguns");
		bigguns.conversation = Make<Conversation>("Conversation", bigguns.transform);
		bigguns.conversation.gameObject.AddComponent<CircleCollider2D>().enabled = false;
		RhinoCatHead head = Make<RhinoCatHead>("Head", bigguns.transform, false);
		head.gameObject.AddComponent<SpriteRenderer>();
		head.mrBigguns = bigguns;
		head.gameObject.SetActive(true);
		// This first sighting comes before any town scene exists.
		head.gameObject.SendMessage("OnBecameVisible");
		GoGetLaxativeFromTownCC town = Make<GoGetLaxativeFromTownCC>("GoGetLaxativeFromTownCC");
		town.enabled = false;
		// The tag is what makes the town scene findable, so the second sighting can copy its cage.
		town.gameObject.tag = "GoGetLaxativeFromTownCC";
		head.gameObject.SendMessage("OnBecameVisible");
		// After the second sighting the laxative scene points at Mr Bigguns and the town scene's
		// cage, and his conversation collider is turned on.
		Assert.Same(bigguns, bigguns.giveLaxativeToBiggunsCC.mrBigguns);
		Assert.Same(town.humanCage, bigguns.giveLaxativeToBiggunsCC.humanCage);
		Assert.True(bigguns.conversation.GetComponent<CircleCollider2D>().enabled);
	}

	[Fact]
	public void J39_EachKittenTakenAddsMaxHealthAndScoresGoToThatKittensTable()
	{
		Hero hero = BuildStoryScene();
		// Health 40 of 100, so the sacrifice's effect on both values shows.
		hero.maxHealth = 100;
		hero.health = 40;
		PixelKittenBasket basket = Make<PixelKittenBasket>("PixelKittenBasket");
		// Eight kittens: indexes 0 to 3 in the top row, 4 to 7 in the bottom row.
		for (int i = 0; i < 8; i++)
			(i < 4 ? basket.topRowKittens : basket.bottomRowKittens).Add(new GameObject("Kitten" + i));
		basket.Init(hero);
		CatLady catLady = Make<CatLady>("CatLady", null, false);
		catLady.conversation = new GameObject("Conversation").AddComponent<Conversation>();
		catLady.basket = basket;
		catLady.hero = hero;
		catLady.gameObject.SetActive(true);

		catLady.PrepConvo();
		Assert.Equal(8, catLady.conversation.sentences.Count);
		// Before any sacrifice the conversation has eight sentences, the third offering +10 max
		// health.
		Assert.Equal(LanguageManager.GetString("Esmerelda_SacrificeAKittenForPlus10MaxHealth"), catLady.conversation.sentences[2].words);

		// The last kitten of the top row is the one expected to go first.
		GameObject firstKitten = basket.topRowKittens[3];
		// The basket gets a collider that the hero's trigger entry can report, then the interact
		// key takes a kitten.
		hero.OnTriggerEnter2D(basket.gameObject.AddComponent<BoxCollider2D>());
		Press(hero.input.interact.keyboardKeyCode);
		// Unity's overloaded == treats a destroyed object as null, which Assert.Null would not
		// see.
		Assert.True(firstKitten == null);
		Assert.Equal(3, basket.topRowKittens.Count);
		Assert.Equal(1, hero.kittensSacrificed);
		// Max health goes from 100 to 110 and health from 40 to 110, so the sacrifice also fills
		// health to the new max.
		Assert.Equal(110, hero.maxHealth);
		Assert.Equal(110, hero.health);
		catLady.PrepConvo();
		// Preparing again after a sacrifice changes the opening line.
		Assert.Equal(LanguageManager.GetString("Esmerelda_ThatFeelsBetterDoesntIt"), catLady.conversation.sentences[0].words);

		YouHaveDied youHaveDied = hero.ui.youHaveDied;
		youHaveDied.hero = hero;
		youHaveDied.score = new HighScore();
		youHaveDied.score.roomsCleared = 3;
		youHaveDied.score.kittensSacrificed = hero.kittensSacrificed;
		youHaveDied.SaveScore();
		// With one kitten sacrificed, the score lands in list 1 and list 0 stays empty.
		Assert.Single(FileLoader.GetHighScoreList(1, DataLocation.Disk).highScores);
		Assert.Empty(FileLoader.GetHighScoreList(0, DataLocation.Disk).highScores);
	}

	[Fact]
	public void J40_HoldingInteractRevivesAFallenCoopHeroAndTheHudsFollow()
	{
		Hero hero = BuildStoryScene();
		// Ten health, so the 100 damage below is enough to fell the copy.
		hero.maxHealth = 10;
		hero.health = 10;
		hero.reviveTrigger.AddComponent<BoxCollider2D>();
		// The revive bar is a hidden child of the hero.
		hero.reviveBar = Make<ReviveBar>("ReviveBar", hero.transform, false);
		hero.gameObject.AddComponent<RevivingAHero>().enabled = false;
		hero.GetComponent<RevivingAHero>().hero = hero;
		// Two player names and one input type describe a two-player local game.
		hero.ui.gameInfo.playerNames.Add("Ann");
		hero.ui.gameInfo.playerNames.Add("Bob");
		hero.ui.gameInfo.PlayerInputTypes.Add(LocalCoopSetupInputType.Xbox);
		// Instantiate copies the whole hero, so the copy gets its own revive trigger, bar and
		// RevivingAHero; it becomes player 2.
		Hero hero2 = ((GameObject)UnityEngine.Object.Instantiate(hero.gameObject)).GetComponent<Hero>();
		hero2.name = "Hero2";
		hero2.player.number = 2;
		hero2.GetComponent<RevivingAHero>().hero = hero2;
		WarningMessage warning = Make<WarningMessage>("WarningMessage", null, false);
		warning.ui = hero.ui;
		warning.gameObject.SetActive(true);
		hero.ui.playerHudManager = Make<PlayerHudManager>("PlayerHudManager");
		// Two HUDs, each 200 wide, for the layout check below.
		for (int i = 0; i < 2; i++)
		{
			PlayerHud hud = Make<PlayerHud>("PlayerHud" + i);
			hud.background.pixelInset = new Rect(0f, 0f, 200f, 80f);
			hero.ui.playerHudManager.huds.Add(hud);
		}

		hero2.DealDamage(100, ElementType.Physical);
		EngineHost.Frame();
		Assert.False(hero2.isAlive);
		Assert.True(hero2.reviveTrigger.activeSelf);
		// Player 2's fall shows a warning with the second name put in place of %PLAYER_NAME%, and
		// the glow turns on.
		Assert.Equal(LanguageManager.GetString("Warning_PlayerNameHasFallen").Replace("%PLAYER_NAME%", "Bob") + "\n", warning.text.text);
		Assert.True(warning.glow.gameObject.activeSelf);
		// With two HUDs laid out around 960 of 1920 with a 5 gap, the left one starts at (960 − 5
		// − 200) / 1920 ≈ 0.3932 and the right at 965 / 1920 ≈ 0.5026.
		Assert.Equal((960f - 5f - 200f) / 1920f, hero.ui.playerHudManager.huds[0].transform.localPosition.x, 4);
		Assert.Equal((960f + 5f) / 1920f, hero.ui.playerHudManager.huds[1].transform.localPosition.x, 4);

		// Letting go early cancels the revive.
		hero.OnTriggerEnter2D(hero2.reviveTrigger.GetComponent<BoxCollider2D>());
		// Holding E for 1 s shows the bar; releasing before the revive finishes hides it and
		// leaves the copy fallen.
		EngineHost.SetKey(KeyCode.E, true);
		EngineHost.RunFor(1f);
		Assert.True(hero2.reviveBar.gameObject.activeSelf);
		EngineHost.SetKey(KeyCode.E, false);
		EngineHost.Frame();
		Assert.False(hero2.isAlive);
		Assert.False(hero2.reviveBar.gameObject.activeSelf);

		EngineHost.SetKey(KeyCode.E, true);
		// A 3.6 s hold completes the revive, bringing the copy back with 4 of its 10 max health
		// and hiding the trigger, bar and warning glow.
		EngineHost.RunFor(3.6f);
		EngineHost.SetKey(KeyCode.E, false);
		EngineHost.Frame();
		Assert.True(hero2.isAlive);
		Assert.Equal(4, hero2.health);
		Assert.False(hero2.reviveTrigger.activeSelf);
		Assert.False(hero2.reviveBar.gameObject.activeSelf);
		Assert.False(warning.glow.gameObject.activeSelf);
	}

	[Fact]
	public void J41_VersioniaTellsOfANewerVersionOnlyWhenOneIsKnown()
	{
		Hero hero = BuildStoryScene();
		VersionChecker versionChecker = hero.levelCreator.versionChecker;
		// A known latest version of 200, against the running 194 the next asserts expect.
		versionChecker.latestVersion = 200;
		Versionia versionia = Make<Versionia>("Versionia", null, false);
		versionia.conversation = new GameObject("Conversation").AddComponent<Conversation>();
		versionia.gameObject.SetActive(true);

		// This list is held across the calls below, so the later asserts count on
		// PrepareConversation refilling the same list object.
		List<ConversationSentence> sentences = versionia.conversation.sentences;
		Assert.Equal(4, sentences.Count);
		// The third sentence joins the running-version line and the release line with two spaces.
		Assert.Equal(LanguageManager.GetString("Versionia_YoureUsingVersionX").Replace("%NUMBER%", "194") + "  "
			+ LanguageManager.GetString("Versionia_VersionXHasBeenReleased").Replace("%NUMBER%", "200"), sentences[2].words);
		Assert.True(versionia.conversation.isImportant);

		// Equal to the running version, so the conversation opens with the reception line and is
		// no longer marked important.
		versionChecker.latestVersion = 194;
		versionia.PrepareConversation();
		Assert.Equal(LanguageManager.GetString("Versionia_CellularReceptionIsntGreat"), sentences[0].words);
		Assert.False(versionia.conversation.isImportant);
		// A latest version of -1 leaves only one sentence.
		versionChecker.latestVersion = -1;
		versionia.PrepareConversation();
		Assert.Equal(LanguageManager.GetString("Versionia_IWishThisDungeon"), Assert.Single(sentences).words);
	}

	[Fact]
	public void J42_PauseMenuGetsTheTipsAndAFailedNewsRequestAddsNothing()
	{
		Hero hero = BuildStoryScene();
		// One frame is enough for the pause menu to start its news and load the tips.
		EngineHost.Frame();
		MassiveGui massiveGui = hero.ui.massiveGui;
		NewsParser newsParser = massiveGui.newsParser;
		Assert.True(newsParser.newsHasBeenStarted);
		List<MassiveGuiPanelItem> tips = massiveGui.newsCat.items;
		// 36 tips, checked by the ids of the first and last.
		Assert.Equal(36, tips.Count);
		Assert.Equal("DungeonTip.226", tips[0].newsUpdateId);
		Assert.Equal("DecalsAndBodyPartsTip.303", tips[35].newsUpdateId);

		// A request that cannot succeed; the parser must switch itself off and leave the tip count
		// at 36.
		newsParser.www = new WWW("http://news.invalid/news.txt");
		newsParser.enabled = true;
		EngineHost.Frame();
		Assert.False(newsParser.enabled);
		Assert.Equal(36, tips.Count);
	}

	static Tutorial MakeTutorial(Hero hero)
	{
		// Activating the tutorial's object is what runs its start-up.
		hero.ui.tutorial.gameObject.SetActive(true);
		return hero.ui.tutorial;
	}

	[Fact]
	public void J43_TutorialStepsFollowTheInputsAndFinishOnce()
	{
		Hero hero = BuildStoryScene();
		Tutorial tutorial = MakeTutorial(hero);
		// After 3 s the tutorial has started with eight instructions and shows the first.
		EngineHost.RunFor(3f);
		Assert.True(tutorial.hasStarted);
		Assert.Equal(8, tutorial.instructions.Count);
		Assert.Equal(tutorial.instructions[0], tutorial.visibleText.text);

		// A then D move the tutorial to step 1; five Space presses reach step 2.
		Press(KeyCode.A);
		Press(KeyCode.D);
		Assert.Equal(1, tutorial.position);
		for (int i = 0; i < 5; i++) Press(KeyCode.Space);
		Assert.Equal(2, tutorial.position);
		// Holding right for 1.1 s then waiting 0.5 s reaches step 3.
		EngineHost.SetKey(KeyCode.RightArrow, true);
		EngineHost.RunFor(1.1f);
		EngineHost.SetKey(KeyCode.RightArrow, false);
		EngineHost.RunFor(0.5f);
		Assert.Equal(3, tutorial.position);
		for (int i = 0; i < 4; i++) { Press(KeyCode.LeftArrow); EngineHost.RunFor(1f); }
		Assert.Equal(4, tutorial.position);
		for (int i = 0; i < 4; i++) Press(i % 2 == 0 ? KeyCode.UpArrow : KeyCode.DownArrow);
		Assert.Equal(5, tutorial.position);
		Press(KeyCode.I);
		Assert.Equal(6, tutorial.position);
		EngineHost.RunFor(1f);
		// Escape and a 0.3 s Shift hold move to step 7, the last of the eight instructions.
		Press(KeyCode.Escape);
		EngineHost.RunFor(1f);
		EngineHost.SetKey(KeyCode.LeftShift, true);
		EngineHost.RunFor(0.3f);
		EngineHost.SetKey(KeyCode.LeftShift, false);
		EngineHost.Frame();
		Assert.Equal(7, tutorial.position);
		Assert.Equal(tutorial.instructions[7], tutorial.visibleText.text);
		// At step 7 the finished flag is not stored yet; after 4 more seconds the tutorial turns
		// itself off and hides its canvas.
		Assert.False(PlayerPrefs.HasKey("FinishedTutorial"));
		EngineHost.RunFor(4f);
		Assert.False(tutorial.enabled);
		Assert.False(tutorial.canvasContainer.activeSelf);

		Restart();
		// By the end of the run the flag holds 1, and a fresh scene then never starts the
		// tutorial.
		Assert.Equal(1, PlayerPrefs.GetInt("FinishedTutorial"));
		hero = BuildStoryScene();
		tutorial = MakeTutorial(hero);
		EngineHost.RunFor(3f);
		Assert.False(tutorial.hasStarted);
	}

	[Fact]
	public void J44_CombatLogKeepsFiftyTimedEntriesAndShowsWhileHeld()
	{
		Hero hero = BuildStoryScene();
		// 3600 s from the saved game, so the first time shown is 01:00:00.
		hero.timeElapsedFromPreviousSavedGame = 3600f;
		CombatLog combatLog = hero.ui.combatLog;
		combatLog.iconGroupPrefab = Prefab<CombatLogIconGroup>("CombatLogIconGroup").gameObject;
		CombatLogController controller = Make<CombatLogController>("CombatLogController");
		controller.combatLog = combatLog;
		EngineHost.Frame();
		// One frame builds 50 icon groups from the registered prefab.
		Assert.Equal(50, combatLog.iconGroups.Count);

		// 54 entries plus the textured one make 55; the log keeps 50, so Entry 0 to Entry 4 are
		// dropped and Entry 5 is first.
		for (int i = 0; i < 54; i++) combatLog.AddEntry("Entry " + i);
		Texture skull = new Texture(), sword = new Texture(), shield = new Texture();
		CombatLogEvent last = combatLog.AddEntryWithTextures("Last", skull, sword, shield);
		Assert.Equal(50, combatLog.events.Count);
		Assert.Equal("Entry 5", combatLog.events[0].description);
		// Only the first of the three textures is kept on the event.
		Assert.Null(last.texture2);
		Assert.Null(last.texture3);

		// While Tab is held the log shows and the corner GUIs hide; the text ends with the newest
		// entries and the first icon group shows the skull.
		EngineHost.SetKey(KeyCode.Tab, true);
		EngineHost.Frame();
		Assert.True(combatLog.gameObject.activeSelf);
		Assert.False(hero.ui.cornerGUIs.activeSelf);
		Assert.EndsWith("\nEntry 53\nLast", combatLog.thisGuiText.text);
		Assert.StartsWith("\n01:00:00", combatLog.times.text);
		Assert.Same(skull, combatLog.iconGroups[0].icon1.texture);
		EngineHost.SetKey(KeyCode.Tab, false);
		EngineHost.Frame();
		Assert.False(combatLog.gameObject.activeSelf);

		// Once locked, AddEntry adds nothing and returns null.
		combatLog.isLocked = true;
		Assert.Null(combatLog.AddEntry("After death"));
	}

	[Fact]
	public void J45_CameraFollowsTheHeroAndTheHudShowsItsCounters()
	{
		Hero hero = BuildStoryScene();
		hero.maxHealth = 1000;
		hero.health = 1000;
		// After 4 s the camera container sits at the hero's (10, 4) to one decimal.
		hero.transform.position = new Vector3(10f, 4f, 0f);
		EngineHost.RunFor(4f);
		Assert.Equal(10f, hero.ui.cameraContainer.transform.position.x, 1);
		Assert.Equal(4f, hero.ui.cameraContainer.transform.position.y, 1);

		hero.GiveCoins(1250);
		HeroCollectablesText.UpdateCoinText(hero);
		hero.souls = 7;
		hero.maxSouls = 10;
		HeroCollectablesText.UpdateSoulText(hero);
		hero.smallKeys = 2;
		hero.UpdateCollectablesText();
		hero.kittensSacrificed = 1;
		hero.health = 990;
		EngineHost.Frame();
		HeroCollectablesText text = hero.ui.collectablesText;
		// Coins show with a thousands separator, souls and health are padded with six spaces as
		// value / max, and the kitten counter is shown once one kitten is gone.
		Assert.Equal("1,250", text.coinText.text);
		Assert.Equal("      7 / 10", text.soulText.text);
		Assert.Equal("2", text.smallKeyText.text);
		Assert.Equal("1", text.kittenText.text);
		Assert.True(text.kittenText.gameObject.activeSelf);
		Assert.Equal("      990 / 1,000", hero.ui.heroHealthText.GetComponent<HeroHealthText>().thisGuiText.text);
	}

	[Fact]
	public void J46_DemoTimerCountsDownAndEndsTheRunOnce()
	{
		Hero hero = BuildStoryScene();
		DemoManager demo = Make<DemoManager>("DemoManager", null, false);
		demo.gameObject.AddComponent<UnityEngine.UI.Text>();
		// 70 s allowed; the manager is inactive for the first second of the run.
		demo.secondsAllowed = 70f;
		demo.heroObject = hero.gameObject;
		EngineHost.RunFor(1f);
		demo.gameObject.SetActive(true);
		EngineHost.RunFor(4.5f);
		// 4.5 s after activation the timer reads 1:05 of the 70 s, and the hero lives.
		Assert.Equal("DEMO\n<size=16>1:05</size>", demo.GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(hero.isAlive);

		// 66 more seconds pass the limit: the hero dies, the manager disables itself, the death
		// screen shows, and only one skull entry is logged.
		EngineHost.RunFor(66f);
		Assert.False(hero.isAlive);
		Assert.False(demo.enabled);
		Assert.True(hero.ui.youHaveDied.gameObject.activeSelf);
		Assert.Equal(1, hero.ui.combatLog.events.FindAll(e => e.texture1 == hero.ui.combatLog.skullTexture).Count);
	}

	[Fact]
	public void J47_MenuCheatReachesTheConsoleAndItsLineBlocksSavesScoresAndChallenges()
	{
		Hero hero = BuildStoryScene();
		hero.maxHealth = 100;
		EngineHost.Frame();
		MassiveGui massiveGui = hero.ui.massiveGui;
		// A main-menu item bound to the MaxHealthUp action, made current and selected with the
		// menu slid up.
		MassiveGuiPanelItem cheat = massiveGui.leftPanel.CreateItem("Max Health Up", "#ffffff", "", null, massiveGui.mainCat);
		cheat.action = MassiveGuiPanelItemAction.MaxHealthUp;
		massiveGui.mainCat.SetAsCurrentCategory();
		massiveGui.SlideUp();
		massiveGui.mainCat.SetSelectedItem(cheat);
		EngineHost.RunFor(0.5f);
		// Confirming the item after 0.5 s raises max health from 100 to 110 and shows its name as
		// a cheat line.
		Press(Game.GetReturnKeyCode());
		Assert.Equal(110, hero.maxHealth);
		Assert.True(hero.ui.devConsole.cheatLines.gameObject.activeSelf);
		Assert.Equal("Max Health Up", hero.ui.devConsole.cheatLines.text);

		// The save folder is listed first, so the later comparison proves the game save, score
		// save and challenge save wrote no file.
		string[] before = System.IO.Directory.GetFiles(GameSaver.GetSavePath());
		GameSaver.global.SaveGame();
		hero.ui.youHaveDied.hero = hero;
		hero.ui.youHaveDied.score = new HighScore();
		hero.ui.youHaveDied.SaveScore();
		ChallengeManager.Get().SaveToDisk(hero);
		Assert.Equal(before, System.IO.Directory.GetFiles(GameSaver.GetSavePath()));
		Assert.False(hero.CanSubmitAchievements());
	}

	[Fact]
	public void J48_TogglersHideTheirObjectsAndPlatformTagsPickItemsAndDefaults()
	{
		Hero hero = BuildStoryScene();
		EngineHost.Frame();
		// Each toggler is added to an inactive object; on activation the object switches itself
		// off.
		foreach (Type toggler in new Type[] { typeof(DesktopToggler), typeof(SteamToggler), typeof(VersioniaToggler) })
		{
			GameObject marked = new GameObject(toggler.Name);
			marked.SetActive(false);
			marked.AddComponent(toggler);
			marked.SetActive(true);
			Assert.False(marked.activeSelf);
		}
		Assert.Contains(hero.ui.massiveGui.newGameCat.items, i => i.action == MassiveGuiPanelItemAction.CreateNewLocalCoopGame);

		new GameObject("FpsManager").AddComponent<FpsManager>();
		// With no platform tag the stored target is -1.
		Assert.Equal(-1, PlayerPrefs.GetInt("TargetFPS"));
		// Prefs are cleared so the earlier -1 cannot carry over; the IS_ANDROID tag then gives a
		// stored target of 60, a frame rate of 60 and vSync off.
		PlayerPrefs.DeleteAll();
		new GameObject("IS_ANDROID").tag = "IS_ANDROID";
		new GameObject("FpsManager").AddComponent<FpsManager>();
		Assert.Equal(60, PlayerPrefs.GetInt("TargetFPS"));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(0, QualitySettings.vSyncCount);
	}
}
