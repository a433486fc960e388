/*
 * Holds three static lookups that turn a monster type, a weapon type or a GameObject tag into the
 * matching EntityType. Any input that is not listed returns EntityType.Null.
 */
using UnityEngine;

public class EntityTypeHelper
{
	/// <summary>
	/// Only the nine monster types listed are mapped. Every other MonsterType falls through and
	/// returns EntityType.Null.
	/// </summary>
	public static EntityType GetEntityTypeFromMonsterType(MonsterType monsterType)
	{
		EntityType result = EntityType.Null;
		switch (monsterType)
		{
		case MonsterType.Archer:
			result = EntityType.Archer;
			break;
		case MonsterType.Conductor:
			result = EntityType.Conductor;
			break;
		case MonsterType.FireMage:
			result = EntityType.FireMage;
			break;
		case MonsterType.Ogre:
			result = EntityType.Ogre;
			break;
		case MonsterType.Zaerie:
			result = EntityType.Zaerie;
			break;
		case MonsterType.Leaper:
			result = EntityType.Leaper;
			break;
		case MonsterType.FlailKnight:
			result = EntityType.FlailKnight;
			break;
		case MonsterType.Feeler:
			result = EntityType.Feeler;
			break;
		case MonsterType.Bloat:
			result = EntityType.Bloat;
			break;
		}
		return result;
	}

	/// <summary>
	/// Two names differ between the enums: BaseballGrenade maps to Grenades and MrBiggunsWeapon
	/// maps to MrBigguns. Unlisted weapons return Null.
	/// </summary>
	public static EntityType GetEntityTypeFromWeaponType(WeaponType wType)
	{
		EntityType result = EntityType.Null;
		switch (wType)
		{
		case WeaponType.Axe:
			result = EntityType.Axe;
			break;
		case WeaponType.BaseballGrenade:
			result = EntityType.Grenades;
			break;
		case WeaponType.EmeraldDagger:
			result = EntityType.EmeraldDagger;
			break;
		case WeaponType.Flamethrower:
			result = EntityType.Flamethrower;
			break;
		case WeaponType.IceWand:
			result = EntityType.IceWand;
			break;
		case WeaponType.Katana:
			result = EntityType.Katana;
			break;
		case WeaponType.MrBiggunsWeapon:
			result = EntityType.MrBigguns;
			break;
		case WeaponType.RocketLauncher:
			result = EntityType.RocketLauncher;
			break;
		case WeaponType.SpikedClub:
			result = EntityType.SpikedClub;
			break;
		}
		return result;
	}

	/// <summary>
	/// The HealthPotion tag is tested first, then AntiStunPotion. Any other tag returns Null.
	/// </summary>
	public static EntityType GetEntityTypeFromGameObjectTag(GameObject go)
	{
		EntityType result = EntityType.Null;
		if (go.CompareTag("HealthPotion"))
		{
			result = EntityType.HealthPotion;
		}
		else if (go.CompareTag("AntiStunPotion"))
		{
			result = EntityType.AntiStunPotion;
		}
		return result;
	}
}
