/*
 * Component holding an item name with a speed value and two damage reduction values.
 */
using UnityEngine;

[System.Serializable]
public class UniqueEquipment : MonoBehaviour 
{
	public string uniqueName;
	public int movementSpeed;
	public int archerDamageReduction;
	public int fireMageDamageReduction;
}
