/*
 * Tests of dying, scoring and progress records. Each test builds a dungeon through Rig, then
 * drives the game's own objects: YouHaveDied saves scores into per-kitten tables, ChallengeManager
 * and LocalAchievementManager keep their records in dataFolder, and LeaderboardSubmissionHelper
 * queues uploads. The tests check what FileLoader and the managers read back, including after
 * Restart, which keeps the files on disk. WireDeathScreen and SaveScore read hero.ui, so they must
 * run after Rig.BuildDungeon.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ScoreTests : GameTest
{
	// The death screen and the high-score table as the dungeon scene holds them (inactive until shown).
	static void WireDeathScreen(Hero hero)
	{
		MyUI ui = hero.ui;
		ui.youHaveDied.gameObject.tag = "YouHaveDied";
		HighScoresGUI gui = ui.highScoresGUI;
		gui.gameObject.AddComponent<AudioSource>();
		gui.highScoreLists = new HighScoreList[10];
		// -1 means no row is highlighted; a saved score sets this to the row holding the new
		// entry.
		gui.rowToHighlight = -1;
		gui.highlightColor = new Color(1f, 0.8f, 0f, 1f);
		// Only one row is added here, yet the first test later expects ten rows, so the table's
		// other rows do not come from this helper.
		GameObject row = new GameObject("Row1");
		row.transform.parent = gui.rowsContainer.transform;
		row.AddComponent<GUIText>();
		gui.highScoreRows.Add(Rig.Add<HighScoreRow>(row.transform));
	}

	/// <summary>
	/// Stores a finished run on the death screen and saves it the way a real death does. The date
	/// is fixed so saved scores never depend on the clock.
	/// </summary>
	static void SaveScore(Hero hero, int kittens, int rooms, int seconds)
	{
		YouHaveDied death = hero.ui.youHaveDied;
		death.hero = hero;
		death.score = new HighScore { kittensSacrificed = kittens, roomsCleared = rooms, secondsPlayed = seconds, dateTime = new DateTime(2019, 3, 4) };
		death.SaveScore();
	}

	/// <summary>
	/// Finds the saved table for one kitten count whatever its extension. It returns null when
	/// there is no such file, and also when several match.
	/// </summary>
	string TableFile(int kittens)
	{
		string[] files = Directory.GetFiles(dataFolder, "HighScoreList_KittensSacrificed_" + kittens + ".*");
		return files.Length == 1 ? files[0] : null;
	}

	[Fact]
	public void J14_DeathShowsStatsSavesTheRankedScoreAndShowsTheTables()
	{
		Hero hero = Rig.BuildDungeon();
		WireDeathScreen(hero);
		Rig.WithoutRoom(hero);
		// Eleven scores for zero kittens, with rooms 0 to 10 at 100 seconds each, fill the table;
		// one score with one kitten fills a second table.
		for (int rooms = 0; rooms <= 10; rooms++)
			SaveScore(hero, 0, rooms, 100);
		SaveScore(hero, 1, 42, 600);
		// The saves above set the highlight, so it is cleared here; the death must set it again by
		// itself.
		hero.ui.highScoresGUI.rowToHighlight = -1;
		// Takes the table file's extension, so the run's save is given the same extension the game
		// writes.
		string suffix = Path.GetFileName(TableFile(0)).Substring("HighScoreList_KittensSacrificed_0".Length);
		string runSave = Path.Combine(dataFolder, "SavedGame_1Player" + suffix);
		File.WriteAllText(runSave, "run");

		// With health 1, five physical damage kills the hero. The death screen then shows 5 rooms
		// from these 7, and a time of 50 seconds from the 50.5 elapsed.
		hero.levelCreator.roomsClearedInPreviousGame = 7;
		hero.timeElapsedFromPreviousSavedGame = 50.5f;
		hero.health = 1;
		hero.DealDamage(5, ElementType.Physical);
		YouHaveDied death = hero.ui.youHaveDied;
		Assert.True(death.gameObject.activeSelf);
		// Dying deletes the run's saved game.
		Assert.False(File.Exists(runSave));

		EngineHost.RunFor(2.1f);
		Press(KeyCode.Space);
		EngineHost.RunFor(1.5f);
		Assert.Equal(1, death.phase);
		Assert.EndsWith("  5", death.roomsCleared.text);
		HighScoreList table = FileLoader.GetHighScoreList(0, DataLocation.Disk);
		// The table stays at eleven entries: the new score pushes out the lowest one (0 rooms). It
		// lands at index 5, with 50 seconds, ahead of the older 5-room score with 100 seconds.
		Assert.Equal(11, table.highScores.Count);
		Assert.Equal(new[] { 10, 9, 8, 7, 6, 5, 5, 4, 3, 2, 1 }, table.highScores.ConvertAll(s => s.roomsCleared));
		Assert.Equal(50, table.highScores[5].secondsPlayed);
		// The highlight value 6 marks the row at list index 5, which the colour check below
		// confirms.
		Assert.Equal(6, hero.ui.highScoresGUI.rowToHighlight);

		Press(KeyCode.Space);
		EngineHost.RunFor(2f);
		Assert.Equal(3, death.phase);
		HighScoresGUI gui = hero.ui.highScoresGUI;
		// Ten rows are shown although the table holds eleven scores.
		Assert.Equal(10, gui.highScoreRows.Count);
		Assert.Equal("5", gui.highScoreRows[5].roomsCleared.text);
		// Seconds are shown as h:mm:ss. 50 gives 0:00:50, 100 gives 0:01:40 and 600 gives 0:10:00.
		Assert.Equal("0:00:50", gui.highScoreRows[5].timePlayed.text);
		Assert.Equal(gui.highlightColor, gui.highScoreRows[5].roomsCleared.color);
		Assert.Equal(Color.white, gui.highScoreRows[6].roomsCleared.color);
		Assert.Equal("0:01:40", gui.highScoreRows[6].timePlayed.text);

		// D pages to the one-kitten table. It holds a single score, so the second row is blank.
		Press(KeyCode.D);
		Assert.Equal(1, gui.currentKittenNumber);
		Assert.Equal("42", gui.highScoreRows[0].roomsCleared.text);
		Assert.Equal("0:10:00", gui.highScoreRows[0].timePlayed.text);
		Assert.Equal(string.Empty, gui.highScoreRows[1].roomsCleared.text);
	}

	[Fact]
	public void J14_DamagedTableIsReplacedByTheNextDeaths()
	{
		Hero hero = Rig.BuildDungeon();
		WireDeathScreen(hero);
		SaveScore(hero, 2, 1, 10);
		// Overwrites the table with unreadable text. The next save then starts a new table, so the
		// 1-room score is lost and only 4 and 3 remain.
		File.WriteAllText(TableFile(2), "half-written table");
		SaveScore(hero, 2, 3, 30);
		SaveScore(hero, 2, 4, 40);
		HighScoreList table = FileLoader.GetHighScoreList(2, DataLocation.Disk);
		Assert.Equal(new[] { 4, 3 }, table.highScores.ConvertAll(s => s.roomsCleared));
	}

	[Fact]
	public void J14_VisibleCheatLineSavesNoScore()
	{
		Hero hero = Rig.BuildDungeon();
		WireDeathScreen(hero);
		// While the console's cheat lines are visible, saving writes no table at all.
		hero.ui.devConsole.cheatLines.gameObject.SetActive(true);
		SaveScore(hero, 0, 9, 10);
		Assert.Null(TableFile(0));
	}

	[Fact]
	public void J15_ChallengeProgressIsRecordedSavedAndReadBack()
	{
		Hero hero = Rig.BuildDungeon();
		ChallengeManager challengeManager = ChallengeManager.Get();
		// The manager holds 24 challenges. Making one current also creates an object with the
		// challenge-mode tag.
		Assert.Equal(24, challengeManager.challenges.Count);
		Challenge bloat = challengeManager.challenges.Find(c => c.type == ChallengeType.BloatChallenge);
		challengeManager.SetCurrentChallenge(bloat);
		Assert.NotNull(GameObject.FindWithTag("CHALLENGE_MODE_IS_ACTIVE"));
		// Finishing the room records the run's rooms cleared (20) as the challenge's best,
		// together with a time.
		hero.levelCreator.roomsClearedInPreviousGame = 20;
		FinishRoom(hero);
		Assert.Equal(20, bloat.highestRoomReached);
		Assert.True(bloat.timeAchieved > 1);
		Assert.Single(Directory.GetFiles(dataFolder, "Challenges.*"));

		// After the restart one frame runs, so the manager can load the challenges file. The
		// progress survives, but no challenge is current any more.
		Restart();
		hero = Rig.BuildDungeon();
		EngineHost.Frame();
		challengeManager = ChallengeManager.Get();
		Challenge loaded = challengeManager.challenges.Find(c => c.type == ChallengeType.BloatChallenge);
		Assert.Equal(20, loaded.highestRoomReached);
		Assert.Equal(bloat.timeAchieved, loaded.timeAchieved);
		Assert.Equal(ChallengeType.None, challengeManager.currentChallenge.type);
		challengeManager.UpdateBreadcrumbs(hero);
		string breadcrumb = hero.ui.massiveGui.challengesCat.breadcrumbName;
		// The breadcrumb counts one challenge with progress out of 24 and shows the room reached.
		Assert.Contains("1 / 24", breadcrumb);
		Assert.Contains("20 ", breadcrumb);
	}

	// RoomCreator's last step for a room the earlier steps would have built.
	static void FinishRoom(Hero hero)
	{
		LevelCreator lc = hero.levelCreator;
		// Setting the step to 10 skips the generation steps and runs only the last one, on the
		// room Rig.WithoutRoom supplies, during the next frame.
		lc.roomToCreate = Rig.WithoutRoom(hero);
		RoomCreator roomCreator = lc.gameObject.AddComponent<RoomCreator>();
		roomCreator.lc = lc;
		roomCreator.hero = hero;
		roomCreator.step = 10;
		EngineHost.Frame();
	}

	[Fact]
	public void J16_DeathScoresQueueThenUploadInTurnAndBetaDropsThem()
	{
		// The tagged objects make the scene look like a store build. hero.ui then finds the
		// SteamManager object by its tag.
		new GameObject("IS_STEAM").tag = "IS_STEAM";
		GameObject steam = new GameObject("SteamManager");
		steam.tag = "SteamManager";
		steam.AddComponent<SteamManager>();
		new GameObject("SteamCallbackHelper").AddComponent<SteamCallbackHelper>().gameObject.tag = "SteamCallbackHelper";
		Hero hero = Rig.BuildDungeon();
		Assert.Equal(steam, hero.ui.steamManager);
		LeaderboardSubmissionHelper helper = new GameObject("LeaderboardSubmissionHelper").AddComponent<LeaderboardSubmissionHelper>();
		// In its first frame the helper tags itself. A second helper destroys itself, so Unity's
		// overloaded == reports it as null.
		EngineHost.Frame();
		Assert.Equal("LeaderboardSubmissionHelper", helper.gameObject.tag);
		LeaderboardSubmissionHelper copy = new GameObject().AddComponent<LeaderboardSubmissionHelper>();
		EngineHost.Frame();
		Assert.True(copy == null);

		hero.levelCreator.roomsClearedInPreviousGame = 7;
		// Starting a new game queues this run's score of 5 (from 7 rooms) for leaderboards 0 and
		// 1.
		YouHaveDied.CreateNewGame();
		Assert.Equal(new[] { "0:5", "1:5" }, helper.scoresToSubmit.ConvertAll(s => s.leaderboardIndex + ":" + s.score));
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// Each frame uploads one queued score; both uploads fail and are logged, and the queue
			// ends empty and idle.
			EngineHost.Frame();
			Assert.Single(helper.scoresToSubmit);
			EngineHost.Frame();
			Assert.Empty(helper.scoresToSubmit);
			Assert.False(helper.submitting);
			Assert.Equal(2, log.ToString().Split("Leaderboard score upload failed.").Length - 1);

			Challenge bloat = ChallengeManager.Get().challenges.Find(c => c.type == ChallengeType.BloatChallenge);
			ChallengeManager.Get().SetCurrentChallenge(bloat);
			bloat.highestRoomReached = 20;
			// With a challenge current, the score goes to that challenge's leaderboard (index 32)
			// with its best room, 20.
			new GameObject("HighScoreSubmitter").AddComponent<HighScoreSubmitter>().SubmitScore(hero);
			Assert.Equal(new[] { "32:20" }, helper.scoresToSubmit.ConvertAll(s => s.leaderboardIndex + ":" + s.score));

			// Once a SteamBetaManager exists, a submission logs that beta mode is active and
			// queues nothing, so the queue still holds its one entry.
			new GameObject("SteamBetaManager").AddComponent<SteamBetaManager>();
			new GameObject("HighScoreSubmitter").AddComponent<HighScoreSubmitter>().SubmitScore(hero);
		}
		finally { Console.SetOut(console); }
		Assert.Contains("Beta mode is active", log.ToString());
		Assert.Single(helper.scoresToSubmit);
	}

	[Fact]
	public void J17_AchievementMessageReachesItsReceiverIsSavedAndReadBackAfterRestart()
	{
		LocalAchievementManager manager = BuildLocalAchievements();
		Hero hero = Rig.BuildDungeon();
		Resources.AddAsset("Prefabs/Heart", Rig.Prefab<Heart>("Heart").gameObject);
		hero.health = 1;
		// Healing from 1 health with a super heart earns "Heal Please". It also writes the
		// achievements file.
		HealHero.GiveSuperHeart(hero);
		Assert.Equal(1, manager.GetNumberOfAchievementsEarned());
		Assert.Single(Directory.GetFiles(dataFolder, "LocalAchievements.*"));
		double earnedAt = manager.GetAchievement("Heal Please").timeAchieved;
		// The earned time is in Unix seconds, and must lie within a minute of now.
		Assert.True(Math.Abs(LocalAchievementManager.GetUnixTimestampFromDateTime(DateTime.Now) - earnedAt) < 60);

		Restart();
		manager = BuildLocalAchievements();
		// After the restart the file yields the same timestamp; an unearned achievement reads 0.
		Assert.Equal(earnedAt, manager.GetAchievement("Heal Please").timeAchieved);
		Assert.Equal(0, manager.GetAchievement("Room 10").timeAchieved);
		Assert.Equal(1, manager.GetNumberOfAchievementsEarned());
	}

	// The scene's manager with its list of achievements by English title.
	static LocalAchievementManager BuildLocalAchievements()
	{
		GameObject go = new GameObject("LocalAchievementManager");
		go.tag = "LOCAL_ACHIEVEMENT_MANAGER";
		// The object stays inactive while the list is filled. Unity then runs the manager's
		// start-up code only on activation, with both achievements already present.
		go.SetActive(false);
		LocalAchievementManager manager = go.AddComponent<LocalAchievementManager>();
		manager.achievements.Add(new LocalAchievement { title = "Room 10" });
		manager.achievements.Add(new LocalAchievement { title = "Heal Please" });
		go.SetActive(true);
		return LocalAchievementManager.Get();
	}
}
