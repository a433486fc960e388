/*
 * Serializable wrapper for a list of challenge records, empty at construction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SavedChallenges
{
    public List<SavedChallenge> savedChallenges = new List<SavedChallenge>();
}
