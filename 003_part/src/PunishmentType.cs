/// <summary>
/// One per Punishments query of the same name (Punishments.IsActive).
/// </summary>
public enum PunishmentType
{
	EnemiesAttackTwiceAsFast,
	RoomsContainDoubleEnemies,
	HealthRegenIsNulled,
	ItemRaritiesForcedToBasic,
	NoTreasureChests,
	NoMerchants,
	NoHealingPotions,
	NoAntiStunPotions,
	NoRedLevelUpVials,
	NoGreenLevelUpVials,
	NoPurpleLevelUpVials,
	NoCoinsFromSlainEnemies,
	NoHeartsFromSlainEnemies,
	NoHealthGlobesFromSlainEnemies,
	NoHealingFromLadyTallowmere
}
