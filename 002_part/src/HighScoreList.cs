/*
 * A serializable container grouping high scores under one kittensSacrificed count.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HighScoreList
{
	public int kittensSacrificed;

	public List<HighScore> highScores = new List<HighScore>();
}
