/*
 * Serializable saved hat carrying exactly SavedShield's fields.
 */
using UnityEngine;

[System.Serializable]
public class SavedHat : SavedShield
{
    
}
