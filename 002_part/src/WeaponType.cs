/// <summary>
/// Each weapon kind, in alphabetical order; Axe, the first member, is the default value.
/// </summary>
public enum WeaponType
{
	Axe,
	BaseballGrenade,
	EmeraldDagger,
	Flamethrower,
	IceWand,
	Katana,
	MrBiggunsWeapon,
	RocketLauncher,
	SpikedClub
}
