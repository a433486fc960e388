/*
 * A menu category that holds its panel items and current selection. It can make itself the current
 * category of the shared MassiveGui, refreshing the title, breadcrumb, panels and selector.
 * Removing an item moves the selection to a neighbour or, when none remain, refreshes the whole
 * view.
 */
using UnityEngine;
using System.Collections.Generic;

public class MassiveGuiCategory : MonoBehaviour
{
	public MassiveGui massiveGui;
	public string categoryName;
	public string breadcrumbName;
	public MassiveGuiCategory parentCategory;
	public Texture iconTexture;
	public List<MassiveGuiPanelItem> items = new List<MassiveGuiPanelItem> ();
	
	public MassiveGuiPanelItem selectedItem;
	public Merchant merchant;
	
	public int titleTextXOffset;
	public int titleIconXOffset;
	
	public MassiveGuiCategory GetRootCategory ()
	{
		// This walks up the parent chain and returns the topmost category, or this category when
		// there is no parent.
		MassiveGuiCategory category = GetComponent<MassiveGuiCategory>();
		while (category.parentCategory != null)
		{
			category = category.parentCategory;
		}
		return category;
	}
	
	public void DestroyPanelItems ()
	{
		// Destroys every item's GameObject and empties the list; selectedItem is not changed here.
		while (items.Count > 0)
		{
			Destroy (items[0].gameObject);
			items.RemoveAt (0);
		}
	}
	
	public void DestroySelectedItem ()
	{
		DestroyPanelItem (selectedItem);
	}

	public void DestroyPanelItem (MassiveGuiPanelItem panelItem)
	{
		// panelItem must be in items: IndexOf gives -1 otherwise, and RemoveAt then throws.
		int itemIndex = items.IndexOf (panelItem);
		items.RemoveAt (itemIndex);
		Destroy (panelItem.gameObject);
		
		if (items.Count > 0)
		{
			// Keeps the selection at the same position, or on the new last item when the last was
			// removed: with three items, removing index 2 leaves two and selects index 1.
			if (itemIndex == items.Count)
			{
				itemIndex --;
			}
			SetSelectedItem (items[itemIndex]);
		} else
		{
			// With no items left, re-running SetAsCurrentCategory hides the selector and refreshes
			// the panels.
			selectedItem = null;
			SetAsCurrentCategory ();
		}
	}
	
	public void DestroyPanelItemBelongingToGameObject (GameObject go)
	{
		MassiveGuiPanelItem panelItem = null;
		
		foreach (MassiveGuiPanelItem item in items)
		{
			if (item.correspondingGameObject == go)
			{
				panelItem = item;
				break;
			}
		}
		
		if (panelItem != null)
		{
			DestroyPanelItem (panelItem);
		}
	}
	
	public void SetSelectedItem (MassiveGuiPanelItem item)
	{
		selectedItem = item;
		selectedItem.background.gameObject.SetActive (true);
		massiveGui.leftPanel.selector.UpdatePosition ();
		massiveGui.UpdateActionsText ();
		
		string key;
		EquipmentAttributes equipmentAttributes = null;
		if (this == massiveGui.newsCat)
		{
			key = "NewsUpdate_" + selectedItem.newsUpdateId;
			// A news item is marked read in PlayerPrefs once, and only when it has an id; the
			// unread count is refreshed on every selection.
			if (selectedItem.newsUpdateId.Length > 0 && !PlayerPrefs.HasKey (key))
			{
				PlayerPrefs.SetString (key, "1");
				PlayerPrefsManager.SavePlayerPrefs();
			}
			massiveGui.UpdateUnreadNewsCount();
		}
		if (selectedItem.correspondingGameObject != null)
		{
			equipmentAttributes = selectedItem.correspondingGameObject.GetComponent <EquipmentAttributes>();
			if (equipmentAttributes != null)
			{
				// Selecting an equipment item clears its new flag.
				if (equipmentAttributes.isNew)
				{
					equipmentAttributes.isNew = false;
				}
			}
		}
	}
	
	public void SetAsCurrentCategory ()
	{
		if (massiveGui.currentCategory != null)
		{
			massiveGui.currentCategory.gameObject.SetActive (false);
		}
		
		// currentCategory must be set before UpdateText, which reads it to build the breadcrumb.
		massiveGui.currentCategory = GetComponent<MassiveGuiCategory>();
		
		massiveGui.breadcrumbTrail.UpdateText ();
		
		massiveGui.titleText.text = massiveGui.currentCategory.categoryName;
		massiveGui.titleTextShadow.text = massiveGui.currentCategory.categoryName;
		// The Achievements title gets an earned/total count such as " (3 / 10)" when the manager
		// object is found.
		if (massiveGui.currentCategory.categoryName == "Achievements")
		{
			GameObject go = GameObject.FindWithTag ("LOCAL_ACHIEVEMENT_MANAGER");
			if (go != null)
			{
				LocalAchievementManager localAchievementManager = go.GetComponent<LocalAchievementManager>();
				string achievements = string.Format (" ({0} / {1})", localAchievementManager.GetNumberOfAchievementsEarned(), localAchievementManager.achievements.Count);
				massiveGui.titleText.text += achievements;
				massiveGui.titleTextShadow.text += achievements;
			}
		}
		
		massiveGui.leftPanel.UpdateItemPositions ();
		massiveGui.leftPanel.selector.UpdatePosition ();
		
		massiveGui.rightPanel.UpdateDetails (massiveGui.hero);
		
		// The selector is hidden for an empty category, since there is no item to frame.
		massiveGui.leftPanel.selector.gameObject.SetActive (items.Count > 0 ? true : false);
		
		massiveGui.titleIcon.texture = iconTexture;
		
		massiveGui.UpdatePositions ();
		
		massiveGui.UpdateActionsText ();
		
		gameObject.SetActive (true);
	}
}
