using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A shopkeeper: the one at home or one freed from a jail cell. His menu has a root category with
/// two entries, his stock (merchantItemsCat, Purchase) and the hero's own gear (heroItemsCat,
/// Sell); MassiveGui prices the items through GetPurchasePriceOfObject. Talking to him ends in
/// ShowMerchantInventory.
/// </summary>
public class Merchant : MonoBehaviour
{
	public Hero hero;
	public MerchantType type;
	public List<GameObject> stockPrefabs = new List<GameObject>();
	public List<GameObject> itemsForSale = new List<GameObject>();
	public MassiveGuiCategory mainCat;
	public MassiveGuiCategory merchantItemsCat;
	public MassiveGuiCategory heroItemsCat;
	public bool needToReinit;

	/// <summary>
	/// Rarity sets the price: 100 coins per rarity level for equipment, 100 for anything else. The
	/// extra surcharge for rare items is added by MassiveGui. A freed jail merchant charges half.
	/// </summary>
	public static int GetPurchasePriceOfObject(GameObject go, MerchantType merchantType)
	{
		EquipmentAttributes equipmentAttributes = go.GetComponent<EquipmentAttributes>();
		int price = (equipmentAttributes != null) ? equipmentAttributes.rarity * 100 : 100;
		if (merchantType == MerchantType.Jail)
		{
			price /= 2;
		}
		return price;
	}

	public void InitWithType(MerchantType newType, Hero newHero)
	{
		type = newType;
		hero = newHero;
		CreateCategories();
		Restock();
	}

	/// <summary>
	/// The home merchant is switched off and on after each new room or level-up with needToReinit
	/// set, so his stock follows the hero's progress.
	/// </summary>
	public void OnEnable()
	{
		if (needToReinit && mainCat != null)
		{
			needToReinit = false;
			Restock();
		}
	}

	public void CreateCategories()
	{
		MassiveGui massiveGui = hero.ui.massiveGui;
		string merchantName = LanguageManager.GetLocalisedNpcNameFromEnglishName("Wandering Merchant", false);
		mainCat = massiveGui.CreateCategory(merchantName, merchantName);
		mainCat.merchant = GetComponent<Merchant>();

		string purchaseText = LanguageManager.GetString("MassiveGui_Purchase");
		merchantItemsCat = massiveGui.CreateCategory(purchaseText, purchaseText);
		merchantItemsCat.parentCategory = mainCat;
		merchantItemsCat.merchant = GetComponent<Merchant>();
		MassiveGuiPanelItem purchaseItem = massiveGui.leftPanel.CreateItem(purchaseText, "#ffffff", string.Empty, null, mainCat, null);
		purchaseItem.categoryToActivate = merchantItemsCat;

		string sellText = LanguageManager.GetString("MassiveGui_Sell");
		heroItemsCat = massiveGui.CreateCategory(sellText, sellText);
		heroItemsCat.parentCategory = mainCat;
		heroItemsCat.merchant = GetComponent<Merchant>();
		MassiveGuiPanelItem sellItem = massiveGui.leftPanel.CreateItem(sellText, "#ffffff", string.Empty, null, mainCat, null);
		sellItem.categoryToActivate = heroItemsCat;
	}

	/// <summary>
	/// Replaces the stock with one fresh copy of each stock prefab, equipment rolled for the
	/// hero's current rarity. The copies wait, inactive, under the merchant until bought.
	/// </summary>
	public void Restock()
	{
		if (hero == null)
		{
			hero = Hero.GetHero();
		}
		foreach (GameObject go in itemsForSale)
		{
			if (go != null)
			{
				Destroy(go);
			}
		}
		itemsForSale.Clear();
		merchantItemsCat.DestroyPanelItems();

		foreach (GameObject prefab in stockPrefabs)
		{
			GameObject go = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
			go.SetActive(false);
			go.transform.parent = transform;
			EquipmentAttributes equipmentAttributes = go.GetComponent<EquipmentAttributes>();
			if (equipmentAttributes != null)
			{
				equipmentAttributes.AssignRandomAttributes(0, hero);
			}
			itemsForSale.Add(go);
			hero.ui.massiveGui.CreatePanelItemForEquippableObject(go, merchantItemsCat, hero);
		}
	}

	/// <summary>
	/// Lists what the hero could sell: carried weapons and potions, shields, outfits and headgear.
	/// </summary>
	public void CreateHeroItemsCatAndPanelItems()
	{
		heroItemsCat.DestroyPanelItems();
		MassiveGui massiveGui = hero.ui.massiveGui;
		foreach (InventoryItem item in hero.inventory.items)
		{
			massiveGui.CreatePanelItemForEquippableObject(item.gameObject, heroItemsCat, hero);
		}
		foreach (Shield shield in hero.em.shields)
		{
			massiveGui.CreatePanelItemForEquippableObject(shield.gameObject, heroItemsCat, hero);
		}
		foreach (Outfit outfit in hero.em.outfits)
		{
			massiveGui.CreatePanelItemForEquippableObject(outfit.gameObject, heroItemsCat, hero);
		}
		foreach (Hat hat in hero.em.hats)
		{
			massiveGui.CreatePanelItemForEquippableObject(hat.gameObject, heroItemsCat, hero);
		}
	}
}
