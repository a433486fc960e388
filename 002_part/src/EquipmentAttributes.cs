using System;
using System.Collections.Generic;
using System.Text;
using Prime31;
using UnityEngine;

public class EquipmentAttributes : MonoBehaviour
{
	/// <summary>
	/// Rarities 1 to 6 have their own colour, and every other value shares colour 7. Each
	/// rarityColorColorN is the same colour as rarityColorN in 0 to 1 floats, e.g. 0x02/255 ≈
	/// 0.0078.
	/// </summary>
	public static string rarityColor1 = "#ffffff";

	public static string rarityColor2 = "#02d8ff";

	public static string rarityColor3 = "#00ff06";

	public static string rarityColor4 = "#f6ff00";

	public static string rarityColor5 = "#ff4e00";

	public static string rarityColor6 = "#b400ff";

	public static string rarityColor7 = "#ff007e";

	public static Color rarityColorColor1 = Color.white;

	public static Color rarityColorColor2 = new Color(0.007843138f, 0.84705883f, 1f, 1f);

	public static Color rarityColorColor3 = new Color(0f, 1f, 0.023529412f, 1f);

	public static Color rarityColorColor4 = new Color(0.9647059f, 1f, 0f, 1f);

	public static Color rarityColorColor5 = new Color(1f, 0.30588236f, 0f, 1f);

	public static Color rarityColorColor6 = new Color(0.7058824f, 0f, 1f, 1f);

	public static Color rarityColorColor7 = new Color(1f, 0f, 0.49411765f, 1f);

