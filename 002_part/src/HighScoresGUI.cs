/*
 * Shows a table of saved high scores for one kitten count from 0 to 9, lets the player step
 * between counts, and hands control back to play on exit. ShowHighScores is the entry point: it
 * localises the headers, pauses time if any hero is alive, and the first time through clones a
 * template row into ten rows. It then loads the list for the chosen count, caching each count
 * until ClearCache runs, fills and colours the rows, blanks unused ones and sizes the background
 * before UpdateCanvas shows the canvas. Update polls input every frame while the object is active,
 * closing the screen or calling ShowHighScores again with a new count. OnEnable and OnDisable hide
 * and restore the heroes' player indicators when there is more than one hero.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

//--Description
// This is the High Scores GUI canvas, where you can see your previous scores
// after having starting / continuing a file.
// Navigate left and right to see the scores for different Kitten #'s (thum, anyone?).

public class HighScoresGUI : MonoBehaviour
{
    /// <summary>
    /// Turned on by UpdateCanvas and off by OnDisable, so it is only visible while this object is
    /// active.
    /// </summary>
    public Canvas canvas;
    public CanvasGroup canvasGroup;
    /// <summary>
    /// Resized and moved by UpdateCanvas to cover the screen rect of the legacy background texture.
    /// </summary>
    public RectTransform backgroundRectTransform;
    /// <summary>
    /// Its pixelInset height is set per call in ShowHighScores (-473, or -418 on short screens),
    /// and its screen rect then drives backgroundRectTransform.
    /// </summary>
    public GUITexture background;
    public GUITexture leftBorder;
    public GUITexture rightBorder;
    public GUITexture bottomBorder;
    public GUITexture innerShadowBottom;
    public GUITexture shadowBottom;

    // Control + Hero
    public Hero hero; //script for the hero

    // State
    public int currentKittenNumber;	//# of kittens associated with high scores

    // Graphics
    public GUIText kittens;
    /// <summary>
    /// Inserted as the value of a rich-text color tag around every digit except the selected one,
    /// so it must be a colour string that tag accepts.
    /// </summary>
    public string kittensFadedColor;

    public GameObject rowsContainer;
    /// <summary>
    /// Indexed directly by kitten number; an entry is replaced from storage the first time that
    /// number is shown after a cache clear.
    /// </summary>
    public HighScoreList[] highScoreLists;

    /// <summary>
    /// One-based row to tint with highlightColor, compared with the running scoreRow counter;
    /// values below 0 disable highlighting.
    /// </summary>
    public int rowToHighlight;
    public Color highlightColor;

    public GUIText quickRestart;
    public GUIText quickRestartShadow;
    public GameObject mobileQuickRestart;
    /// <summary>
    /// Entries 0 and 1 are relabelled every frame on mobile builds; every entry is moved 30 pixels
    /// in y once on short screens.
    /// </summary>
    public List<GUIText> mobileButtonGUITexts;
    public List<GUITexture> mobileButtonGUITextures;
    public GameObject bottomRow;
    /// <summary>
    /// Set on the first short-screen call so the one-time layout shift is not applied again on
    /// later calls.
    /// </summary>
    public bool hasBeenResizedForSmallScreens;
    public GUIText rankColText;

    [Header("GUI Texts")]
    public GUIText titleTextComponent;
    public GUIText roomsClearedHeaderA;	//rooms cleared
    public GUIText roomsClearedHeaderB;
    public GUIText roomsClearedColText;
    public GUIText timePlayedHeaderA;		//time played
    public GUIText timePlayedHeaderB;
    public GUIText timePlayedColText;
    public GUIText enemiesSlainHeaderA;	//enemies slain
    public GUIText enemiesSlainHeaderB;
    public GUIText soulsAcquiredHeaderA;	//souls acquired
    public GUIText soulsAcquiredHeaderB;
    public GUIText coinsLeftoverHeaderA;	//coins leftover
    public GUIText coinsLeftoverHeaderB;
    public GUIText eventsCompletedHeaderA;	//events completed
    public GUIText eventsCompletedHeaderB;
    public GUIText punishmentsActivatedHeaderA;	//punishments activated
    public GUIText punishmentsActivatedHeaderB;
    public GUIText dateAchievedHeaderA;	//date achieved
    public GUIText dateAchievedHeaderB;
    public GUIText dateAchievedColText;

    /// <summary>
    /// Deactivated once in Awake and never turned back on here.
    /// </summary>
    public List<GUITexture> legacyTexturesToDisable = new List<GUITexture>();
    /// <summary>
    /// Starts with a single template row at index 0; ShowHighScores grows it to ten rows, and later
    /// code indexes up to [9].
    /// </summary>
    public List<HighScoreRow> highScoreRows = new List<HighScoreRow>();
    /// <summary>
    /// Kitten numbers whose list is already in highScoreLists; ShowHighScores skips the load for
    /// any number found here.
    /// </summary>
    public List<int> kittenNumbersLoadedFromDisk = new List<int>();

    /// <summary>
    /// Runs once before first use, so the legacy textures stay hidden whenever the screen is shown.
    /// </summary>
    void Awake() {
        // Hide the legacy textures
        foreach (GUITexture legacyTexture in legacyTexturesToDisable)
        {
            legacyTexture.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Indicators are only touched when more than one hero exists, matching the check in OnDisable.
    /// </summary>
    void OnEnable()
    {
        // The screen can be enabled before ShowHighScores has assigned a hero.
        if (hero == null)
        {
            hero = Hero.GetHero();
        }

        // Hide all the friendly names
        if (hero.ui.gameInfo.heroes.Count > 1)
        {
            foreach (Hero h in hero.ui.gameInfo.heroes)
            {
                h.playerIndicator.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Undoes OnEnable and hides the canvas that UpdateCanvas turned on, so closing the object also
    /// removes the overlay.
    /// </summary>
    void OnDisable()
    {
        // Show all the friendly names
        if (hero.ui.gameInfo.heroes.Count > 1)
        {
            foreach (Hero h in hero.ui.gameInfo.heroes)
            {
                h.playerIndicator.gameObject.SetActive(true);
            }
        }

        canvas.gameObject.SetActive(false);
    }

    /// <summary>
    /// Language
    /// </summary>
    private void LocaliseTextComponents()
    {
        StringBuilder sb = new StringBuilder();
        // Called at the start of each ShowHighScores, so headers follow a language change made
        // while the screen is closed.
        titleTextComponent.text = LanguageManager.GetString("HighScores_HighScores");
        Debug.Log("CURRENT LANGUAGE: " + LanguageManager.Global.currentLanguage);

        // Rooms cleared
        sb = new StringBuilder();
        // Each of the eight columns gets the same treatment: the whole localised header goes into
        // the A text, and the B text is hidden.
        sb.Append(LanguageManager.GetString("HighScores_RoomsCleared"));
        // The localised strings mark line breaks with a %NEWLINE% token; turning it into a real
        // newline lets one text object hold a two-line header.
        sb.Replace("%NEWLINE%", "\n");
        roomsClearedHeaderA.lineSpacing = 1.1f;
        roomsClearedHeaderA.text = sb.ToString();
        roomsClearedHeaderB.gameObject.SetActive(false);

        // Time played
        sb = new StringBuilder();
        sb.Append(LanguageManager.GetString("HighScores_TimePlayed"));
        sb.Replace("%NEWLINE%", "\n");
        timePlayedHeaderA.lineSpacing = 1.1f;
        timePlayedHeaderA.text = sb.ToString();
        timePlayedHeaderB.gameObject.SetActive(false);

        // Enemies slain
        sb = new StringBuilder();
        sb.Append(LanguageManager.GetString("HighScores_EnemiesSlain"));
        sb.Replace("%NEWLINE%", "\n");
        enemiesSlainHeaderA.lineSpacing = 1.1f;
        enemiesSlainHeaderA.text = sb.ToString();
        enemiesSlainHeaderB.gameObject.SetActive(false);

        // Souls acquired
        sb = new StringBuilder();
        sb.Append(LanguageManager.GetString("HighScores_SoulsAcquired"));
        sb.Replace("%NEWLINE%", "\n");
        soulsAcquiredHeaderA.lineSpacing = 1.1f;
        soulsAcquiredHeaderA.text = sb.ToString();
        soulsAcquiredHeaderB.gameObject.SetActive(false);

        // Coins leftover
        sb = new StringBuilder();
        sb.Append(LanguageManager.GetString("HighScores_CoinsLeftover"));
        sb.Replace("%NEWLINE%", "\n");
        coinsLeftoverHeaderA.lineSpacing = 1.1f;
        coinsLeftoverHeaderA.text = sb.ToString();
        coinsLeftoverHeaderB.gameObject.SetActive(false);

        // Events completed
        sb = new StringBuilder();
        sb.Append(LanguageManager.GetString("HighScores_EventsCompleted"));
        sb.Replace("%NEWLINE%", "\n");
        eventsCompletedHeaderA.lineSpacing = 1.1f;
        eventsCompletedHeaderA.text = sb.ToString();
        eventsCompletedHeaderB.gameObject.SetActive(false);

        // Punishments activated
        sb = new StringBuilder();
        sb.Append(LanguageManager.GetString("HighScores_PunishmentsActivated"));
        sb.Replace("%NEWLINE%", "\n");
        punishmentsActivatedHeaderA.lineSpacing = 1.1f;
        punishmentsActivatedHeaderA.text = sb.ToString();
        punishmentsActivatedHeaderB.gameObject.SetActive(false);

        // Date achieved
        sb = new StringBuilder();
        sb.Append(LanguageManager.GetString("HighScores_DateAchieved"));
        sb.Replace("%NEWLINE%", "\n");
        dateAchievedHeaderA.lineSpacing = 1.1f;
        dateAchievedHeaderA.text = sb.ToString();
        dateAchievedHeaderB.gameObject.SetActive(false);
    }



    /// <summary>
    /// Clear the 'loaded kitten numbers' list, so that all the HighScoreLists are refreshed for the next showing.
    /// </summary>
    public void ClearCache()
    {
        kittenNumbersLoadedFromDisk.Clear();
    }

    /// <summary>
    /// Show the high scores based on the # of kittens sacrificed.
    /// Call this just after a room transition.
    /// </summary>
    /// <param name="kittensSacrificed">This kitten #'s high scores are looked up.</param>
    /// <param name="newHero">The Hero that ended the session.</param>
    public void ShowHighScores(int kittensSacrificed, Hero newHero)
    {
        // Language
        this.LocaliseTextComponents();

        // Setup
        this.hero = newHero;

        // Determine if Hero is alive
        bool heroIsAlive = false;
        // Scans every hero and stops at the first one alive; the flag decides whether time is
        // frozen below.
        for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++) {

            Hero theHero = hero.ui.gameInfo.heroes[i];
            if (theHero.isAlive) {
                heroIsAlive = true;
                break;
            }
        }

        // Stop game
        if (heroIsAlive)
        {
            // Time is frozen only while some hero is alive; when all are dead the time scale is
            // left as it is.
            Time.timeScale = 0f;
        }

        //// Disable Hero GUIs
        hero.ui.prefabMaster.enabled = false;

        // Nine clones plus the template give ten rows, so later bounds use this value plus one
        // (last row) and plus two (loop stop).
        int numberOfRowsDesired = 9;

        // --- Determine if Ultra Wide
        bool isUltraWide = false;
        // Short screens count as ultra wide on every call, which later hides rows 9 and 10 and
        // shortens the background.
        if (Screen.height <= 600)
        {
            isUltraWide = true;

            // The position and offset changes below are relative or absolute edits to shared
            // objects, so they must run only once per instance.
            if (!hasBeenResizedForSmallScreens)
            {
                hasBeenResizedForSmallScreens = true;

                // Position
                Vector3 pos = this.transform.position;
                pos.y = 0;
                this.transform.position = pos;

                // Hide Bottom Row
                bottomRow.SetActive(false);

                // Move all the other text elements up too
                for (int i = 0; i < mobileButtonGUITexts.Count; i++)
                {
                    GUIText guiText = mobileButtonGUITexts[i];
                    // Each mobile button label and texture is moved by the same 30 pixels so text
                    // stays aligned with its button.
                    Vector2 buttonTextOffset = guiText.pixelOffset; buttonTextOffset.y = buttonTextOffset.y - 30;   //translate up
                    guiText.pixelOffset = buttonTextOffset;
                }
                for (int i = 0; i < mobileButtonGUITextures.Count; i++)
                {
                    GUITexture guiTexture = mobileButtonGUITextures[i];
                    Rect buttonTextureInset = guiTexture.pixelInset; buttonTextureInset.y -= 30; //translate up
                    guiTexture.pixelInset = buttonTextureInset;
                }

                // column headers
                Vector2 headerPos;

                // Columns get fixed x positions to fit the narrower layout; the other columns keep
                // their scene positions.
                headerPos = rankColText.pixelOffset; headerPos.x = -380; rankColText.pixelOffset = headerPos;

                headerPos = roomsClearedHeaderA.pixelOffset; headerPos.x = -322; roomsClearedHeaderA.pixelOffset = headerPos;
                headerPos = roomsClearedHeaderB.pixelOffset; headerPos.x = -322; roomsClearedHeaderB.pixelOffset = headerPos;
                headerPos = roomsClearedColText.pixelOffset; headerPos.x = -322; roomsClearedColText.pixelOffset = headerPos;		//translate greatly to the left

                headerPos = timePlayedHeaderA.pixelOffset; headerPos.x = -242; timePlayedHeaderA.pixelOffset = headerPos;
                headerPos = timePlayedHeaderB.pixelOffset; headerPos.x = -242; timePlayedHeaderB.pixelOffset = headerPos;
                headerPos = timePlayedColText.pixelOffset; headerPos.x = -242; timePlayedColText.pixelOffset = headerPos;			//translate left

                headerPos = dateAchievedHeaderA.pixelOffset; headerPos.x = 351; dateAchievedHeaderA.pixelOffset = headerPos;
                headerPos = dateAchievedHeaderB.pixelOffset; headerPos.x = 351; dateAchievedHeaderB.pixelOffset = headerPos;
                headerPos = dateAchievedColText.pixelOffset; headerPos.x = 351; dateAchievedColText.pixelOffset = headerPos;		//translate right
            }
        }


        // --- High Scores

        // Dynamically load highscores
        if (highScoreRows.Count == 1)
        {
            // Runs only while the template is the sole row, so clones are built once. Each pass
            // subtracts 30 before use: row 2 sits at -201, row 3 at -231, row 10 at -441.
            int howFarUp = -171;

            for (int i = 1; i <= numberOfRowsDesired; i++)
            {
                howFarUp += -30;
                // Clones the template's whole game object, so every clone carries the same child
                // GUITexts as the template.
                HighScoreRow theHighScoreRow = Instantiate(highScoreRows[0].gameObject).GetComponent<HighScoreRow>();
                theHighScoreRow.transform.parent = rowsContainer.transform;

                theHighScoreRow.transform.localPosition = new Vector3(0.5f, 0, 1300);
                // Clones are numbered 2 to 10 because the template already fills row 1; the number
                // also becomes the rank label below.
                theHighScoreRow.rowNumber = i + 1;

                GUIText myTextComponent = theHighScoreRow.GetComponent<GUIText>();
                myTextComponent.text = theHighScoreRow.rowNumber.ToString() + ".";

                Vector2 offset;
                // Every GUIText in the row gets the same y so the row's cells line up
                // horizontally.
                offset = myTextComponent.pixelOffset; offset.y = howFarUp; myTextComponent.pixelOffset = offset;
                offset = theHighScoreRow.roomsCleared.pixelOffset; offset.y = howFarUp; theHighScoreRow.roomsCleared.pixelOffset = offset;
                offset = theHighScoreRow.timePlayed.pixelOffset; offset.y = howFarUp; theHighScoreRow.timePlayed.pixelOffset = offset;
                offset = theHighScoreRow.soulsAcquired.pixelOffset; offset.y = howFarUp; theHighScoreRow.soulsAcquired.pixelOffset = offset;
                offset = theHighScoreRow.enemiesSlain.pixelOffset; offset.y = howFarUp; theHighScoreRow.enemiesSlain.pixelOffset = offset;
                offset = theHighScoreRow.eventsCompleted.pixelOffset; offset.y = howFarUp; theHighScoreRow.eventsCompleted.pixelOffset = offset;
                offset = theHighScoreRow.punishmentsActivated.pixelOffset; offset.y = howFarUp; theHighScoreRow.punishmentsActivated.pixelOffset = offset;
                offset = theHighScoreRow.coinsLeftover.pixelOffset; offset.y = howFarUp; theHighScoreRow.coinsLeftover.pixelOffset = offset;
                offset = theHighScoreRow.dateAchieved.pixelOffset; offset.y = howFarUp; theHighScoreRow.dateAchieved.pixelOffset = offset;

                this.highScoreRows.Add(theHighScoreRow);
            }
        }
        
        // Kitten Number
        this.currentKittenNumber = kittensSacrificed;

        //Kitten number
        kittens.text = LanguageManager.GetString("HighScores_KittensSacrificed") + "  <color=" + Coin.fontColor + ">←</color>  ";
        // Builds the digits 0 to 9 separated by single spaces, leaving the selected number in the
        // default colour; for 3 the digits read 0 1 2 3 4 5 6 7 8 9 with only 3 unfaded.
        for (int i = 0; i <= 9; i++)
        {
            if (i == kittensSacrificed)
            {
                kittens.text += i.ToString();
            }
            else
            {
                kittens.text += "<color=" + kittensFadedColor + ">" + i.ToString() + "</color>";
            }

            // No space after the last digit, since the closing arrow adds its own padding.
            if (i < 9)
            {
                kittens.text += " ";
            }
        }
        kittens.text += "  <color=" + Coin.fontColor + ">→</color>";

        //Load in high scores from the list
        if (!kittenNumbersLoadedFromDisk.Contains(this.currentKittenNumber))
        {
            // Reached once per kitten number until ClearCache empties the list, so moving back and
            // forth reuses the lists already held.
            Debug.Log("Loading kitten numbers from disk...");
            // Platforms that keep data in the data class read from there; the rest read from disk.
            DataLocation dataLocation = DataLocation.DataClass;
            if (!ThisPlatform.StoresDataInDataClass)
            {
                dataLocation = DataLocation.Disk;
            }
            // Replaces any earlier list for this kitten number in the array.
            this.highScoreLists[this.currentKittenNumber] = FileLoader.GetHighScoreList(this.currentKittenNumber, dataLocation);
            kittenNumbersLoadedFromDisk.Add(this.currentKittenNumber);
        }

        HighScoreList hsl = this.highScoreLists[this.currentKittenNumber];


        foreach (HighScoreRow highScoreRow in highScoreRows)
        {
            // Resets every rank label to white first, so a highlight from a previous kitten number
            // does not linger on rows that get no score now.
            highScoreRow.GetComponent<GUIText>().color = Color.white;
        }

        // Display high scores
        int scoreRow = 1;
        HighScoreRow hsr = null;
        foreach (HighScore highScore in hsl.highScores)
        {
            // With nine desired rows the loop stops once scoreRow reaches 11, so at most ten
            // scores are shown and extra entries are ignored.
            if (scoreRow == numberOfRowsDesired + 2) break;

            // scoreRow is one-based while the list is zero-based, so score 1 goes into
            // highScoreRows[0].
            hsr = highScoreRows[scoreRow - 1];
            
            // status display
            hsr.roomsCleared.text = highScore.roomsCleared.ToString();
            // This just takes a certain number of seconds and turns it into a display G:30:59


            HoursMinsSecs hms = HoursMinsSecs.CreateFromFloat((float)highScore.secondsPlayed);
            // The hours field is not padded, so if the helper yields 1 hour, 2 minutes and 5
            // seconds the cell reads 1:02:05.
            int hours = hms.hours;
            int mins = hms.mins;
            int secs = hms.secs;
            // Single-digit minutes and seconds get a leading zero so the columns keep a fixed
            // width.
            string minsString = mins.ToString(); 	if (minsString.Length == 1) minsString = "0" + minsString;
            string secsString = secs.ToString(); 	if (secsString.Length == 1) secsString = "0" + secsString;

            hsr.timePlayed.text = hours.ToString() + ":" + minsString + ":" + secsString;


            hsr.soulsAcquired.text = NumberHelper.NumberFormat(highScore.soulsAcquired);
            hsr.enemiesSlain.text = NumberHelper.NumberFormat(highScore.enemiesSlain);

            hsr.eventsCompleted.text = NumberHelper.NumberFormat(highScore.eventsCompleted);

            hsr.coinsLeftover.text = NumberHelper.NumberFormat(highScore.coinsLeftover);


            // A zero count shows as 0; any other count is shown with plain ToString, without the
            // number formatting the other stat columns use.
            hsr.punishmentsActivated.text = "0";
            if (highScore.punishmentsActivated != 0)
            {
                hsr.punishmentsActivated.text = highScore.punishmentsActivated.ToString();
            }


            // get day
            string dayString;
            // The day is kept unpadded here; only the Japanese format pads it later.
            int day = highScore.dateTime.Day; dayString = day.ToString();

            // get month
            string monthString = null;
            int month = highScore.dateTime.Month;
            // Months map to localised short names; a value outside 1 to 12 gives an empty name.
            switch (month)
            {
            case 1:  monthString = LanguageManager.GetString ("Date_Jan"); break;
            case 2:  monthString = LanguageManager.GetString ("Date_Feb"); break;
            case 3:  monthString = LanguageManager.GetString ("Date_Mar"); break;
            case 4:  monthString = LanguageManager.GetString ("Date_Apr"); break;
            case 5:  monthString = LanguageManager.GetString ("Date_May"); break;
            case 6:  monthString = LanguageManager.GetString ("Date_Jun"); break;
            case 7:  monthString = LanguageManager.GetString ("Date_Jul"); break;
            case 8:  monthString = LanguageManager.GetString ("Date_Aug"); break;
            case 9:  monthString = LanguageManager.GetString ("Date_Sep"); break;
            case 10: monthString = LanguageManager.GetString ("Date_Oct"); break;
            case 11: monthString = LanguageManager.GetString ("Date_Nov"); break;
            case 12: monthString = LanguageManager.GetString ("Date_Dec"); break;
            default: monthString = string.Empty; break;
            }

            // get year
            string yearString; 
            int year = highScore.dateTime.Year; yearString = year.ToString (); 
            
            // Outside Japanese, a four-digit year becomes an apostrophe followed by its last two
            // digits.
            if (LanguageManager.Global.currentLanguage != Language.Japanese)
            {
                yearString = "'" + yearString.Substring(2, 2);
            }

            // format
            if (LanguageManager.Global.currentLanguage == Language.Japanese) {
                // Japanese uses the numeric month rather than the localised name, zero-padding
                // month and day into year-month-day order with the full year.
                string monthString2; int month2 = highScore.dateTime.Month; monthString2 = month2.ToString();
                if (monthString2.Length == 1) monthString2 = "0" + monthString2;
                if (dayString.Length == 1) dayString = "0" + dayString;
                hsr.dateAchieved.text = yearString + "-" + monthString2 + "-" + dayString;
            }
            else {
                // Other languages read day, short month name, then the shortened year, separated
                // by spaces.
                hsr.dateAchieved.text = dayString + " " + monthString + " " + yearString;
            }


            // color stuff
            Color rowColor = Color.clear;

            // The highlight applies only when viewing the hero's own kitten count, so the same row
            // index is not tinted on other kitten numbers' tables.
            if (this.rowToHighlight > -1 && this.rowToHighlight == scoreRow && hero.kittensSacrificed == kittensSacrificed)
            {
                rowColor = highlightColor;
            }
            else
            {
                rowColor = Color.white;
            }

            // Every cell of the row shares one colour so a highlighted row stands out as a whole.
            hsr.GetComponent<GUIText>().color = rowColor;
            hsr.roomsCleared.color = rowColor;
            hsr.timePlayed.color = rowColor;
            hsr.soulsAcquired.color = rowColor;
            hsr.enemiesSlain.color = rowColor;
            hsr.eventsCompleted.color = rowColor;
            hsr.punishmentsActivated.color = rowColor;
            hsr.coinsLeftover.color = rowColor;
            hsr.dateAchieved.color = rowColor;


            scoreRow += 1;
        }
        // Rows after the last score are emptied up to row 10, so a shorter list does not leave
        // stale values from the previous kitten number; the rank labels themselves stay visible.
        for (int i = scoreRow; i <= numberOfRowsDesired + 1; i++) {
            hsr = highScoreRows[i - 1];
            hsr.roomsCleared.text = string.Empty;
            hsr.timePlayed.text = string.Empty;
            hsr.soulsAcquired.text = string.Empty;
            hsr.enemiesSlain.text = string.Empty;
            hsr.eventsCompleted.text = string.Empty;
            hsr.punishmentsActivated.text = string.Empty;
            hsr.coinsLeftover.text = string.Empty;
            hsr.dateAchieved.text = string.Empty;
        }



        // --- Write ---

        bool showLastRows = true;
        // Negative height matches the background's inset orientation; UpdateCanvas takes its
        // absolute value for the canvas size.
        float backgroundHeight = -473f;
        if (isUltraWide)
        {
            showLastRows = false;
            backgroundHeight = -418f;
        }

        // Rows 9 and 10
        highScoreRows[8].gameObject.SetActive(showLastRows);
        // Indexes 8 and 9 are rows 9 and 10; they are turned back on for normal screens because
        // this runs on every call.
        highScoreRows[9].gameObject.SetActive(showLastRows);


        // --- Background
        Rect backgroundRect = background.pixelInset;
        // Only the height changes; the inset's position and width are kept.
        backgroundRect.height = backgroundHeight;
        background.pixelInset = backgroundRect;

        // Return
        UpdateCanvas();
        // The sound pitch set just below rises 0.02 per kitten: 0 gives 0.9 and 9 gives 1.08.
        hero.ui.HideCornerGUIs();
        this.gameObject.SetActive(true);

        // Sound
        this.GetComponent<AudioSource>().pitch = 0.9f + kittensSacrificed * 0.02f;
        hero.ui.vm.PlaySoundEffect(this.GetComponent<AudioSource>());
    }

    /// <summary>
    /// Update everything to reposition,
    /// whichever elements might be in the normal screen zone,
    /// but off-screen of the center UI.
    /// </summary>
    public void UpdateCanvas()
    {
        // Apply all offsets
        Rect rect = background.GetScreenRect();

        // Center background to the viewable screen rect
        backgroundRectTransform.sizeDelta = new Vector2(Mathf.Abs(rect.width), Mathf.Abs(rect.height));
        // Anchors the panel at the background's left edge and places it one height below its yMin.
        backgroundRectTransform.anchoredPosition = new Vector2(rect.xMin, rect.yMin - backgroundRectTransform.sizeDelta.y);

        // Show the canvas
        canvasGroup.alpha = 1;
        // Alpha is forced to 1 in case the canvas group was faded before.
        canvas.gameObject.SetActive(true);
    }

    /// <summary>
    /// Polls input every frame while the screen is active; each branch that reloads or closes
    /// returns so only one action happens per frame.
    /// </summary>
    public void Update()
    {

        // Covers frames where Update runs before ShowHighScores has assigned a hero.
        if (hero == null)
        {
            hero = Hero.GetHero();
        }


        // --- Mobile Input ---

        // Mobile Input
        bool usingMobileTouch = false;
        bool usingMobileFire = false;

        // The mobile left button acts as previous and the right button as next; both also block
        // the exit check below.
        if (hero.mobileButtonArea != null)
        {
            usingMobileTouch = hero.mobileButtonArea.highScoreLeftDown;
            usingMobileFire = hero.mobileButtonArea.highScoreRightDown;
        }

        // Relabels the two mobile buttons every frame on iOS, or on Android when no Fire TV tag is
        // present; controller input appends the bound jump and interact button names.
        if (GameObject.FindWithTag("IS_IOS") != null || ((GameObject.FindWithTag("IS_ANDROID") != null) && (GameObject.FindWithTag("IS_AMAZON_FIRE_TV") == null)))
        {
            if (hero.mobileInputType == MobileInputType.Touch)
            {
                mobileButtonGUITexts[0].text = LanguageManager.GetString("Touchscreen_ReturnHome");
                mobileButtonGUITexts[1].text = LanguageManager.GetString("Touchscreen_QuickRestart");
            }
            else if (hero.mobileInputType == MobileInputType.Controller)
            {
                mobileButtonGUITexts[0].text = LanguageManager.GetString("Touchscreen_ReturnHome") + " (" + hero.input.jump.GetDisplayName(hero) + ")";
                mobileButtonGUITexts[1].text = LanguageManager.GetString("Touchscreen_QuickRestart") + " (" + hero.input.interact.GetDisplayName(hero) + ")";
            }
        }

        // --- Exit
        bool exitPressed = false;
        // Escape or a left mouse click counts as exit alongside the pause, back and confirm
        // actions.
        exitPressed = Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0);
        // Exit is ignored while an object tagged YouHaveDied exists or a mobile nav button is
        // down, so a press meant for another screen or for navigation does not close this one.
        if (GameObject.FindWithTag("YouHaveDied") == null && !usingMobileTouch && !usingMobileFire)
        {
            if (exitPressed || HeroInput.GetActionDown(MimAction.Pause, hero) || HeroInput.GetActionDown(MimAction.GoBack, hero) || HeroInput.GetActionDown(MimAction.Confirm, hero))
            {              

                // Clears this frame's input so the closing press is not also read by gameplay.
                hero.ui.gameInfo.ResetInputForThisFrame(); 	//prevent input buffering

                // Reverses ShowHighScores: restores time, re-enables the hero GUI prefab and
                // corner GUIs, then deactivates this object, which triggers OnDisable.
                TimeScaleHelper.SetTimeScale(1);
                hero.ui.prefabMaster.enabled = true;
                hero.ui.vm.PlaySoundEffect(hero.ui.editControlsCloseSound);
                hero.ui.ShowCornerGUIs();
                this.gameObject.SetActive(false);
                return;
            }
        }
        
        // --- Next kitten number
        bool nextPressed = false;
        nextPressed = Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow);
        if (nextPressed || HeroInput.GetActionDown(MimAction.MoveRight, hero) || usingMobileFire || hero.inputAxisHelper.dpadRight_getKeyDown)
        {
            // Steps right through 0 to 9 and wraps 9 back to 0.
            this.currentKittenNumber += 1;
            if (this.currentKittenNumber == 10)
            {
                this.currentKittenNumber = 0;
            }
            // Re-runs the full display for the new number; rows are not cloned again and cached
            // lists are not reloaded.
            this.ShowHighScores(this.currentKittenNumber, hero);
            return;
        }
        
        // --- Previous kitten number
        bool previousPressed = false;
        previousPressed = Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow);
        if (previousPressed || HeroInput.GetActionDown(MimAction.MoveLeft, hero) || usingMobileTouch || hero.inputAxisHelper.dpadLeft_getKeyDown)
        {
            this.currentKittenNumber -= 1;
            // Steps left and wraps 0 around to 9.
            if (this.currentKittenNumber == -1)
            {
                this.currentKittenNumber = 9;
            }
            this.ShowHighScores(this.currentKittenNumber, hero);
            return;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            // Digit keys jump straight to that kitten count; they are only checked when neither
            // next nor previous fired this frame.
            this.ShowHighScores(0, hero);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            this.ShowHighScores(1, hero);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            this.ShowHighScores(2, hero);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            this.ShowHighScores(3, hero);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            this.ShowHighScores(4, hero);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            this.ShowHighScores(5, hero);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            this.ShowHighScores(6, hero);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            this.ShowHighScores(7, hero);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            this.ShowHighScores(8, hero);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            this.ShowHighScores(9, hero);
        }
    }

}
