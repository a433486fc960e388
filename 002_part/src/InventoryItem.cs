/*
 * Base component for anything the hero carries; Inventory stores weapons and consumables as this
 * type. It supplies a display name, taken from EquipmentAttributes when present, else a localized
 * string chosen by tag, else the object's name. It also builds the item's entry in the big GUI
 * panel from that name and the rarity color. Init is a no-op here and is called by Inventory.Equip
 * with the hero.
 */
using UnityEngine;


public class InventoryItem : MonoBehaviour
{
	
	public InventoryItemType inventoryItemType;
	/// <summary>
	/// Localization key used by Inventory's equipment text when there is no EquipmentAttributes.
	/// </summary>
	public string stringIDForName = string.Empty;
	public GameObject weaponWheelSlotItemPrefab;
	public string flavourString;
	public string flavourStringID;
	
	public virtual void Init (Hero newHero)
	{
	}
	
	public string GetItemName ()
	{
		string itemName = null;
		EquipmentAttributes eAttrib = GetComponent<EquipmentAttributes> ();
		if (eAttrib != null) {
			itemName = eAttrib.GetFinalName ();
		} else {
			// Tags not listed fall back to the GameObject's name.
			switch (gameObject.tag) { // KEEP THESE SYNCHRONIZED WITH Inventory.AddItemToInventory()
			case "Axe":
				itemName = LanguageManager.GetString ("Weapon_Axe_10");
				break;
			case "RocketLauncher":
				itemName = LanguageManager.GetString ("Weapon_RocketLauncher_10");
				break;
			case "BaseballGrenade":
				itemName = LanguageManager.GetString ("Weapon_Grenades_10");
				break;
			case "Katana":
				itemName = LanguageManager.GetString ("Weapon_Katana_10");
				break;
			case "IceWand":
				itemName = LanguageManager.GetString ("Weapon_IceWand_10");
				break;
			case "Flamethrower":
				itemName = LanguageManager.GetString ("Weapon_Flamethrower_10");
				break;
			case "EmeraldDagger":
				itemName = LanguageManager.GetString ("Weapon_EmeraldDagger_10");
				break;
			case "SpikedClub":
				itemName = LanguageManager.GetString ("Weapon_SpikedClub_10");
				break;
			case "HealthPotion":
				itemName = LanguageManager.GetString ("Potion_HealthPotion");
				break;
			case "AntiStunPotion":
				itemName = LanguageManager.GetString ("Potion_AntiStunPotion");
				break;
			default:
				itemName = this.gameObject.name;
				break;
			}
		}

		return itemName;
	}
	
	/// <summary>
	/// Without EquipmentAttributes the entry is white with an empty detail text. The Equip action
	/// is only added for the weapons category, so other callers set it themselves. hero supplies
	/// the UI, belongsToHero is passed on as the owner.
	/// </summary>
	public MassiveGuiPanelItem CreatePanelItemForCategory (MassiveGuiCategory cat, Hero hero, Hero belongsToHero)
	{
		EquipmentAttributes eAttrib = GetComponent<EquipmentAttributes> ();
		string detailString = (eAttrib != null) ? eAttrib.detailedDescription : string.Empty;
		string hex = (eAttrib != null) ? eAttrib.GetRarityHex () : "#ffffff";
		
		MassiveGuiPanelItem p = hero.ui.massiveGui.leftPanel.CreateItem (GetItemName (), hex, detailString, gameObject, cat, belongsToHero);
		p.descriptionLineSpacing = 1.4f;
		
		if (cat == hero.ui.massiveGui.weaponsCat) {
			p.actionText = LanguageManager.GetString ("MassiveGui_Equip");
			p.mobileActionText = LanguageManager.GetString ("MassiveGui_Equip");
			p.action = MassiveGuiPanelItemAction.Equip;
		}
		
		p.ResizeForEquipment ();
		
		return p;
	}
}
