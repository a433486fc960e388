/*
 * Serializable wrapper whose list of earned achievements starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SavedLocalAchievements
{
    public List<SavedLocalAchievement> earnedAchievements = new List<SavedLocalAchievement>();
}
