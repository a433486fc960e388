/*
 * Serializable snapshot of a run: a version number, progress counters, challenge type, a SavedHero
 * list, completed room sequences, an enemy level-up room list, and one MonsterStats per enemy or
 * trap kind. Every list and stats field is created at construction, so a new SavedGame has empty
 * lists and non-null stats that SavedGameBuilder can fill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SavedGame
{
    public int savedGameVersion;
    public int roomsCleared;
    public float timeElapsed;
    public ChallengeType challengeType;

    public List<SavedHero> savedHeroes = new List<SavedHero>();

    public List<string> roomSequencesCompleted = new List<string>();

    public int numberOfTimesEnemiesHaveLevelledUp;
    
    public List<int> roomNumbersToLevelUpEnemyStats = new List<int>();

    public MonsterStats archerStats = new MonsterStats();
    public MonsterStats conductorStats = new MonsterStats();
    public MonsterStats fireMageStats = new MonsterStats();
    public MonsterStats ogreStats = new MonsterStats();
    public MonsterStats zaerieStats = new MonsterStats();
    public MonsterStats leaperStats = new MonsterStats();
    public MonsterStats flailKnightStats = new MonsterStats();
    public MonsterStats feelerStats = new MonsterStats();
    public MonsterStats bloatStats = new MonsterStats();
    public MonsterStats hydraStats = new MonsterStats();
    public MonsterStats jazzaStats = new MonsterStats();
    public MonsterStats biggunsStats = new MonsterStats();
    /// <summary>
    /// SavedGameBuilder.SetMonsterStats fills this under the name AcidTrap.
    /// </summary>
    public MonsterStats poisonTrapStats = new MonsterStats();
    public MonsterStats spikeTrapStats = new MonsterStats();
    public MonsterStats pinwheelStats = new MonsterStats();
}
