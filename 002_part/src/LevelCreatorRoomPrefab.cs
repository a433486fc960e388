/// <summary>
/// Thirteen room prefabs, from Encampment at 0 to Finale at 12.
/// </summary>
public enum LevelCreatorRoomPrefab
{
	Encampment,
	Forest,
	HydraLair,
	CTF,
	JazzaLair,
	KidnappingRoom,
	KidnappingBoss,
	ScreenShotSaturday,
	AttackOfTheZaeries,
	TimeFlux,
	Vials,
	TreasureShop,
	Finale
}
