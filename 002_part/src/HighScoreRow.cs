/*
 * Holds the GUIText fields for one row of a high-score table plus its row number; nothing in this
 * class sets the texts.
 */
using UnityEngine;

public class HighScoreRow : MonoBehaviour
{
	public int rowNumber;

	public GUIText roomsCleared;

	public GUIText timePlayed;

	public GUIText soulsAcquired;

	public GUIText enemiesSlain;

	public GUIText eventsCompleted;

	public GUIText punishmentsActivated;

	public GUIText coinsLeftover;

	public GUIText dateAchieved;
}
