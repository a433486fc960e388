/*
 * Serializable record of one challenge result: type, time achieved and highest room reached.
 */
using System;
using UnityEngine;

[Serializable]
public class SavedChallenge
{
    public ChallengeType challengeType;
    public double timeAchieved;
    public int highestRoomReached;
}
