/*
 * Gives an equipment item its rarity and random attributes, and builds its rich-text descriptions.
 * AssignRandomAttributes picks the rarity, filters the hero's attribute types, rolls amounts,
 * chooses a name key and then calls SetText, which writes detailedDescription and
 * condensedDescription from GetFinalName and the attribute list. Static helpers map a rarity
 * number to a hex colour, a Color or a localised name, and read the player's chosen comparison
 * attribute from PlayerPrefs. Rarity numbers 1 to 6 each have their own entry; any other number
 * uses the seventh.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Prime31;
using UnityEngine;

public class EquipmentAttributes : MonoBehaviour
{
	/// <summary>
	/// Hex colours for rarities 1 to 7, used in rich-text color tags by GetRarityHexColorFromInt.
	/// </summary>
	public static string rarityColor1 = "#ffffff";

	public static string rarityColor2 = "#02d8ff";

	public static string rarityColor3 = "#00ff06";

	public static string rarityColor4 = "#f6ff00";

	public static string rarityColor5 = "#ff4e00";

	public static string rarityColor6 = "#b400ff";

	public static string rarityColor7 = "#ff007e";

	/// <summary>
	/// Color values for the same seven rarities, returned by GetRarityColorColorFromInt.
	/// </summary>
	public static Color rarityColorColor1 = Color.white;

	public static Color rarityColorColor2 = new Color(0.007843138f, 0.84705883f, 1f, 1f);

	public static Color rarityColorColor3 = new Color(0f, 1f, 0.023529412f, 1f);

	public static Color rarityColorColor4 = new Color(0.9647059f, 1f, 0f, 1f);

	public static Color rarityColorColor5 = new Color(1f, 0.30588236f, 0f, 1f);

	public static Color rarityColorColor6 = new Color(0.7058824f, 0f, 1f, 1f);

	public static Color rarityColorColor7 = new Color(1f, 0f, 0.49411765f, 1f);

	/// <summary>
	/// The chosen type is read from PlayerPrefs, where a missing key gives 0. Rarity returns
	/// this.rarity, total points sums every amount, and any other type returns the amount of the
	/// first matching attribute, or 0 if there is none. For example, CritChance 3 plus MaxHealth 5
	/// gives a total of 8.
	/// </summary>
	public int GetValueOfChosenItemComparisonEquipmentAttributeType()
	{
		int comparisonValue = 0;
		EquipmentAttributeType chosenType = (EquipmentAttributeType)PlayerPrefs.GetInt("ChosenItemComparisonAttributeType");
		if (chosenType == EquipmentAttributeType.INTERNAL_ItemRarity)
		{
			comparisonValue = this.rarity;
		}
		else if (chosenType == EquipmentAttributeType.INTERNAL_TotalAttributePoints)
		{
			foreach (EquipmentAttribute attribute in this.attributes)
			{
				comparisonValue += attribute.amount;
			}
		}
		else
		{
			foreach (EquipmentAttribute attribute in this.attributes)
			{
				if (attribute.attributeType == chosenType)
				{
					comparisonValue = attribute.amount;
					break;
				}
			}
		}
		return comparisonValue;
	}

	/// <summary>
	/// When the key is missing, 501 is stored under it, prefs are saved and INTERNAL_ItemRarity is
	/// returned. Later calls then read the stored value.
	/// </summary>
	public static EquipmentAttributeType GetChosenItemComparisonEquipmentAttributeTypeFromPlayerPrefs()
	{
		EquipmentAttributeType result = (EquipmentAttributeType)0;
		if (PlayerPrefs.HasKey("ChosenItemComparisonAttributeType"))
		{
			result = (EquipmentAttributeType)PlayerPrefs.GetInt("ChosenItemComparisonAttributeType");
		}
		else
		{
			PlayerPrefs.SetInt("ChosenItemComparisonAttributeType", 501);
			PlayerPrefsManager.SavePlayerPrefs();
			result = EquipmentAttributeType.INTERNAL_ItemRarity;
		}
		return result;
	}

	/// <summary>
	/// forceRarity above 0 is used directly as the count. The value -1 rolls no attributes and sets
	/// rarity 1. Any other value rolls from the hero's passives, capped at rooms created plus rooms
	/// cleared in the previous game. For example, a roll of 5 with 2 rooms and 0 previous gives 2.
	/// The floor of 1 applies only when the cap cuts the roll.
	/// </summary>
	public void AssignRandomAttributes(int forceRarity, Hero hero)
	{
		int attributesToRoll = 0;
		if (forceRarity > 0)
		{
			attributesToRoll = forceRarity;
		}
		else if (forceRarity == -1)
		{
			attributesToRoll = 0;
		}
		else
		{
			attributesToRoll = hero.passives.GetRandomRarityNumber();
			if (this.restrictRarityByRoomsCreated)
			{
				int rarityCap = hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame;
				if (attributesToRoll > rarityCap)
				{
					attributesToRoll = rarityCap;
					if (attributesToRoll < 1)
					{
						attributesToRoll = 1;
					}
				}
			}
		}
		// From here on, attributesToRoll is the number of attributes still to roll.
		this.rarity = ((forceRarity != -1) ? attributesToRoll : 1);
		int i = 0;
		// Whether the item has a Weapon2 decides which damage types are excluded and whether the
		// BaseDamage rules apply.
		Weapon2 weapon = base.GetComponent<Weapon2>();
		List<EquipmentAttributeType> eligibleTypes = new List<EquipmentAttributeType>();
		// eligibleTypes is a filtered copy of the hero's attribute types, so removing picks from
		// it leaves the source list unchanged.
		foreach (EquipmentAttributeType candidateType in hero.em.equipmentAttributeTypes)
		{
			bool isEligible = true;
			if (weapon != null)
			{
				// Weapons cannot roll weapon-specific, bow, explosion or melee damage.
				if (candidateType == EquipmentAttributeType.AxeDamage || candidateType == EquipmentAttributeType.EmeraldDaggerDamage || candidateType == EquipmentAttributeType.FlamethrowerDamage || candidateType == EquipmentAttributeType.GrenadeDamage || candidateType == EquipmentAttributeType.IceWandDamage || candidateType == EquipmentAttributeType.KatanaDamage || candidateType == EquipmentAttributeType.RocketLauncherDamage || candidateType == EquipmentAttributeType.SpikedClubDamage || candidateType == EquipmentAttributeType.BowDamage || candidateType == EquipmentAttributeType.ExplosionDamage || candidateType == EquipmentAttributeType.MeleeDamage)
				{
					isEligible = false;
				}
			}
			// MaxHealth stays out until more than one room has been created.
			if (isEligible && candidateType == EquipmentAttributeType.MaxHealth && hero.levelCreator.roomsCreated.Count <= 1)
			{
				isEligible = false;
			}
			// In the OneHundredHealthChallenge, all four health-related types are excluded.
			if (isEligible && ChallengeManager.Get().currentChallenge.type == ChallengeType.OneHundredHealthChallenge)
			{
				switch (candidateType)
				{
				case EquipmentAttributeType.MaxHealth:
				case EquipmentAttributeType.HealthRegen:
				case EquipmentAttributeType.HealthOnKill:
				case EquipmentAttributeType.ExtraHealthDropChance:
					isEligible = false;
					break;
				}
			}
			if (isEligible)
			{
				eligibleTypes.Add(candidateType);
			}
		}
		bool levelBonusHandled = false;
		// For example, 3 enemy level-ups and rarity 2 give a bonus of 3 + 2 - 1 = 4. Rarity 1 with
		// no level-ups gives 0, so no bonus is added.
		int levelBonus = hero.levelCreator.numberOfTimesEnemiesHaveLevelledUp + this.rarity - 1;
		EquipmentAttribute equipmentAttribute = null;
		// The loop also stops when eligible types run out, so an item can end up with fewer
		// attributes than its rarity.
		while (attributesToRoll > 0 && eligibleTypes.Count > 0)
		{
			EquipmentAttributeType pickedType = (EquipmentAttributeType)0;
			// A rarity-1 weapon always takes BaseDamage. levelBonusHandled is set here, so that weapon never
			// receives the level bonus.
			if (weapon != null && this.rarity == 1)
			{
				pickedType = EquipmentAttributeType.BaseDamage;
				levelBonusHandled = true;
			}
			else
			{
				pickedType = eligibleTypes[UnityEngine.Random.Range(0, eligibleTypes.Count)];
			}
			// Removing the picked type stops it from being rolled twice.
			eligibleTypes.Remove(pickedType);
			equipmentAttribute = new EquipmentAttribute();
			equipmentAttribute.attributeType = pickedType;
			// Every attribute starts at the rarity value.
			equipmentAttribute.amount = this.rarity;
			bool keepFlipping = true;
			int extraPoints = 0;
			// Each coin flip of 0.5 or less adds 1, and the first miss stops. At most rarity extra
			// points are added, so the amount lies between rarity and twice rarity. For example,
			// at rarity 3, hit, hit, miss gives 5.
			if (this.rarity > 1)
			{
				while (keepFlipping && extraPoints < this.rarity)
				{
					if (UnityEngine.Random.Range(0f, 1f) <= 0.5f)
					{
						equipmentAttribute.amount++;
						extraPoints++;
					}
					else
					{
						keepFlipping = false;
					}
				}
			}
			// Only the first BaseDamage rolled on a weapon receives the level bonus.
			if (weapon != null && equipmentAttribute.attributeType == EquipmentAttributeType.BaseDamage && !levelBonusHandled && levelBonus > 0)
			{
				equipmentAttribute.amount += levelBonus;
				levelBonusHandled = true;
			}
			this.attributes.Add(equipmentAttribute);
			attributesToRoll--;
			i++;
		}
		// This adds a separate BaseDamage attribute when no rolled BaseDamage took the bonus. That
		// includes a weapon with forceRarity -1, whose loop never runs.
		if (weapon != null && !levelBonusHandled && levelBonus > 0)
		{
			equipmentAttribute = new EquipmentAttribute();
			equipmentAttribute.attributeType = EquipmentAttributeType.BaseDamage;
			equipmentAttribute.amount = levelBonus;
			this.attributes.Add(equipmentAttribute);
		}
		RarityNames rarityNames = base.GetComponent<RarityNames>();
		if (base.GetComponent<Axe>() != null)
		{
			this.stringIDForName = rarityNames.GetRandomStringIDForName();
		}
		else if (base.GetComponent<Shield>() != null)
		{
			// Without RarityNames, the else branch below logs an error and stringIDForName keeps
			// its earlier value.
			if (rarityNames != null)
			{
				this.stringIDForName = rarityNames.GetRandomStringIDForName();
			}
		}
		else if (rarityNames != null)
		{
			this.stringIDForName = rarityNames.GetRandomStringIDForName();
		}
		else
		{
			Debug.LogError("ERROR: We need to assign a stringID for this equipment item", base.gameObject);
		}
		// The descriptions are rebuilt so they match the new rarity and attributes.
		this.SetText();
	}

	/// <summary>
	/// Uses the localised string for stringIDForName when it is non-empty. Otherwise it falls back
	/// to equipmentName_Pre340, and then to "???".
	/// </summary>
	public string GetFinalName()
	{
		string finalName;
		if (this.stringIDForName != null && this.stringIDForName.Length > 0)
		{
			finalName = LanguageManager.GetString(this.stringIDForName);
		}
		else
		{
			finalName = this.equipmentName_Pre340;
			if (finalName == null || finalName.Length == 0)
			{
				finalName = "???";
			}
		}
		return finalName;
	}

	/// <summary>
	/// Builds detailedDescription from the name in its rarity colour, one star per rarity level, a
	/// localised rarity-and-type line and the attribute lines. condensedDescription holds the
	/// attribute lines only. Both are overwritten on each call.
	/// </summary>
	public void SetText()
	{
		string rarityHexColorFromInt = EquipmentAttributes.GetRarityHexColorFromInt(this.rarity);
		this.detailedDescription = "<size=24><color=" + rarityHexColorFromInt + ">" + this.GetFinalName() + "</color></size>";
		this.detailedDescription += "\n<size=18><color=#fcff00>";
		for (int i = 0; i < this.rarity; i++)
		{
			this.detailedDescription += "★";
		}
		this.detailedDescription += "</color></size>";
		string itemTypeText = null;
		MassiveGuiPanelItemVars itemVars = base.GetComponent<MassiveGuiPanelItemVars>();
		if (itemVars != null)
		{
			itemTypeText = itemVars.LocalisedEquipmentTypeString;
		}
		StringBuilder sb = new StringBuilder();
		sb.Append(LanguageManager.GetString("Rarity_RarityItemType"));
		// %RARITY% becomes the localised rarity name, which can depend on language and item kind.
		sb.Replace("%RARITY%", EquipmentAttributes.GetRarityNameFromInt(this.rarity, base.gameObject));
		// With no MassiveGuiPanelItemVars, itemTypeText is null. StringBuilder.Replace treats null as
		// empty, so the placeholder is removed.
		sb.Replace("%ITEM_TYPE%", itemTypeText);
		this.detailedDescription = this.detailedDescription + "\n<size=14>" + sb.ToString() + "</size>";
		this.detailedDescription += "\n";
		this.condensedDescription = string.Empty;
		List<string> lines = new List<string>();
		foreach (EquipmentAttribute equipmentAttribute in this.attributes)
		{
			// Percentage types get a leading "%" before the label. Types not handled by the switch
			// keep an empty label and show only "+amount".
			string label = string.Empty;
			switch (equipmentAttribute.attributeType)
			{
			case EquipmentAttributeType.BaseDamage:
				label = " " + LanguageManager.GetString("MassiveGui_BaseDamage_Caps");
				break;
			case EquipmentAttributeType.CritChance:
				label = "% " + LanguageManager.GetString("MassiveGui_CritChance_Caps");
				break;
			case EquipmentAttributeType.MaxHealth:
				label = " " + LanguageManager.GetString("MassiveGui_MaxHealth_Caps");
				break;
			case EquipmentAttributeType.MovementSpeed:
				label = "% " + LanguageManager.GetString("MassiveGui_MovementSpeed_Caps");
				break;
			case EquipmentAttributeType.AllResistances:
				label = " " + LanguageManager.GetString("MassiveGui_AllResistances_Caps");
				break;
			case EquipmentAttributeType.AcidResistance:
				label = " " + LanguageManager.GetString("MassiveGui_AcidResistance_Caps");
				break;
			case EquipmentAttributeType.FireResistance:
				label = " " + LanguageManager.GetString("MassiveGui_FireResistance_Caps");
				break;
			case EquipmentAttributeType.LightningResistance:
				label = " " + LanguageManager.GetString("MassiveGui_LightningResistance_Caps");
				break;
			case EquipmentAttributeType.PhysicalResistance:
				label = " " + LanguageManager.GetString("MassiveGui_PhysicalResistance_Caps");
				break;
			case EquipmentAttributeType.ExplosionDamage:
				label = " " + LanguageManager.GetString("MassiveGui_ExplosionDamage_Caps");
				break;
			case EquipmentAttributeType.MeleeDamage:
				label = " " + LanguageManager.GetString("MassiveGui_MeleeDamage_Caps");
				break;
			case EquipmentAttributeType.HealthRegen:
				label = " " + LanguageManager.GetString("MassiveGui_HealthRegen_Caps");
				break;
			case EquipmentAttributeType.ExtraCoins:
				label = " " + LanguageManager.GetString("MassiveGui_CoinFind_Caps");
				break;
			case EquipmentAttributeType.ExtraHealthDropChance:
				label = "% " + LanguageManager.GetString("MassiveGui_HealthFind_Caps");
				break;
			case EquipmentAttributeType.ExtraSouls:
				label = " Soul Find";
				break;
			case EquipmentAttributeType.ReducedStunDuration:
				label = "% " + LanguageManager.GetString("MassiveGui_ReducedStunDuration_Caps");
				break;
			case EquipmentAttributeType.HealthOnHit:
				label = " Health Steal";
				break;
			case EquipmentAttributeType.HealthOnKill:
				label = " " + LanguageManager.GetString("MassiveGui_HealthOnKill_Caps");
				break;
			case EquipmentAttributeType.AxeDamage:
				label = " " + LanguageManager.GetString("MassiveGui_AxeDamage_Caps");
				break;
			case EquipmentAttributeType.EmeraldDaggerDamage:
				label = " " + LanguageManager.GetString("MassiveGui_EmeraldDaggerDamage_Caps");
				break;
			case EquipmentAttributeType.FlamethrowerDamage:
				label = " " + LanguageManager.GetString("MassiveGui_FlamethrowerDamage_Caps");
				break;
			case EquipmentAttributeType.GrenadeDamage:
				label = " " + LanguageManager.GetString("MassiveGui_GrenadeDamage_Caps");
				break;
			case EquipmentAttributeType.IceWandDamage:
				label = " " + LanguageManager.GetString("MassiveGui_IceWandDamage_Caps");
				break;
			case EquipmentAttributeType.KatanaDamage:
				label = " " + LanguageManager.GetString("MassiveGui_KatanaDamage_Caps");
				break;
			case EquipmentAttributeType.RocketLauncherDamage:
				label = " " + LanguageManager.GetString("MassiveGui_RocketLauncherDamage_Caps");
				break;
			case EquipmentAttributeType.SpikedClubDamage:
				label = " " + LanguageManager.GetString("MassiveGui_SpikedClubDamage_Caps");
				break;
			case EquipmentAttributeType.BowDamage:
				label = " Bow & Arrow Damage";
				break;
			}
			// The amount is zero-padded to four characters as a sort key. For example, amount 7
			// becomes "0007", so a plain string sort orders lines by amount.
			string sortKey = equipmentAttribute.amount.ToString();
			while (sortKey.Length < 4)
			{
				sortKey = "0" + sortKey;
			}
			lines.Add(string.Concat(new object[]
			{
				sortKey,
				"+",
				equipmentAttribute.amount,
				label
			}));
		}
		// Sorting and then reversing lists the largest amounts first. Equal amounts end up in
		// descending label order.
		lines.Sort();
		lines.Reverse();
		for (int j = 0; j < lines.Count; j++)
		{
			string keyedLine = lines[j];
			// Substring(4) strips the four-character key, leaving "+7% ..." and similar.
			lines[j] = keyedLine.Substring(4);
		}
		// Each line in the detailed text gets a leading newline. The condensed text puts newlines
		// only between lines.
		foreach (string line in lines)
		{
			this.detailedDescription = this.detailedDescription + "\n" + line;
			if (this.condensedDescription.Length > 0)
			{
				this.condensedDescription += "\n";
			}
			this.condensedDescription += line;
		}
	}

	/// <summary>
	/// Rarities 1 to 6 get their own colour. Any other value, including 0 or a negative number,
	/// gets rarityColor7.
	/// </summary>
	public static string GetRarityHexColorFromInt(int rarity)
	{
		string result = null;
		switch (rarity)
		{
		case 1:
			result = EquipmentAttributes.rarityColor1;
			break;
		case 2:
			result = EquipmentAttributes.rarityColor2;
			break;
		case 3:
			result = EquipmentAttributes.rarityColor3;
			break;
		case 4:
			result = EquipmentAttributes.rarityColor4;
			break;
		case 5:
			result = EquipmentAttributes.rarityColor5;
			break;
		case 6:
			result = EquipmentAttributes.rarityColor6;
			break;
		default:
			result = EquipmentAttributes.rarityColor7;
			break;
		}
		return result;
	}

	/// <summary>
	/// Values below 1 return white rather than the seventh colour that the static helper would
	/// give.
	/// </summary>
	public Color GetRarityColorColor()
	{
		if (this.rarity < 1)
		{
			return Color.white;
		}
		return EquipmentAttributes.GetRarityColorColorFromInt(this.rarity);
	}

	/// <summary>
	/// Like GetRarityColorColor, values below 1 return white hex instead of rarityColor7.
	/// </summary>
	public string GetRarityHex()
	{
		if (this.rarity < 1)
		{
			return "#ffffff";
		}
		return EquipmentAttributes.GetRarityHexColorFromInt(this.rarity);
	}

	/// <summary>
	/// Every branch overwrites the Color.clear starting value, and unlisted values get
	/// rarityColorColor7.
	/// </summary>
	public static Color GetRarityColorColorFromInt(int rarity)
	{
		Color result = Color.clear;
		switch (rarity)
		{
		case 1:
			result = EquipmentAttributes.rarityColorColor1;
			break;
		case 2:
			result = EquipmentAttributes.rarityColorColor2;
			break;
		case 3:
			result = EquipmentAttributes.rarityColorColor3;
			break;
		case 4:
			result = EquipmentAttributes.rarityColorColor4;
			break;
		case 5:
			result = EquipmentAttributes.rarityColorColor5;
			break;
		case 6:
			result = EquipmentAttributes.rarityColorColor6;
			break;
		default:
			result = EquipmentAttributes.rarityColorColor7;
			break;
		}
		return result;
	}

	/// <summary>
	/// Builds a localisation key from the rarity name plus an optional suffix. In Russian, Shield
	/// or Hat items use the masculine form and everything else uses the neutral form. In Brazilian
	/// Portuguese, an IPTBRItem chooses the plural or feminine form. For example, rarity 4 on a
	/// Shield in Russian looks up "Rarity_Rare_RussianMasculine". Rarities outside 1 to 6 use
	/// Otherworldly.
	/// </summary>
	public static string GetRarityNameFromInt(int rarity, GameObject go)
	{
		string suffix = string.Empty;
		Language currentLanguage = LanguageManager.Global.currentLanguage;
		if (currentLanguage == Language.Russian)
		{
			if (go.GetComponent<Shield>() || go.GetComponent<Hat>())
			{
				suffix = "_RussianMasculine";
			}
			else
			{
				suffix = "_RussianNeutral";
			}
		}
		StringBuilder stringBuilder = new StringBuilder();
		switch (rarity)
		{
		case 1:
			stringBuilder.Append("Rarity_Basic");
			break;
		case 2:
			stringBuilder.Append("Rarity_Uncommon");
			break;
		case 3:
			stringBuilder.Append("Rarity_Fabled");
			break;
		case 4:
			stringBuilder.Append("Rarity_Rare");
			break;
		case 5:
			stringBuilder.Append("Rarity_Legendary");
			break;
		case 6:
			stringBuilder.Append("Rarity_Mythical");
			break;
		default:
			stringBuilder.Append("Rarity_Otherworldly");
			break;
		}
		if (currentLanguage == Language.PortugueseBrazil)
		{
			IPTBRItem ptbrItem = go.GetComponent<IPTBRItem>();
			if (ptbrItem != null)
			{
				if (ptbrItem.PTBRSingularity == PTBRItemSingularity.Plural)
				{
					suffix = "_Plural";
				}
				else if (ptbrItem.PTBRGender == PTBRItemGender.Female)
				{
					suffix = "_Female";
				}
			}
		}
		if (suffix.Length > 0)
		{
			stringBuilder.Append(suffix);
		}
		return LanguageManager.GetString(stringBuilder.ToString());
	}

	/// <summary>
	/// A plain name that GetFinalName uses when stringIDForName is empty.
	/// </summary>
	public string equipmentName_Pre340;

	public string stringIDForName;

	/// <summary>
	/// The rarity sets the star count, the colour and the name, and is the starting amount for each
	/// rolled attribute.
	/// </summary>
	public int rarity;

	public string detailedDescription;

	/// <summary>
	/// When set, randomly rolled rarity is capped by room progress in AssignRandomAttributes.
	/// </summary>
	public bool restrictRarityByRoomsCreated;

	public string condensedDescription;

	public Texture panelIconTexture;

	public bool isNew;

	/// <summary>
	/// Filled by AssignRandomAttributes and read by SetText and the comparison getter.
	/// </summary>
	public List<EquipmentAttribute> attributes = new List<EquipmentAttribute>();
}
