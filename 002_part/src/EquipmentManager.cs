/*
 * AcquireEquipment only files shields. Outfits and hats return with no change, and any other
 * object logs a warning. A new shield is inserted before the first held shield of lower rarity, so
 * a list already in descending rarity stays in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentManager : MonoBehaviour
{
	public void AcquireEquipment(GameObject go)
	{
		Outfit outfit = go.GetComponent<Outfit>();
		Hat hat = go.GetComponent<Hat>();
		Shield newShield = go.GetComponent<Shield>();
		EquipmentAttributes shieldAttributes = null;
		EquipmentAttributes newAttributes = go.GetComponent<EquipmentAttributes>();
		// -10 means no lower-rarity shield was found, and the new shield is appended. For example,
		// held rarities [5, 3, 1] plus a new 3 insert at index 2, because equal rarity does not
		// count as lower.
		int insertIndex = -10;
		if (outfit != null)
		{
			return;
		}
		if (hat != null)
		{
			return;
		}
		if (newShield != null)
		{
			if (this.shields.Count > 0)
			{
				foreach (Shield shield in this.shields)
				{
					shieldAttributes = shield.GetComponent<EquipmentAttributes>();
					if (newAttributes.rarity > shieldAttributes.rarity)
					{
						insertIndex = this.shields.IndexOf(shield);
						break;
					}
				}
			}
			if (insertIndex >= 0)
			{
				this.shields.Insert(insertIndex, newShield);
			}
			else
			{
				this.shields.Add(newShield);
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
