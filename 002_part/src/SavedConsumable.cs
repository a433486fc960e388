using System;
using UnityEngine;

[Serializable]
public class SavedConsumable
{
    public string consumableType; // Type as a string, for example "HealthDrop_Medium".
    public int quantity;
    public bool isEquipped;
    /// <summary>
    /// -1 is the default when no wheel slot is set.
    /// </summary>
    public int weaponWheelSlotIndex = -1;
}
