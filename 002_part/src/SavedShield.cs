/*
 * Serializable saved shield: SavedWeapon's fields plus a text ID.
 */
using UnityEngine;

[System.Serializable]
public class SavedShield : SavedWeapon
{
    public string textID;
}
