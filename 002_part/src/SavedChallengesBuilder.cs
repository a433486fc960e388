/*
 * Unity component that builds a SavedChallenges list one record at a time and exposes itself
 * through the static Global field, which is set in Awake. CreateNewSavedChallenges must run first,
 * because AddSavedChallenge appends to that object's list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SavedChallengesBuilder : MonoBehaviour
{
    public static SavedChallengesBuilder Global;
    public SavedChallenges savedChallenges;

    void Awake()
    {
        Global = this.GetComponent<SavedChallengesBuilder>();
    }

    void CreateNewSavedChallenges()
    {
        savedChallenges = new SavedChallenges();

        Debug.Log("Created new SavedChallenges.");
    }

    /// <summary>
    /// objects[0], objects[1] and objects[2] must be a boxed ChallengeType, double and int; for
    /// example, a boxed int at index 1 throws InvalidCastException when it is unboxed as double.
    /// </summary>
    void AddSavedChallenge(List<System.Object> objects)
    {
        SavedChallenge savedChallenge = new SavedChallenge();
        savedChallenge.challengeType = (ChallengeType)objects[0];
        savedChallenge.timeAchieved = (double)objects[1];
        savedChallenge.highestRoomReached = (int)objects[2];

        savedChallenges.savedChallenges.Add(savedChallenge);

        Debug.Log("Added saved challenge of type " + savedChallenge.challengeType);
    }
}
