using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Town NPC whose menu toggles optional punishments. Each Punishment's choice is kept in
/// PlayerPrefs under its prefName; the active ones make up finalPunishments, which the rest of the
/// game asks. Talking to him ends in ShowPunishments, which opens punishmentsCat.
/// </summary>
public class Punisher : MonoBehaviour
{
	public Hero hero;
	public Conversation conversation;
	public List<Punishment> punishments = new List<Punishment>();
	public Punishments finalPunishments = new Punishments();
	public MassiveGuiCategory punishmentsCat;
	public string deactivatedColor = "#8c8c8c";

	/// <summary>
	/// Loads each punishment's saved choice and builds the menu category with one toggle per
	/// punishment.
	/// </summary>
	public void Init(Hero newHero)
	{
		hero = newHero;
		UpdateConversation();

		string categoryName = LanguageManager.GetLocalisedNpcNameFromEnglishName("The Punisher", false);
		punishmentsCat = hero.ui.massiveGui.CreateCategory(categoryName, categoryName);
		UpdatePunishmentItems();
		UpdateBreadcrumb();
	}

	/// <summary>
	/// Runs when a run starts, is resumed or quick-restarted: the active set is read back from the
	/// saved choices, and the exclamation mark follows the conversation again.
	/// </summary>
	public void UpdateConversation()
	{
		if (hero == null)
		{
			hero = Hero.GetHero();
		}
		finalPunishments.active.Clear();
		foreach (Punishment punishment in punishments)
		{
			punishment.isEnabled = PlayerPrefs.GetInt(punishment.prefName) == 1;
			if (punishment.isEnabled)
			{
				finalPunishments.active.Add(punishment);
			}
		}
		conversation.CheckForImportance();
	}

	/// <summary>
	/// Rebuilds the toggles: active ones are ticked and white, inactive ones are drawn in
	/// deactivatedColor.
	/// </summary>
	public void UpdatePunishmentItems()
	{
		punishmentsCat.DestroyPanelItems();
		foreach (Punishment punishment in punishments)
		{
			string itemLabel = punishment.isEnabled ? "<color=#05cb00>" + Symbols.Checkmark + "</color> " : string.Empty;
			itemLabel += LanguageManager.GetString(punishment.prefName);
			string color = punishment.isEnabled ? "#ffffff" : deactivatedColor;

			MassiveGuiPanelItem item = hero.ui.massiveGui.leftPanel.CreateItem(itemLabel, color, punishment.description, null, punishmentsCat, null);
			item.action = MassiveGuiPanelItemAction.TogglePunishment;
			item.punishment = punishment;
		}
		// The old selection went with the old items; it is renewed only while the menu shows them.
		if (hero.ui.massiveGui.currentCategory == punishmentsCat && punishmentsCat.items.Count > 0)
		{
			punishmentsCat.SetSelectedItem(punishmentsCat.items[0]);
		}
	}

	/// <summary>
	/// The breadcrumb shows how many punishments are switched on, e.g. "The Punisher  –  2 / 12".
	/// It counts the toggles, which the menu flips before the active set follows.
	/// </summary>
	public void UpdateBreadcrumb()
	{
		int enabledCount = 0;
		foreach (Punishment punishment in punishments)
		{
			if (punishment.isEnabled)
			{
				enabledCount++;
			}
		}
		punishmentsCat.breadcrumbName = punishmentsCat.categoryName + "  –  " + enabledCount + " / " + punishments.Count;
	}
}
