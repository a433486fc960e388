/*
 * Serializable saved outfit carrying exactly SavedShield's fields.
 */
using UnityEngine;

[System.Serializable]
public class SavedOutfit : SavedShield
{
}
