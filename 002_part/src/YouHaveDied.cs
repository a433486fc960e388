/*
 * Runs the death screen as a phase machine driven by Update. Show sets phase -2, and two seconds
 * later a named Invoke sets phase -1. A press then calls ShowRoomsCleared, which reveals one
 * statistic every 0.2 seconds through chained Invokes while phase 0 darkens the background. The
 * last step, ShowPunishmentsActivated, saves the score into the sorted high-score file and sets
 * phase 1. A press slides the high scores in (phase 2), and in phase 3 a press starts a new game
 * through CreateNewGame, either as a quick restart or as a plain new game. Show resets the shared
 * score, and each Show step fills its own field.
 */
using System.Text;
using UnityEngine;

public class YouHaveDied : MonoBehaviour {
	public GUIText youHaveDiedTextComponent;
    public GUIText youHaveDiedTextComponentShadow;
	public GUIText enemiesSlain;
	public GUIText soulsAcquired;
	public GUIText roomsCleared;
	public GUIText timePlayed;
	public GUIText kittensSacrificed;
	public GUIText eventsCompleted;
	public GUIText punishmentsActivated;
    public AudioSource detailSound;
    public Hero hero;
	public MyUI ui;
	public GUITexture blackBackground;
	public SmoothStepHelper ssh;
	public HighScore score;
	/// <summary>
	/// -2 waits out Show's delay, since Update has no case for it. -1, 1 and 3 wait for a press, 0
	/// fades the background and 2 slides the labels.
	/// </summary>
	public int phase;
	/// <summary>
	/// This field and highScoresGuiOrigY are captured in phase 1 and serve as the slide endpoints
	/// in phase 2.
	/// </summary>
	public float youHaveDiedOrigY;
	public float highScoresGuiOrigY;
	public AudioSource quickRestartSound;
	/// <summary>
	/// Read only in phase 3 for touch input. With both flags false, a press does nothing.
	/// mobileDoQuickRestart picks a quick restart; otherwise the game starts plainly.
	/// </summary>
	public bool mobileDoReturnHome;
	public bool mobileDoQuickRestart;
	[Header("TapTap")]
	public Color taptapColor;
	public GUITexture backgroundTexture;
	#region Score Functions
	/// <summary>
	/// Fills every score field at once with the same formulas the Show steps use, but writes no
	/// text, plays no sound and saves nothing.
	/// </summary>
	public void PopulateScoreQuickly()
	{
		score						= new HighScore();
		score.dateTime				= System.DateTime.Now;
		// Example: 3 rooms from the previous game and 5 created give 3 + 5 - 2 = 6. A negative
		// sum, such as 0 + 1 - 2, is clamped to 0.
		int roomsCleanedValue		= hero.levelCreator.roomsClearedInPreviousGame + hero.levelCreator.roomsCreated.Count - 2;
		if(roomsCleanedValue		< 0)
		{
			roomsCleanedValue		= 0;
		}
		score.roomsCleared			= roomsCleanedValue;
        score.soulsAcquired         = hero.stats.soulsEarned;
        score.enemiesSlain          = hero.stats.enemiesSlain;
		score.eventsCompleted		= hero.eventsCompleted;
		// Time from spawn to death plus time carried over from a saved game, rounded down; 125.7
		// gives 125.
		int timePlayedSeconds		= Mathf.FloorToInt(hero.timeDied - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
		score.secondsPlayed			= timePlayedSeconds;
		score.kittensSacrificed		= hero.kittensSacrificed;
		score.punishmentsActivated 	= hero.ui.punisher.finalPunishments.activeCount;
		score.coinsLeftover			= hero.coins;
		score.tallowmereVersion		= hero.levelCreator.versionChecker.thisVersion;
	}
	#endregion
	public void Show()
	{
		// Update has no case for -2, so presses are ignored until SetPhaseToNegative1 runs.
		phase					= -2;
		hero					= Hero.GetHero();
		youHaveDiedTextComponent.text = LanguageManager.GetString("YouHaveDied_YouHaveDied");
		youHaveDiedTextComponentShadow.text = youHaveDiedTextComponent.text;
		StringBuilder sb;
		string keyName			= null;
		if(hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard)
		{
			keyName				= hero.input.interact.keyboardKeyCode.ToString();
		}
		else
		{
			keyName				= hero.input.interact.GetDisplayName(hero);
		}
		// A lone player with on-screen mobile buttons gets the quick-restart button. Everyone else
		// gets a text prompt that names the interact key.
		if(hero.mobileButtonArea != null && hero.ui.gameInfo.heroes.Count < 2)
		{
			hero.ui.highScoresGUI.mobileQuickRestart.SetActive(true);
		}
		else
		{
			hero.ui.highScoresGUI.quickRestart.gameObject.SetActive(true);
			sb							= new StringBuilder();
			sb.Append(LanguageManager.GetString("YouHaveDied_PressKeyForQuickRestartOrAnythingElse"));
			// The main text shows the key inside a rich-text color tag; the shadow copy built
			// below repeats the text without the tag.
			sb.Replace("%KEY%", "<color=#" + Tutorial.blueColor + ">" + keyName + "</color>");
			sb.Replace("%NEWLINE%", "\n");
			hero.ui.highScoresGUI.quickRestart.text = sb.ToString();

            sb = new StringBuilder();
            sb.Append(LanguageManager.GetString("YouHaveDied_PressKeyForQuickRestartOrAnythingElse"));
            sb.Replace("%KEY%", keyName);
            sb.Replace("%NEWLINE%", "\n");
            hero.ui.highScoresGUI.quickRestartShadow.text = sb.ToString();
        }
		// delete saved games
		if(hero.ui.devConsole.cheatLines.gameObject.activeSelf == false)
		{
			// Runs only while the cheat lines are hidden, the same test SaveScore uses to skip
			// saving.
			GameSaver.DeleteSavedGameFile(hero.ui.gameInfo.heroes.Count);
		}
		if(ChallengeManager.Get().currentChallenge.type != ChallengeType.NONE)
		{
			ChallengeManager.Get().SaveToDisk(hero);
		}
		hero.ui.combatLog.AddEntryWithTextures("<color=#f00000>" + LanguageManager.GetString("YouHaveDied_YouHaveDied") + "</color>", hero.ui.combatLog.skullTexture);
		hero.ui.combatLog.isLocked = true;
		hero.ui.prefabMaster.enabled		= false;
		// The background starts fully transparent, and phase 0 raises its alpha.
		Color c						= blackBackground.color;
		c.a							= 0;
		blackBackground.color		= c;
		gameObject.SetActive(true);
		// This fresh score holds only the time of death until the Show steps fill its fields one
		// by one.
		this.score					= new HighScore();
		score.dateTime				= System.DateTime.Now;
		PlayerPrefsManager.SavePlayerPrefs();
		GetComponent<YouHaveDied>().enabled	= true;
		// Invoke calls methods by name, so renaming SetPhaseToNegative1 or any Show step breaks
		// the chain without an error.
		Invoke("SetPhaseToNegative1", 2);
	}
	public void SetPhaseToNegative1()
	{
		phase				= -1;
	}
	public bool PlayerPressedStart()
	{
		// Input.GetKeyDown and GetMouseButtonDown are true only in the frame of a press, so one
		// press moves Update past at most one waiting phase.
		bool clickDown		= Input.GetMouseButtonDown(0);
		return (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(Game.GetReturnKeyCode()) || HeroInput.GetActionDown(MimAction.Interact, hero) || HeroInput.GetActionDown(MimAction.Pause, hero) || HeroInput.GetActionDown(MimAction.GoBack, hero) || HeroInput.GetActionDown(MimAction.Confirm, hero) || HeroInput.GetActionDown(MimAction.Jump, hero) || clickDown);
	}
	public void Update()
	{
        switch (phase)
		{
            case -1: // waiting for player input to show level statistics
				if(PlayerPressedStart())
				{
					// Phase 0 then runs every frame while the statistics chain plays, until
					// ShowPunishmentsActivated sets phase 1.
					phase				= 0;
					hero.ui.playerIndicatorsContainer.SetActive(false);
			        ShowRoomsCleared();
				}				
				break;
			case 0: // transitioning from transparent to opaque
				Color c				= blackBackground.color;
				// Eases alpha from 0 to 98/255 (about 0.38) over the 1.2 seconds of the ssh set in
				// ShowRoomsCleared.
				c.a					= Mathf.SmoothStep(0, 98f / 255, ssh.GetPercentage());
				blackBackground.color	= c;
				break;
			case 1: // waiting for player input to show highscores
				if(PlayerPressedStart())
				{
					youHaveDiedOrigY	= transform.position.y;
					highScoresGuiOrigY	= hero.ui.highScoresGUI.transform.position.y;
					// On screens 480 pixels tall or less, the high-score GUI slides to y 0 instead
					// of to its current y.
					if(Screen.height <= 480)
					{
						highScoresGuiOrigY = 0;
					}
					Vector3 pos		= hero.ui.highScoresGUI.transform.position;
					// Parked at -999 so it stays out of view while it is rebuilt, until phase 2
					// sets its y.
					pos.y			= -999f;
					hero.ui.highScoresGUI.transform.position	= pos;
					hero.ui.highScoresGUI.ClearCache();
					hero.ui.highScoresGUI.ShowHighScores(hero.kittensSacrificed, hero);
					GameObject[] elites	= GameObject.FindGameObjectsWithTag("EliteHealthBar");
					foreach(GameObject eliteHealthBar in elites)
					{
                        eliteHealthBar.SetActive(false);
                    }
					ssh					= SmoothStepHelper.CreateWithDuration(1.5f);
					phase				= 2;
					// Calling Update again at once moves the GUI from -999 to its slide start this
					// frame rather than the next.
					Update();
				}
				break;
			case 2: // moving YouHaveDied label and HighScoreGUI down into place
			{
				Vector3 pos		= transform.position;
				// Over the 1.5-second ssh, the death label's y grows by one unit, while the
				// high-score GUI moves from one unit below its end y up to that end y.
				pos.y			= Mathf.SmoothStep(youHaveDiedOrigY,     youHaveDiedOrigY + 1,    ssh.GetPercentage());
				transform.position	= pos;
				Vector3 pos2		= hero.ui.highScoresGUI.transform.position;
				pos2.y				= Mathf.SmoothStep(highScoresGuiOrigY-1, highScoresGuiOrigY, ssh.GetPercentage());
				hero.ui.highScoresGUI.transform.position	= pos2;
				hero.ui.highScoresGUI.UpdateCanvas();
				if(ssh.IsDone())
				{
					phase			= 3;
				}
				break;
			}
			case 3: // waiting for player to start a new game / go back to main menu
				if(PlayerPressedStart())
				{
					Debug.Log("PRESSED START");
					// Touch players must choose in the mobile UI first. A press with neither flag
					// set is ignored, and phase 3 keeps waiting.
					if( hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch && mobileDoReturnHome == false && mobileDoQuickRestart == false)
					{
						return; // at this point, should wait until player selects
					}
					else if(((hero.mobileButtonArea == null || hero.mobileInputType == MobileInputType.Controller) && HeroInput.GetActionDown(MimAction.Interact, hero)) || (hero.mobileButtonArea != null && mobileDoQuickRestart))
					{
						// make quickrestart
						GameObject qr		= new GameObject();
						// Named and tagged QUICK_RESTART and kept through scene loads, so it
						// outlives the level load that CreateNewGame schedules and carries this
						// run's kitten count.
						qr.name = qr.tag = "QUICK_RESTART";
						DontDestroyOnLoad(qr);
						QuickRestart quickRestart			= qr.AddComponent<QuickRestart>();
						quickRestart.kittensToKill			= hero.kittensSacrificed;
						hero.ui.vm.PlaySoundEffect(quickRestartSound);
					}
				    else
				    {
                        // A plain new game drops a running challenge by destroying the
                        // ChallengeManager object.
                        if(ChallengeManager.Get().currentChallenge.type != ChallengeType.NONE)
                        {
                            Destroy(ChallengeManager.Get().gameObject);
                        }
					}
					// Disabled first, so Update stops reading input while the new game loads.
					GetComponent<YouHaveDied>().enabled	= false;
					YouHaveDied.CreateNewGame();
				}
				break;
		}
	}
	#region Static Functions
	/// <summary>
	/// Works only while the level creator is idle and then marks it CreatingLevel, so repeated
	/// calls during loading do nothing.
	/// </summary>
	public static void CreateNewGame()
	{
        Debug.Log("CREATING NEW GAME?");
        LevelCreator lc     = LevelCreator.GetLevelCreator();
		if(lc.state == LevelCreatorState.Idle)
		{
			Debug.Log("IDLE!");
			Hero hero			= Hero.GetHero();
			hero.ui.cameraContainer.enabled = false;
			// Invoke delays follow Time.timeScale, so at a time scale of 0 the LoadNewLevel call
			// scheduled below would never run.
			Time.timeScale = 1;
			AudioListener.pause = false;
			Destroy(GameObject.FindGameObjectWithTag("LevelModifier"));
			lc.state		= LevelCreatorState.CreatingLevel;
            MyUI ui			= hero.ui;
			ui.bigBlackScreenOverlay.ShowOverlay();
			PlayerPrefsManager.SavePlayerPrefs();
			// create new rooms after fade out
            if(hero.kittensSacrificed == 0 && (hero.mobileButtonArea != null || hero.ui.steamManager != null) && !hero.ui.devConsole.cheatLines.gameObject.activeSelf && hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 2 > 0)
            {
				// A score is submitted only when these all hold: no kittens sacrificed, mobile
				// buttons or a Steam manager present, cheat lines hidden, and more than zero rooms
				// by the roomsCleared formula. The submitter lives on its own object that survives
				// the level load.
				HighScoreSubmitter hss		= new GameObject().AddComponent<HighScoreSubmitter>();
				hss.gameObject.name			= "HighScoreSubmitter";
                DontDestroyOnLoad(hss.gameObject);
                Debug.Log("Telling submitter to submit");
                hss.SubmitScore(hero);
            }
			// LoadNewLevel runs on the level creator after BigBlackScreenOverlay.duration seconds,
			// the duration of the overlay shown above.
			lc.Invoke("LoadNewLevel", BigBlackScreenOverlay.duration);
		}
	}
	#endregion
	public void ShowRoomsCleared()
	{
		// 1.2 seconds equals the six 0.2-second steps of the chain, so the phase 0 fade ends about
		// when phase 1 begins.
		ssh					= SmoothStepHelper.CreateWithDuration(1.2f);
		GetComponent<YouHaveDied>().enabled = true;
		// The same clamped formula as in PopulateScoreQuickly.
		int roomsCleanedValue	= hero.levelCreator.roomsClearedInPreviousGame + hero.levelCreator.roomsCreated.Count - 2;
		if(roomsCleanedValue	< 0)
		{
			roomsCleanedValue	= 0;
		}
		score.roomsCleared				= roomsCleanedValue;
		roomsCleared.text		= LanguageManager.GetString("YouHaveDied_RoomsCleared") + "  " + NumberHelper.NumberFormat(roomsCleanedValue);
		roomsCleared.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		// Each step shows its line, plays detailSound and schedules the next one 0.2 seconds
		// later: souls, enemies, events, time, kittens, then punishments.
		Invoke("ShowSoulsAcquired", 0.2f);
	}
	public void ShowSoulsAcquired()
	{
        score.soulsAcquired                 = hero.stats.soulsEarned;
        soulsAcquired.text          = LanguageManager.GetString("YouHaveDied_SoulsAcquired") + "  " + NumberHelper.NumberFormat(hero.stats.soulsEarned);
        soulsAcquired.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowEnemiesSlain", 0.2f);
	}
	public void ShowEnemiesSlain()
	{
        score.enemiesSlain                  = hero.stats.enemiesSlain;
        enemiesSlain.text           = LanguageManager.GetString("YouHaveDied_EnemiesSlain") + "  " + NumberHelper.NumberFormat(hero.stats.enemiesSlain);
        enemiesSlain.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowEventsCompleted", 0.2f);
	}
	public void ShowEventsCompleted()
	{
        eventsCompleted.text        = LanguageManager.GetString("YouHaveDied_EventsCompleted") + "  " + NumberHelper.NumberFormat(hero.eventsCompleted);
		score.eventsCompleted		= hero.eventsCompleted;
		eventsCompleted.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowTimePlayed", 0.2f);
	}
	public void ShowTimePlayed()
	{
		int timePlayedSeconds		= Mathf.FloorToInt(hero.timeDied - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
		Debug.Log("Seconds played: " + timePlayedSeconds);
		score.secondsPlayed			= timePlayedSeconds;
		// Example: 125 seconds give 2 minutes with a remainder of 5, shown as 2, the minutes word
		// and a comma, then 5 and the seconds word. Under a minute, minutesMessage stays null,
		// which concatenation treats as empty. Exactly 1 takes the singular word.
		int minutesPlayed			= Mathf.FloorToInt(timePlayedSeconds / 60f);
		string minutesMessage		= null;
		if(minutesPlayed > 0)
		{
			minutesMessage			= NumberHelper.NumberFormat(minutesPlayed) + " " + (minutesPlayed != 1 ? LanguageManager.GetString("YouHaveDied_Minutes") + ", " : LanguageManager.GetString("YouHaveDied_Minute") + ", ");
		}
		int secondsRemainder		= timePlayedSeconds - (minutesPlayed * 60);
		string secondsMessage		= secondsRemainder.ToString() + " " + ( secondsRemainder != 1 ? LanguageManager.GetString("YouHaveDied_Seconds") : LanguageManager.GetString("YouHaveDied_Second"));
        timePlayed.text     = LanguageManager.GetString("YouHaveDied_TimePlayed") + "  " + minutesMessage + secondsMessage;
		timePlayed.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowKittensSacrificed", 0.2f);
	}
	public void ShowKittensSacrificed()
	{
        score.kittensSacrificed             = hero.kittensSacrificed;
        // The kitten count is always shown out of a fixed 9.
        kittensSacrificed.text      = LanguageManager.GetString("YouHaveDied_KittensSacrificed") + "  " + hero.kittensSacrificed + " / " + "9";
		kittensSacrificed.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowPunishmentsActivated", 0.2f);
	}
	public void ShowPunishmentsActivated()
	{
		// Shows the active count out of all punishments in the punisher's list.
		punishmentsActivated.text	= LanguageManager.GetString("YouHaveDied_PunishmentsActivated") + "  " + hero.ui.punisher.finalPunishments.activeCount + " / " + hero.ui.punisher.punishments.Count;
		score.punishmentsActivated 	= hero.ui.punisher.finalPunishments.activeCount;
		punishmentsActivated.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		score.coinsLeftover			= hero.coins;
		// The score is complete here, so it is saved before phase 1 lets the player open the high
		// scores.
		SaveScore();
		phase						= 1; // done animating Level stats, now player can see them and, pressing start, see high scores
	}
	#region XmlSaver
	public void SaveScore()
	{
		if(hero.ui.devConsole.cheatLines.gameObject.activeSelf == false)
		{
			// save score
			score.tallowmereVersion	= hero.levelCreator.versionChecker.thisVersion;
			// Platforms that keep data in the data class read the list from there; all others read
			// it from disk.
			DataLocation location 	= ThisPlatform.StoresDataInDataClass == false ? DataLocation.Disk : DataLocation.DataClass;
			HighScoreList highScores = FileLoader.GetHighScoreList(score.kittensSacrificed, location);
			// The new score joins the stored list before ranking, so it competes for a place.
			highScores.highScores.Add(score);
			// now sort it
			HighScoreList orderedList    = new HighScoreList();
			orderedList.kittensSacrificed = score.kittensSacrificed;
			HighScore bestSoFar = null;
			// A selection sort: each pass moves the best remaining score across until the source
			// is empty or 11 are kept. Scores beyond the eleventh are not written back.
			while(highScores.highScores.Count > 0 && orderedList.highScores.Count < 11)
			{
				foreach(HighScore tryScore in highScores.highScores)
				{
					// Best means more rooms cleared, then fewer seconds when rooms are equal.
					// Strict comparisons keep the earlier entry on a full tie. Example: 8 rooms in
					// 300 s beats 8 rooms in 420 s, and both beat 7 rooms.
					if((bestSoFar == null || tryScore.roomsCleared > bestSoFar.roomsCleared || (tryScore.roomsCleared == bestSoFar.roomsCleared && tryScore.secondsPlayed < bestSoFar.secondsPlayed) || (tryScore.roomsCleared == bestSoFar.roomsCleared && tryScore.secondsPlayed < bestSoFar.secondsPlayed && tryScore.eventsCompleted > bestSoFar.eventsCompleted)))
					{
						bestSoFar  = tryScore;
					}
				}
				highScores.highScores.Remove(bestSoFar);
				orderedList.highScores.Add(bestSoFar);
				if(bestSoFar == this.score && hero.ui.highScoresGUI.rowToHighlight == -1)
				{
					// The row is 1-based: a new score taken third sets 3. A score ranked below
					// eleventh is never highlighted.
					hero.ui.highScoresGUI.rowToHighlight 	= orderedList.highScores.Count;
				}
				bestSoFar = null;
			}
			{
				bool fileSaved	= true;
				if(fileSaved)
				{
					// One file per kitten count, so runs with different kitten counts keep
					// separate tables.
					string fullPath			= GameSaver.GetSavePath() + "/" + "HighScoreList_KittensSacrificed_" + score.kittensSacrificed.ToString() + "." + SaveLoad.FileExtension + ".tallowmere";
					bool serialized			= SaveLoad.SaveFile(fullPath, orderedList);
					if (serialized == false)
					{
						// A failed save only logs a warning; play continues and the new ranking is
						// not kept.
						Debug.LogWarning("Failed to save HighScoreList");
					}
				}
			}
		}
	}
	#endregion
}