	/// <summary>
	/// Returns the number items are compared by. The two INTERNAL types stand for the rarity or the
	/// sum of all amounts. Any other type gives the first matching attribute's amount, or 0 if the
	/// item lacks it.
	/// </summary>
	public int GetValueOfChosenItemComparisonEquipmentAttributeType()
	{
		int num = 0;
		EquipmentAttributeType equipmentAttributeType = (EquipmentAttributeType)PlayerPrefs.GetInt("ChosenItemComparisonAttributeType");
		if (equipmentAttributeType == EquipmentAttributeType.INTERNAL_ItemRarity)
		{
			num = this.rarity;
		}
		else if (equipmentAttributeType == EquipmentAttributeType.INTERNAL_TotalAttributePoints)
		{
			foreach (EquipmentAttribute equipmentAttribute in this.attributes)
			{
				num += equipmentAttribute.amount;
			}
		}
		else
		{
			foreach (EquipmentAttribute equipmentAttribute2 in this.attributes)
			{
				if (equipmentAttribute2.attributeType == equipmentAttributeType)
				{
					num = equipmentAttribute2.amount;
					break;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// On first use the key is seeded with 501 and saved, and INTERNAL_ItemRarity is returned.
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
	/// forceRarity &gt; 0 sets both the rarity and the number of rolled attributes. -1 gives rarity
	/// 1 with no rolled attributes. 0 or any other negative value rolls the rarity from the hero's
	/// passives.
	/// </summary>
	public void AssignRandomAttributes(int forceRarity, Hero hero)
	{
		int num = 0;
		if (forceRarity > 0)
		{
			num = forceRarity;
		}
		else if (forceRarity == -1)
		{
			num = 0;
		}
		else
		{
			num = hero.passives.GetRandomRarityNumber();
			if (this.restrictRarityByRoomsCreated)
			{
				// The cap is rooms created this run plus rooms cleared in the previous game, with
				// a floor of 1. For example, a roll of 5 with 2 rooms and 0 cleared becomes 2.
				int num2 = hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame;
				if (num > num2)
				{
					num = num2;
					if (num < 1)
					{
						num = 1;
					}
				}
			}
		}
		// From here on, num is the number of attributes still to roll.
		this.rarity = ((forceRarity != -1) ? num : 1);
		int i = 0;
		Weapon2 component = base.GetComponent<Weapon2>();
		List<EquipmentAttributeType> list = new List<EquipmentAttributeType>();
		// Builds the pool of eligible types. Weapons never roll per-weapon or melee, explosion or
		// bow damage. MaxHealth is excluded while at most one room exists. Health types are
		// excluded in the 100-health challenge.
		foreach (EquipmentAttributeType equipmentAttributeType in hero.em.equipmentAttributeTypes)
		{
			bool flag = true;
			if (component != null)
			{
				if (equipmentAttributeType == EquipmentAttributeType.AxeDamage || equipmentAttributeType == EquipmentAttributeType.EmeraldDaggerDamage || equipmentAttributeType == EquipmentAttributeType.FlamethrowerDamage || equipmentAttributeType == EquipmentAttributeType.GrenadeDamage || equipmentAttributeType == EquipmentAttributeType.IceWandDamage || equipmentAttributeType == EquipmentAttributeType.KatanaDamage || equipmentAttributeType == EquipmentAttributeType.RocketLauncherDamage || equipmentAttributeType == EquipmentAttributeType.SpikedClubDamage || equipmentAttributeType == EquipmentAttributeType.BowDamage || equipmentAttributeType == EquipmentAttributeType.ExplosionDamage || equipmentAttributeType == EquipmentAttributeType.MeleeDamage)
				{
					flag = false;
				}
			}
			if (flag && equipmentAttributeType == EquipmentAttributeType.MaxHealth && hero.levelCreator.roomsCreated.Count <= 1)
			{
				flag = false;
			}
			if (flag && ChallengeManager.Get().currentChallenge.type == ChallengeType.OneHundredHealthChallenge)
			{
				switch (equipmentAttributeType)
				{
				case EquipmentAttributeType.MaxHealth:
				case EquipmentAttributeType.HealthRegen:
				case EquipmentAttributeType.HealthOnKill:
				case EquipmentAttributeType.ExtraHealthDropChance:
					flag = false;
					break;
				}
			}
			if (flag)
			{
				list.Add(equipmentAttributeType);
			}
		}
		bool flag2 = false;
		// Level bonus for a weapon's base damage. For example, 3 enemy level-ups at rarity 2 gives
		// 3 + 2 − 1 = 4.
		int num3 = hero.levelCreator.numberOfTimesEnemiesHaveLevelledUp + this.rarity - 1;
		EquipmentAttribute equipmentAttribute = null;
		// Rolls one attribute per rarity point, each type at most once, since picks are removed
		// from the pool. Stops early if the pool runs out.
		while (num > 0 && list.Count > 0)
		{
			EquipmentAttributeType equipmentAttributeType2 = (EquipmentAttributeType)0;
			// A rarity-1 weapon always takes BaseDamage. flag2 is set here, so that weapon never
			// receives the level bonus.
			if (component != null && this.rarity == 1)
			{
				equipmentAttributeType2 = EquipmentAttributeType.BaseDamage;
				flag2 = true;
			}
			else
			{
				equipmentAttributeType2 = list[UnityEngine.Random.Range(0, list.Count)];
			}
			list.Remove(equipmentAttributeType2);
			equipmentAttribute = new EquipmentAttribute();
			equipmentAttribute.attributeType = equipmentAttributeType2;
			// The amount starts at rarity, then gains +1 per successful coin flip, up to rarity
			// extra. For example, rarity 3 yields 3 to 6, and 4 or more with probability 0.5.
			equipmentAttribute.amount = this.rarity;
			bool flag3 = true;
			int num4 = 0;
			if (this.rarity > 1)
			{
				while (flag3 && num4 < this.rarity)
				{
					if (UnityEngine.Random.Range(0f, 1f) <= 0.5f)
					{
						equipmentAttribute.amount++;
						num4++;
					}
					else
					{
						flag3 = false;
					}
				}
			}
			// Only the first rolled BaseDamage gets the level bonus.
			if (component != null && equipmentAttribute.attributeType == EquipmentAttributeType.BaseDamage && !flag2 && num3 > 0)
			{
				equipmentAttribute.amount += num3;
				flag2 = true;
			}
			this.attributes.Add(equipmentAttribute);
			num--;
			i++;
		}
		// A weapon that rolled no BaseDamage still gets one, worth just the level bonus.
		if (component != null && !flag2 && num3 > 0)
		{
			equipmentAttribute = new EquipmentAttribute();
			equipmentAttribute.attributeType = EquipmentAttributeType.BaseDamage;
			equipmentAttribute.amount = num3;
			this.attributes.Add(equipmentAttribute);
		}
		RarityNames component2 = base.GetComponent<RarityNames>();
		// Shields without RarityNames keep their current name ID silently. Other items without it
		// log an error instead.
		if (base.GetComponent<Axe>() != null)
		{
			this.stringIDForName = component2.GetRandomStringIDForName();
		}
		else if (base.GetComponent<Shield>() != null)
		{
			if (component2 != null)
			{
				this.stringIDForName = component2.GetRandomStringIDForName();
			}
		}
		else if (component2 != null)
		{
			this.stringIDForName = component2.GetRandomStringIDForName();
		}
		else
		{
			Debug.LogError("ERROR: We need to assign a stringID for this equipment item", base.gameObject);
		}
		this.SetText();
	}

	/// <summary>
	/// Falls back from the localised name ID to the legacy equipmentName_Pre340, then to "???" when
	/// both are empty.
	/// </summary>
	public string GetFinalName()
	{
		string text;
		if (this.stringIDForName != null && this.stringIDForName.Length > 0)
		{
			text = LanguageManager.GetString(this.stringIDForName);
		}
		else
		{
			text = this.equipmentName_Pre340;
			if (text == null || text.Length == 0)
			{
				text = "???";
			}
		}
		return text;
	}

	/// <summary>
	/// Rebuilds both descriptions from rarity and attributes. Call it again after either changes.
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
		string text = null;
		MassiveGuiPanelItemVars component = base.GetComponent<MassiveGuiPanelItemVars>();
		if (component != null)
		{
			text = component.LocalisedEquipmentTypeString;
		}
		StringBuilder sb = new StringBuilder();
		sb.Append(LanguageManager.GetString("Rarity_RarityItemType"));
		sb.Replace("%RARITY%", EquipmentAttributes.GetRarityNameFromInt(this.rarity, base.gameObject));
		// With no MassiveGuiPanelItemVars, text is null. StringBuilder.Replace treats null as
		// empty, so the placeholder is removed.
		sb.Replace("%ITEM_TYPE%", text);
		this.detailedDescription = this.detailedDescription + "\n<size=14>" + sb.ToString() + "</size>";
		this.detailedDescription += "\n";
		this.condensedDescription = string.Empty;
		List<string> list = new List<string>();
		foreach (EquipmentAttribute equipmentAttribute in this.attributes)
		{
			string text2 = string.Empty;
			switch (equipmentAttribute.attributeType)
			{
			case EquipmentAttributeType.BaseDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_BaseDamage_Caps");
				break;
			case EquipmentAttributeType.CritChance:
				text2 = "% " + LanguageManager.GetString("MassiveGui_CritChance_Caps");
				break;
			case EquipmentAttributeType.MaxHealth:
				text2 = " " + LanguageManager.GetString("MassiveGui_MaxHealth_Caps");
				break;
			case EquipmentAttributeType.MovementSpeed:
				text2 = "% " + LanguageManager.GetString("MassiveGui_MovementSpeed_Caps");
				break;
			case EquipmentAttributeType.AllResistances:
				text2 = " " + LanguageManager.GetString("MassiveGui_AllResistances_Caps");
				break;
			case EquipmentAttributeType.AcidResistance:
				text2 = " " + LanguageManager.GetString("MassiveGui_AcidResistance_Caps");
				break;
			case EquipmentAttributeType.FireResistance:
				text2 = " " + LanguageManager.GetString("MassiveGui_FireResistance_Caps");
				break;
			case EquipmentAttributeType.LightningResistance:
				text2 = " " + LanguageManager.GetString("MassiveGui_LightningResistance_Caps");
				break;
			case EquipmentAttributeType.PhysicalResistance:
				text2 = " " + LanguageManager.GetString("MassiveGui_PhysicalResistance_Caps");
				break;
			case EquipmentAttributeType.ExplosionDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_ExplosionDamage_Caps");
				break;
			case EquipmentAttributeType.MeleeDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_MeleeDamage_Caps");
				break;
			case EquipmentAttributeType.HealthRegen:
				text2 = " " + LanguageManager.GetString("MassiveGui_HealthRegen_Caps");
				break;
			case EquipmentAttributeType.ExtraCoins:
				text2 = " " + LanguageManager.GetString("MassiveGui_CoinFind_Caps");
				break;
			case EquipmentAttributeType.ExtraHealthDropChance:
				text2 = "% " + LanguageManager.GetString("MassiveGui_HealthFind_Caps");
				break;
			case EquipmentAttributeType.ExtraSouls:
				text2 = " Soul Find";
				break;
			case EquipmentAttributeType.ReducedStunDuration:
				text2 = "% " + LanguageManager.GetString("MassiveGui_ReducedStunDuration_Caps");
				break;
			case EquipmentAttributeType.HealthOnHit:
				text2 = " Health Steal";
				break;
			case EquipmentAttributeType.HealthOnKill:
				text2 = " " + LanguageManager.GetString("MassiveGui_HealthOnKill_Caps");
				break;
			case EquipmentAttributeType.AxeDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_AxeDamage_Caps");
				break;
			case EquipmentAttributeType.EmeraldDaggerDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_EmeraldDaggerDamage_Caps");
				break;
			case EquipmentAttributeType.FlamethrowerDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_FlamethrowerDamage_Caps");
				break;
			case EquipmentAttributeType.GrenadeDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_GrenadeDamage_Caps");
				break;
			case EquipmentAttributeType.IceWandDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_IceWandDamage_Caps");
				break;
			case EquipmentAttributeType.KatanaDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_KatanaDamage_Caps");
				break;
			case EquipmentAttributeType.RocketLauncherDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_RocketLauncherDamage_Caps");
				break;
			case EquipmentAttributeType.SpikedClubDamage:
				text2 = " " + LanguageManager.GetString("MassiveGui_SpikedClubDamage_Caps");
				break;
			case EquipmentAttributeType.BowDamage:
				text2 = " Bow & Arrow Damage";
				break;
			}
			// A four-digit zero-padded amount is prefixed as a sort key, e.g. 12 gives "0012+12
			// …". Sorting then reversing lists the largest amounts first. Ties order by label
			// text. The key is exactly four characters only for amounts below 10000.
			string text3 = equipmentAttribute.amount.ToString();
			while (text3.Length < 4)
			{
				text3 = "0" + text3;
			}
			list.Add(string.Concat(new object[]
			{
				text3,
				"+",
				equipmentAttribute.amount,
				text2
			}));
		}
		list.Sort();
		list.Reverse();
		for (int j = 0; j < list.Count; j++)
		{
			string text4 = list[j];
			// Strips the four-character sort key, leaving "+N label". Types without a label case
			// show just "+N".
			list[j] = text4.Substring(4);
		}
		foreach (string text5 in list)
		{
			this.detailedDescription = this.detailedDescription + "\n" + text5;
			// The condensed text joins the lines with newlines and has no leading newline, unlike
			// the detailed text.
			if (this.condensedDescription.Length > 0)
			{
				this.condensedDescription += "\n";
			}
			this.condensedDescription += text5;
		}
	}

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
	/// Rarity 0 or below shows white here. The static lookup would map it to colour 7.
	/// </summary>
	public Color GetRarityColorColor()
	{
		if (this.rarity < 1)
		{
			return Color.white;
		}
		return EquipmentAttributes.GetRarityColorColorFromInt(this.rarity);
	}

	public string GetRarityHex()
	{
		if (this.rarity < 1)
		{
			return "#ffffff";
		}
		return EquipmentAttributes.GetRarityHexColorFromInt(this.rarity);
	}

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
	/// Builds a key such as "Rarity_Rare" plus a grammatical suffix. Russian uses masculine for
	/// shields and hats and neutral otherwise. For Brazilian Portuguese, plural wins over female,
	/// e.g. "Rarity_Rare_Female". Other languages get no suffix.
	/// </summary>
	public static string GetRarityNameFromInt(int rarity, GameObject go)
	{
		string text = string.Empty;
		Language currentLanguage = LanguageManager.Global.currentLanguage;
		if (currentLanguage == Language.Russian)
		{
			if (go.GetComponent<Shield>() || go.GetComponent<Hat>())
			{
				text = "_RussianMasculine";
			}
			else
			{
				text = "_RussianNeutral";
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
			IPTBRItem component = go.GetComponent<IPTBRItem>();
			if (component != null)
			{
				if (component.PTBRSingularity == PTBRItemSingularity.Plural)
				{
					text = "_Plural";
				}
				else if (component.PTBRGender == PTBRItemGender.Female)
				{
					text = "_Female";
				}
			}
		}
		if (text.Length > 0)
		{
			stringBuilder.Append(text);
		}
		return LanguageManager.GetString(stringBuilder.ToString());
	}

	public string equipmentName_Pre340;

	public string stringIDForName;

	public int rarity;

	public string detailedDescription;

	public bool restrictRarityByRoomsCreated;

	public string condensedDescription;

	public Texture panelIconTexture;

	public bool isNew;

	public List<EquipmentAttribute> attributes = new List<EquipmentAttribute>();
}
