/*
 * Serializable save container grouping raw PlayerPrefs bytes, four saved games, ten high score
 * lists, challenges, local achievements and settings; array slots start null. WiiUDataManager adds
 * no behaviour.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
[Serializable]
public class WiiUDataClass{
    public byte[] playerPrefsRawData;
    public SavedGame[] savedGames = new SavedGame[4];
    public SavedChallenges savedChallenges = new SavedChallenges();
	public SavedLocalAchievements savedLocalAchievements = new SavedLocalAchievements();
	public HighScoreList[] highScoreLists = new HighScoreList[10];
    public SavedSettings savedSettings = new SavedSettings();
}

public class WiiUDataManager : MonoBehaviour {

}
