/*
 * One earned achievement: its title and when it was earned, stored as a double.
 */
using UnityEngine;

[System.Serializable]
public class SavedLocalAchievement
{
    public string title;
    public double timeAchieved;
}
