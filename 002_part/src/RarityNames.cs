using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The names an item can be given when its rarity is rolled, plus its flavour line and equip
/// sound. Name IDs end in the rarity followed by a variant digit, e.g. "Outfit_AdventurerOutfit_10"
/// and "_11" are rarity-1 names.
/// </summary>
public class RarityNames : MonoBehaviour
{
	public List<string> stringIDsForName = new List<string>();
	public string flavourString = string.Empty;
	public string flavourStringID = string.Empty;
	public AudioSource equipSound;

	/// <summary>
	/// Picks a random name ID for the item's rolled rarity; with none listed for that rarity, any
	/// listed ID is used.
	/// </summary>
	public string GetRandomStringIDForName()
	{
		string rarity = GetComponent<EquipmentAttributes>().rarity.ToString();
		List<string> pool = stringIDsForName.FindAll(id => id.Substring(id.LastIndexOf('_') + 1).StartsWith(rarity));
		if (pool.Count == 0)
			pool = stringIDsForName;
		return pool[Random.Range(0, pool.Count)];
	}
}
