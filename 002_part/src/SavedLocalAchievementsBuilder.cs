/*
 * Holds the SavedLocalAchievements instance and exposes itself through the static Global set in
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class SavedLocalAchievementsBuilder : MonoBehaviour
{
    public static SavedLocalAchievementsBuilder Global;

    public SavedLocalAchievements savedLocalAchievements;

    void Awake()
    {
        Global = GetComponent<SavedLocalAchievementsBuilder>();
    }

    private void CreateNewSavedLocalAchievements()
    {
        savedLocalAchievements = new SavedLocalAchievements();
        Debug.Log("Created new SavedLocalAchievements.");
    }

    /// <summary>
    /// The first entry must be a string and the second a boxed double; any other type, even a boxed
    /// float, makes the cast throw.
    /// </summary>
    private void AddEarnedAchievement(List<object> objects)
    {
        SavedLocalAchievement sla = new SavedLocalAchievement();
            sla.title = (string)objects[0];
            sla.timeAchieved = (double)objects[1];
        savedLocalAchievements.earnedAchievements.Add(sla);
        Debug.Log("Added earned achievement " + sla.title);
    }
}
