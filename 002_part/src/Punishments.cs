using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The punishments in force for the run, kept by the Punisher as finalPunishments. Each query
/// answers whether a punishment of that type is active. Toggling also stores the choice in
/// PlayerPrefs under the punishment's prefName, so it holds for later runs.
/// </summary>
[System.Serializable]
public class Punishments
{
	public List<Punishment> active = new List<Punishment>();

	public int activeCount
	{
		get { return active.Count; }
	}

	/// <summary>
	/// Follows the punishment's isEnabled, which the menu has already flipped.
	/// </summary>
	public void TogglePunishment(Punishment punishment)
	{
		if (punishment.isEnabled)
		{
			if (!active.Contains(punishment))
			{
				active.Add(punishment);
			}
		}
		else
		{
			active.Remove(punishment);
		}
		PlayerPrefs.SetInt(punishment.prefName, punishment.isEnabled ? 1 : 0);
		PlayerPrefsManager.SavePlayerPrefs();
	}

	public bool IsActive(PunishmentType type)
	{
		foreach (Punishment punishment in active)
		{
			if (punishment.type == type)
			{
				return true;
			}
		}
		return false;
	}

	public bool EnemiesAttackTwiceAsFast()
	{
		return IsActive(PunishmentType.EnemiesAttackTwiceAsFast);
	}

	public bool RoomsContainDoubleEnemies()
	{
		return IsActive(PunishmentType.RoomsContainDoubleEnemies);
	}

	public bool HealthRegenIsNulled()
	{
		return IsActive(PunishmentType.HealthRegenIsNulled);
	}

	public bool ItemRaritiesForcedToBasic()
	{
		return IsActive(PunishmentType.ItemRaritiesForcedToBasic);
	}

	public bool NoTreasureChests()
	{
		return IsActive(PunishmentType.NoTreasureChests);
	}

	public bool NoMerchants()
	{
		return IsActive(PunishmentType.NoMerchants);
	}

	public bool NoHealingPotions()
	{
		return IsActive(PunishmentType.NoHealingPotions);
	}

	public bool NoAntiStunPotions()
	{
		return IsActive(PunishmentType.NoAntiStunPotions);
	}

	public bool NoRedLevelUpVials()
	{
		return IsActive(PunishmentType.NoRedLevelUpVials);
	}

	public bool NoGreenLevelUpVials()
	{
		return IsActive(PunishmentType.NoGreenLevelUpVials);
	}

	public bool NoPurpleLevelUpVials()
	{
		return IsActive(PunishmentType.NoPurpleLevelUpVials);
	}

	public bool NoCoinsFromSlainEnemies()
	{
		return IsActive(PunishmentType.NoCoinsFromSlainEnemies);
	}

	public bool NoHeartsFromSlainEnemies()
	{
		return IsActive(PunishmentType.NoHeartsFromSlainEnemies);
	}

	public bool NoHealthGlobesFromSlainEnemies()
	{
		return IsActive(PunishmentType.NoHealthGlobesFromSlainEnemies);
	}

	public bool NoHealingFromLadyTallowmere()
	{
		return IsActive(PunishmentType.NoHealingFromLadyTallowmere);
	}
}
