/*
 * Gives the localised item-type label for the equipment component found on this object. It checks
 * weapon, consumable, shield, outfit and hat in that order, so the first match wins.
 */
using UnityEngine;

[System.Serializable]
public class MassiveGuiPanelItemVars : MonoBehaviour
{
	[SerializeField]
	string itemName;
	[SerializeField]
	string itemType;
	public Texture iconTexture;
	
	public string LocalisedEquipmentTypeString
	{
		get
		{
			if (GetComponent <Weapon2>())
			{
				// Brazilian Portuguese weapons that also carry BaseballGrenade use a fixed label
				// instead of the lookup.
				if ((LanguageManager.Global.currentLanguage == Language.PortugueseBrazil) && GetComponent <BaseballGrenade>())
				{
					return "Armas";
				} else
				{
					return LanguageManager.GetString ("ItemType_Weapon");
				}
			} else if (GetComponent <Consumable>())
			{
				return LanguageManager.GetString ("ItemType_Consumable");
			} else if (GetComponent <Shield>())
			{
				return LanguageManager.GetString ("ItemType_Shield");
			} else if (GetComponent <Outfit>())
			{
				return LanguageManager.GetString ("ItemType_Outfit");
			} else if (GetComponent <Hat>())
			{
				return LanguageManager.GetString ("ItemType_Headgear");
			}
			
			// An object with none of these components logs a warning and shows "???".
			Debug.LogWarning ("WARNING: No component gotten for LocalisedEquipmentTypeString for gameObject " + gameObject.name);
			return "???";
		}
	}
}
