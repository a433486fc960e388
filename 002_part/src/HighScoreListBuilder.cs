/*
 * Assembles a HighScoreList step by step: create the list, set its kittens count, then add scores
 * one at a time. Each score arrives as a positional list of objects. CreateNewHighScoreList must
 * run before the other two methods, since both dereference highScoreList. Global points at the
 * instance whose Awake ran last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HighScoreListBuilder : MonoBehaviour
{
	public static HighScoreListBuilder Global;

	public HighScoreList highScoreList;

	private void Awake()
	{
		// GetComponent on this type returns this same component, so Global ends up as this
		// instance.
		HighScoreListBuilder.Global = base.GetComponent<HighScoreListBuilder>();
	}

	private void CreateNewHighScoreList()
	{
		this.highScoreList = new HighScoreList();
		Debug.Log("Created new HighScoreList.");
	}

	private void SetKittensSacrificed(int newKittensSacrificed)
	{
		this.highScoreList.kittensSacrificed = newKittensSacrificed;
		Debug.Log("Set high score list kittens sacrificed to " + newKittensSacrificed);
	}

	/// <summary>
	/// The layout is 0 enemiesSlain through 5 eventsCompleted, then 6 weaponsObtained, 7–9
	/// punishments, coins and version, and 10 the DateTime. Each element must be a boxed int or
	/// DateTime of exactly that type, or the cast throws; fewer than 11 elements throws on
	/// indexing.
	/// </summary>
	private void AddHighScore(List<object> objects)
	{
		HighScore highScore = new HighScore();
		highScore.enemiesSlain = (int)objects[0];
		highScore.soulsAcquired = (int)objects[1];
		highScore.roomsCleared = (int)objects[2];
		highScore.secondsPlayed = (int)objects[3];
		highScore.kittensSacrificed = (int)objects[4];
		highScore.eventsCompleted = (int)objects[5];
		highScore.weaponsObtained = (int)objects[6];
		highScore.punishmentsActivated = (int)objects[7];
		highScore.coinsLeftover = (int)objects[8];
		highScore.tallowmereVersion = (int)objects[9];
		highScore.dateTime = (DateTime)objects[10];
		this.highScoreList.highScores.Add(highScore);
		Debug.Log("Added high score.");
	}
}
