/*
 * Equipment attributes are numbered in blocks of a hundred by group: 1 common stats, 2
 * resistances, 3 miscellaneous effects, 4 weapon damage and 5 internal values.
 */
using System; 

[Serializable]
public enum EquipmentAttributeType {
	//Common
	BaseDamage = 101,
	CritChance = 102,
	MaxHealth = 103,
	MovementSpeed = 104,
	
	//Elemental
	AllResistances = 201,
	AcidResistance = 202,
	FireResistance = 203,
	LightningResistance = 204,
	PhysicalResistance = 205,
	
	//Misc
	ExplosionDamage = 301,
	HealthRegen = 302,
	ExtraCoins = 303,
	ExtraHealthDropChance = 304,
	ExtraSouls = 305,
	ReducedStunDuration = 306,
	HealthOnHit = 307,
	MeleeDamage = 308,
	HealthOnKill = 309,
	
	//Weapon Damage
	AxeDamage = 401,
	EmeraldDaggerDamage = 402,
	FlamethrowerDamage = 403,
	GrenadeDamage = 404,
	IceWandDamage = 405,
	KatanaDamage = 406,
	RocketLauncherDamage = 407,
	SpikedClubDamage = 408,
	BowDamage = 409,
	
	//Temp
	INTERNAL_ItemRarity = 501,
	INTERNAL_TotalAttributePoints = 502
}
