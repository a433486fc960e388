/*
 * Serializable record of one challenge: display strings, colour, type, best results and
 * leaderboard identifiers. NewChallenge fills it once. ReapplyLanguageStrings later reloads the
 * text from the stored string IDs. Both replace the %CHALLENGE% token in the title.
 */
using UnityEngine;
[System.Serializable]
public class Challenge {
	public string title;
	public string description;
	public ChallengeType type;
	public string titleHexColor;
	public double timeAchieved;
	public int highestRoomReached;
	public int steamLeaderboardIndex;
	public string iosLeaderboardID;
	public string titleStringID;
	public string descriptionStringID;
	
	public static Challenge NewChallenge(string newTitle, string newDescription, ChallengeType newType, string newTitleHexColor, int newSteamLeaderboardIndex, string newIosLeaderboardID, string titleStringID, string descriptionStringID){
		Challenge challenge = new Challenge ();
		// Only the title gets the %CHALLENGE% replacement; the description is stored exactly as
		// passed.
		challenge.title = newTitle.Replace ("%CHALLENGE%", StringManager.Challenge);
		challenge.description = newDescription;
		challenge.type = newType;
		challenge.titleHexColor = newTitleHexColor;
		challenge.steamLeaderboardIndex = newSteamLeaderboardIndex;
		challenge.iosLeaderboardID = newIosLeaderboardID;
		challenge.titleStringID = titleStringID;
		challenge.descriptionStringID = descriptionStringID;
		return challenge;
	}

	/// <summary>
	/// Overwrites both display strings from their IDs, so text passed to NewChallenge is lost.
	/// </summary>
	public void ReapplyLanguageStrings(){
		title = LanguageManager.GetString (titleStringID);
		title = title.Replace ("%CHALLENGE%", StringManager.Challenge);
		description = LanguageManager.GetString (descriptionStringID);
	}
}
