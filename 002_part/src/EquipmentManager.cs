using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentManager : MonoBehaviour
{
	/// <summary>
	/// Outfits and hats return without being stored. Shields are inserted before the first one of
	/// lower rarity, so the list stays sorted high to low and equal rarities keep arrival order.
	/// For example, [5,3] plus 4 gives [5,4,3], and plus 3 gives [5,3,3].
	/// </summary>
	public void AcquireEquipment(GameObject go)
	{
		Outfit component = go.GetComponent<Outfit>();
		Hat component2 = go.GetComponent<Hat>();
		Shield component3 = go.GetComponent<Shield>();
		EquipmentAttributes equipmentAttributes = null;
		EquipmentAttributes component4 = go.GetComponent<EquipmentAttributes>();
		// A negative value means no lower-rarity shield was found, so the new one is appended.
		int num = -10;
		if (component != null)
		{
			return;
		}
		if (component2 != null)
		{
			return;
		}
		if (component3 != null)
		{
			if (this.shields.Count > 0)
			{
				foreach (Shield shield in this.shields)
				{
					equipmentAttributes = shield.GetComponent<EquipmentAttributes>();
					if (component4.rarity > equipmentAttributes.rarity)
					{
						num = this.shields.IndexOf(shield);
						break;
					}
				}
			}
			if (num >= 0)
			{
				this.shields.Insert(num, component3);
			}
			else
			{
				this.shields.Add(component3);
			}
		}
		else
		{
			Debug.LogWarning(go.name + " is not an Outfit, Hat, nor Shield.");
		}
	}

	public Hero hero;

	public List<Outfit> outfits = new List<Outfit>();

	public List<Hat> hats = new List<Hat>();

	public List<Shield> shields = new List<Shield>();

	public List<EquipmentAttributeType> equipmentAttributeTypes = new List<EquipmentAttributeType>();
}
