using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SavedWeapon
{
    public string weaponType; ////Specifies which weapon prefab must be instantiated, i.e., Dagger, Mace, etc.
    public string equipmentName; ////i.e., "Doctorate II"
    public int rarity; ////The EquipmentRarity.  We have to differentiate between the item type (i.e., the rarity) and the name ("Doctorate III" for example).
    public bool isEquipped; ////Shields / Weapons only
    /// <summary>
    /// -1 means the item is not on the weapon wheel.
    /// </summary>
    public int weaponWheelSlotIndex = -1; ////ShopPage_InventorySelector only
    public List<EquipmentAttribute> attributes = new List<EquipmentAttribute>();
    public string stringIDForName = string.Empty;
}
