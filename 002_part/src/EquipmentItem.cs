using UnityEngine;

/// <summary>
/// An inventory item a hero can hold in hand: weapons and consumables.
/// </summary>
public class EquipmentItem : InventoryItem
{
}
