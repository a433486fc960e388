/*
 * Loads each kind of saved data from the save folder and always hands back an object, creating an
 * empty one when nothing could be read. Each getter builds up to two paths: one with
 * SaveLoad.FileExtension placed before ".tallowmere", and a plain ".tallowmere" path. The first is
 * read directly through SaveLoad.LoadFile and cast to the expected type. The second is passed by
 * SendMessage to the object tagged "SavedJSMessageHandler", and the result is then read from the
 * matching builder's Global field. When both files exist the extended one wins, and a
 * DataLocation.DataClass request reads nothing, so it yields the empty object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

[Serializable]
public class FileLoader
{
	//Outputs a SavedChallenges object (or an empty SavedChallenges object)..
	static public SavedChallenges GetSavedChallenges (DataLocation dataLocation)
	{
		// Stays null when DataClass is requested or no file exists; the check after the branches
		// then replaces it with an empty object.
		SavedChallenges savedChallenges = null;
		if (dataLocation == DataLocation.DataClass)
		{
		}
		else //dataLocation == DataLocation.Device
		{
			var filePathBase = GameSaver.GetSavePath () + "/Challenges";
			var filePath = filePathBase + ".tallowmere";
			// Rebuilt from GetSavePath rather than filePathBase, but it produces the same prefix,
			// so with extension "X" the two candidates are ".../Challenges.X.tallowmere" and
			// ".../Challenges.tallowmere".
			var filePathTM = GameSaver.GetSavePath () + "/Challenges" + "." + SaveLoad.FileExtension + ".tallowmere";
			// The extended file is checked first, so the plain file is used only as a fallback.
			if (File.Exists (filePathTM))
			{
				Debug.Log("C# SavedChallenges file exists @ "+filePathTM+". Attempting to load...");
				savedChallenges = (SavedChallenges)SaveLoad.LoadFile (filePathTM, SavedFileType.SavedChallenges);
			}
			else if (File.Exists (filePath))
			{
				Debug.Log("UnityScript SavedChallenges file exists @ "+filePath+". Attempting to load...");
				// The tagged handler must be in the scene whenever only the plain file exists,
				// since the next line calls SendMessage on the returned object.
				GameObject savedJSMessageHandler = GameObject.FindWithTag ("SavedJSMessageHandler");
				savedJSMessageHandler.SendMessage ("GetSavedChallenges", filePath);
				// SendMessage runs the receiver's method before returning, which is why the
				// builder's Global result can be read straight afterwards.
				savedChallenges = SavedChallengesBuilder.Global.savedChallenges;
			}
		}
		// Guarantees a non-null return, so callers never need their own null check.
		if (savedChallenges == null)
		{
			savedChallenges = new SavedChallenges ();
		}
		return savedChallenges;
	}

	//Outputs a SavedLocalAchievements object (or an empty SavedLocalAchievements object)..
	static public SavedLocalAchievements GetSavedLocalAchievements ()
	{
		// Unlike the other getters there is no DataLocation parameter, so the device files are
		// always checked.
		SavedLocalAchievements savedLocalAchievements = null;

		var filePathBase = GameSaver.GetSavePath () + "/LocalAchievements";
		var filePath = filePathBase + ".tallowmere";
		var filePathTM = GameSaver.GetSavePath () + "/LocalAchievements" + "." + SaveLoad.FileExtension + ".tallowmere";
		if (File.Exists (filePathTM))
		{
			Debug.Log("C# SavedLocalAchievements file exists @ "+filePathTM+". Attempting to load...");
			savedLocalAchievements = (SavedLocalAchievements)SaveLoad.LoadFile (filePathTM, SavedFileType.SavedLocalAchievements);
		}
		else if (File.Exists (filePath))
		{
			Debug.Log("UnityScript SavedLocalAchievements file exists @ "+filePath+". Attempting to load...");
			GameObject savedJSMessageHandler = GameObject.FindWithTag ("SavedJSMessageHandler");
			savedJSMessageHandler.SendMessage ("GetSavedLocalAchievements", filePath);
			savedLocalAchievements = SavedLocalAchievementsBuilder.Global.savedLocalAchievements;
		}
		if (savedLocalAchievements == null)
		{
			savedLocalAchievements = new SavedLocalAchievements ();
		}
		return savedLocalAchievements;
	}

	//Outputs a SavedGame object (or an empty SavedGame object).
	static public SavedGame GetSavedGame (int players, DataLocation dataLocation)
	{
		Debug.Log ("Attempting to get saved game...");
		SavedGame savedGame = null;
		if (dataLocation == DataLocation.DataClass)
		{
		}
		else //dataLocation == DataLocation.Device
		{
			// The player count picks the file, with a singular word for one player: 1 gives
			// "SavedGame_1Player", 2 gives "SavedGame_2Players".
			var filePathBase = GameSaver.GetSavePath () + "/SavedGame_"+ players + (players == 1 ? "Player" : "Players");
			var filePath = filePathBase + ".tallowmere";
			var filePathTM = filePathBase + "." + SaveLoad.FileExtension + ".tallowmere";

			if (File.Exists (filePathTM))
			{
				Debug.Log("C# SavedGame file exists @ "+filePathTM);
				savedGame = (SavedGame)SaveLoad.LoadFile (filePathTM, SavedFileType.SavedGame);
			}
			else if (File.Exists (filePath))
			{
				Debug.Log("UnityScript SavedGame file exists @ "+filePath);
				// The handler receives the player count at index 0 and the path at index 1, so its
				// side must read them in that order.
				List<string> messageWithPlayers = new List<string> (); //To deal with one-param restricting of SendMessage.
				messageWithPlayers.Add (players.ToString ());
				messageWithPlayers.Add (filePath);
				GameObject savedJSMessageHandler = GameObject.FindWithTag ("SavedJSMessageHandler");
				savedJSMessageHandler.SendMessage ("GetSavedGame", messageWithPlayers );
				savedGame = SavedGameBuilder.Global.savedGame;
			}
			else
			{
				Debug.Log ("No SavedGame file found.");
			}
		}
		if (savedGame == null)
		{
			savedGame = new SavedGame ();
		}
		return savedGame;
	}

	//Outputs a HeroInput object (or an empty HeroInput object).
	static public HeroInput GetHeroInput (Hero hero)
	{
		HeroInput heroInput = null;
		// Uses Application.persistentDataPath instead of GameSaver.GetSavePath and has no
		// DataLocation switch; the file is keyed by player number, so player 2 reads
		// "HeroInput_Player2.X.tallowmere" first.
		var filePathTM = Application.persistentDataPath + "/HeroInput_Player" + hero.player.number + "." + SaveLoad.FileExtension + ".tallowmere";
		var filePath = Application.persistentDataPath + "/HeroInput_Player" + hero.player.number + ".tallowmere";
		if (File.Exists (filePathTM))
		{
			Debug.Log("C# HeroInput file exists @ "+filePathTM+". Attempting to load...");
			heroInput = (HeroInput)SaveLoad.LoadFile (filePathTM, SavedFileType.HeroInput);
		}
		else if (File.Exists (filePath))
		{
			Debug.Log("UnityScript HeroInput file exists @ "+filePath+". Attempting to load...");
			GameObject savedJSMessageHandler = GameObject.FindWithTag ("SavedJSMessageHandler");
			savedJSMessageHandler.SendMessage ("GetHeroInput", filePath);
			heroInput = HeroInputBuilder.Global.heroInput;
		}
		if (heroInput == null)
		{
			heroInput = new HeroInput ();
		}
		return heroInput;
	}

	//Outputs a HighScoreList object (or an empty HighScoreList object).
	static public HighScoreList GetHighScoreList (int kittensSacrificed, DataLocation dataLocation)
	{
		HighScoreList highScoreList = null;
		if (dataLocation == DataLocation.DataClass)
		{
		}
		else //dataLocation == DataLocation.Device
		{
			// One list per kitten count, e.g. 3 gives "HighScoreList_KittensSacrificed_3" as the
			// base name.
			var filePathBase = GameSaver.GetSavePath () + "/HighScoreList_KittensSacrificed_" + kittensSacrificed.ToString ();
			var filePath = filePathBase + ".tallowmere";
			var filePathTM = filePathBase + "." + SaveLoad.FileExtension + ".tallowmere";
			if (File.Exists (filePathTM))
			{
				Debug.Log("C# HighScoreList file exists @ "+filePathTM);
				highScoreList = (HighScoreList)SaveLoad.LoadFile (filePathTM, SavedFileType.HighScoreList);
			}
			else if (File.Exists (filePath))
			{
				Debug.Log("UnityScript HighScoreList file exists @ "+filePath);
				GameObject savedJSMessageHandler = GameObject.FindWithTag ("SavedJSMessageHandler");
				savedJSMessageHandler.SendMessage ("GetHighScoreList", filePath);
				highScoreList = HighScoreListBuilder.Global.highScoreList;
			}
		}
		if (highScoreList == null)
		{
			highScoreList = new HighScoreList ();
		}
		return highScoreList;
	}

	//Outputs a SavedSettings object (or an empty SavedSettings object).
	static public SavedSettings GetSavedSettings (DataLocation dataLocation)
	{
		SavedSettings savedSettings = null;
		if (dataLocation == DataLocation.DataClass)
		{
		}
		else //dataLocation == DataLocation.Device
		{
			var filePathBase = GameSaver.GetSavePath () + "/SavedSettings";
			// Settings build only the extended path, so there is no handler fallback and a missing
			// file always yields default settings.
			var filePathTM = filePathBase + "." + SaveLoad.FileExtension + ".tallowmere";
			if (File.Exists (filePathTM))
			{
				Debug.Log("C# SavedSettings file exists @ "+filePathTM+". Attempting to load...");
				savedSettings = (SavedSettings)SaveLoad.LoadFile (filePathTM, SavedFileType.SavedSettings);
			}
		}
		if (savedSettings == null)
		{
			savedSettings = new SavedSettings ();
		}
		return savedSettings;
	}
}
