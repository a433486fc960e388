using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Achievements kept on this machine, on the object tagged LOCAL_ACHIEVEMENT_MANAGER. The list is
/// set in the scene by English title; a timeAchieved of 1 or more (a Unix time) marks one as
/// earned. Earned ones are read back on Awake and written whenever one is earned, to the file
/// FileLoader.GetSavedLocalAchievements reads.
/// </summary>
public class LocalAchievementManager : MonoBehaviour
{
	public List<LocalAchievement> achievements = new List<LocalAchievement>();

	public static LocalAchievementManager Get()
	{
		GameObject go = GameObject.FindWithTag("LOCAL_ACHIEVEMENT_MANAGER");
		return (go != null) ? go.GetComponent<LocalAchievementManager>() : null;
	}

	public static DateTime GetDateTimeFromUnixTimestamp(double timestamp)
	{
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
	}

	public static double GetUnixTimestampFromDateTime(DateTime dateTime)
	{
		return (dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	/// <summary>
	/// Saved titles that match no achievement in the list are ignored.
	/// </summary>
	public void Awake()
	{
		SavedLocalAchievements savedLocalAchievements = FileLoader.GetSavedLocalAchievements();
		foreach (SavedLocalAchievement savedLocalAchievement in savedLocalAchievements.earnedAchievements)
		{
			LocalAchievement achievement = GetAchievement(savedLocalAchievement.title);
			if (achievement != null)
			{
				achievement.timeAchieved = savedLocalAchievement.timeAchieved;
			}
		}
	}

	public int GetNumberOfAchievementsEarned()
	{
		int earned = 0;
		foreach (LocalAchievement achievement in achievements)
		{
			if (achievement.timeAchieved >= 1)
			{
				earned++;
			}
		}
		return earned;
	}

	public LocalAchievement GetAchievement(string title)
	{
		foreach (LocalAchievement achievement in achievements)
		{
			if (achievement.title.Trim() == title.Trim())
			{
				return achievement;
			}
		}
		return null;
	}

	/// <summary>
	/// Marks the achievement with this English title as earned now and saves, unless it already is.
	/// </summary>
	public void EarnAchievement(string title)
	{
		LocalAchievement achievement = GetAchievement(title);
		if (achievement != null && achievement.timeAchieved < 1)
		{
			achievement.timeAchieved = GetUnixTimestampFromDateTime(DateTime.Now);
			Save();
		}
	}

	public bool Save()
	{
		SavedLocalAchievements savedLocalAchievements = new SavedLocalAchievements();
		foreach (LocalAchievement achievement in achievements)
		{
			if (achievement.timeAchieved >= 1)
			{
				SavedLocalAchievement savedLocalAchievement = new SavedLocalAchievement();
				savedLocalAchievement.title = achievement.title;
				savedLocalAchievement.timeAchieved = achievement.timeAchieved;
				savedLocalAchievements.earnedAchievements.Add(savedLocalAchievement);
			}
		}
		string filePath = GameSaver.GetSavePath() + "/LocalAchievements" + "." + SaveLoad.FileExtension + ".tallowmere";
		return SaveLoad.SaveFile(filePath, savedLocalAchievements);
	}
}
