/*
 * Holds one run's result and keeps it in PlayerPrefs as a comma-separated "Name=value" string. The
 * key is built from rank and kittensSacrificed, so each kittens count has its own ranked table.
 * SaveToPrefs loads ranks 1–10 for this score's count, rewrites them in order with this score
 * placed before the first one it beats, and returns its rank. GetFromPrefs parses one stored entry
 * back. weaponsObtained is neither written nor read here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HighScore
{
	public int enemiesSlain;

	public int soulsAcquired;

	public int roomsCleared;

	public int secondsPlayed;

	public int kittensSacrificed;

	public int eventsCompleted;

	public int weaponsObtained;

	public int punishmentsActivated;

	public int coinsLeftover;

	public int tallowmereVersion;

	/// <summary>
	/// This value is stored through ToString(), and GetFromPrefs reads it back with
	/// DateTime.TryParse; both use the current culture.
	/// </summary>
	public DateTime dateTime;

	/// <summary>
	/// Built lazily on the first parse; it maps field names to the switch cases in GetFromPrefs.
	/// </summary>
	private static Dictionary<string, int> keyIndices;

	public void WriteToPrefs(int rank)
	{
		// GetFromPrefs accepts a record only if splitting on commas yields exactly 10 parts, so no
		// field value may itself contain a comma.
		string recordText = string.Concat(new object[]
		{
			"EnemiesSlain=",
			this.enemiesSlain,
			",SoulsAcquired=",
			this.soulsAcquired,
			",RoomsCleared=",
			this.roomsCleared,
			",SecondsPlayed=",
			this.secondsPlayed,
			",KittensSacrificed=",
			this.kittensSacrificed,
			",EventsCompleted=",
			this.eventsCompleted,
			",PunishmentsActivated=",
			this.punishmentsActivated,
			",CoinsLeftover=",
			this.coinsLeftover,
			",TallowmereVersion=",
			this.tallowmereVersion,
			",DateTime=",
			this.dateTime.ToString()
		});
		// For example, rank 3 with kittensSacrificed 0 is stored under
		// "HighScore_Rank3_KittensSacrificed0".
		PlayerPrefs.SetString(string.Concat(new object[]
		{
			"HighScore_Rank",
			rank,
			"_KittensSacrificed",
			this.kittensSacrificed
		}), recordText);
	}

	public int SaveToPrefs()
	{
		int result = 0;
		HighScore loadedScore = null;
		List<HighScore> storedScores = new List<HighScore>();
		// Missing ranks are skipped, so the list keeps rank order but closes any gaps when it is
		// rewritten.
		for (int i = 1; i < 11; i++)
		{
			loadedScore = HighScore.GetFromPrefs(i, this.kittensSacrificed);
			if (loadedScore != null)
			{
				storedScores.Add(loadedScore);
			}
		}
		bool thisScoreWritten = false;
		int nextRank = 1;
		if (storedScores.Count > 0)
		{
			foreach (HighScore highScore in storedScores)
			{
				// A score is better if it cleared more rooms, or the same rooms in fewer seconds;
				// ties go after the stored score. Example: this run has 5 rooms in 300 s, and the
				// stored scores are 6 rooms, then 5 rooms in 400 s; the 6 stays rank 1, this score
				// becomes rank 2, the old 5/400 becomes rank 3, and the method returns 2.
				if (!thisScoreWritten && (this.roomsCleared > highScore.roomsCleared || (this.roomsCleared == highScore.roomsCleared && this.secondsPlayed < highScore.secondsPlayed)))
				{
					this.WriteToPrefs(nextRank);
					result = nextRank;
					thisScoreWritten = true;
					nextRank++;
				}
				highScore.WriteToPrefs(nextRank);
				nextRank++;
			}
		}
		// With no stored scores this score gets rank 1; otherwise it lands after the last one.
		// With ten stored scores, the last write lands at rank 11, which the 1–10 loop never
		// loads.
		if (!thisScoreWritten)
		{
			this.WriteToPrefs(nextRank);
			result = nextRank;
		}
		PlayerPrefsManager.SavePlayerPrefs();
		return result;
	}

	public static HighScore GetFromPrefs(int rank, int kittensSacrificed)
	{
		HighScore highScore = new HighScore();
		bool recordAccepted = false;
		string key = string.Concat(new object[]
		{
			"HighScore_Rank",
			rank,
			"_KittensSacrificed",
			kittensSacrificed
		});
		if (PlayerPrefs.HasKey(key))
		{
			string recordText = PlayerPrefs.GetString(key);
			if (recordText.Length != 0)
			{
				string[] fields = recordText.Split(new char[]
				{
					','
				});
				// An empty string or a field count other than 10 makes the method return null.
				if (fields.Length == 10)
				{
					foreach (string field in fields)
					{
						if (field.Length != 0)
						{
							string[] nameAndValue = field.Split(new char[]
							{
								'='
							});
							// Malformed pairs and unknown names are skipped without rejecting the
							// record, and fields that are never set stay 0.
							if (nameAndValue.Length == 2)
							{
								string fieldName = nameAndValue[0];
								if (fieldName != null)
								{
									if (HighScore.keyIndices == null)
									{
										Dictionary<string, int> dictionary = new Dictionary<string, int>(10);
										dictionary.Add("EnemiesSlain", 0);
										dictionary.Add("SoulsAcquired", 1);
										dictionary.Add("RoomsCleared", 2);
										dictionary.Add("SecondsPlayed", 3);
										dictionary.Add("KittensSacrificed", 4);
										dictionary.Add("EventsCompleted", 5);
										dictionary.Add("PunishmentsActivated", 6);
										dictionary.Add("CoinsLeftover", 7);
										dictionary.Add("TallowmereVersion", 8);
										dictionary.Add("DateTime", 9);
										HighScore.keyIndices = dictionary;
									}
									int fieldIndex;
									if (HighScore.keyIndices.TryGetValue(fieldName, out fieldIndex))
									{
										switch (fieldIndex)
										{
										case 0:
											highScore.enemiesSlain = 0;
											int.TryParse(nameAndValue[1], out highScore.enemiesSlain);
											break;
										case 1:
											highScore.soulsAcquired = 0;
											int.TryParse(nameAndValue[1], out highScore.soulsAcquired);
											break;
										case 2:
											highScore.roomsCleared = 0;
											int.TryParse(nameAndValue[1], out highScore.roomsCleared);
											break;
										case 3:
											highScore.secondsPlayed = 0;
											int.TryParse(nameAndValue[1], out highScore.secondsPlayed);
											break;
										case 4:
											highScore.kittensSacrificed = 0;
											int.TryParse(nameAndValue[1], out highScore.kittensSacrificed);
											break;
										case 5:
											highScore.eventsCompleted = 0;
											int.TryParse(nameAndValue[1], out highScore.eventsCompleted);
											break;
										case 6:
											highScore.punishmentsActivated = 0;
											int.TryParse(nameAndValue[1], out highScore.punishmentsActivated);
											break;
										case 7:
											highScore.coinsLeftover = 0;
											int.TryParse(nameAndValue[1], out highScore.coinsLeftover);
											break;
										case 8:
											highScore.tallowmereVersion = 0;
											int.TryParse(nameAndValue[1], out highScore.tallowmereVersion);
											break;
										case 9:
											// Like the int fields, a failed parse leaves the default
											// value; parsing uses the current culture.
											DateTime.TryParse(nameAndValue[1], out highScore.dateTime);
											break;
										}
									}
								}
							}
						}
					}
					// The record is accepted once the field count matched, even if single values
					// failed to parse.
					recordAccepted = true;
				}
			}
		}
		if (!recordAccepted)
		{
			return null;
		}
		return highScore;
	}
}
