/*
 * Challenge kinds are numbered in blocks of a hundred, where the hundreds digit names the group: 1
 * elite, 2 weapon, 3 enemy, 4 trap and 5 daily. Zero means an ordinary game with no challenge.
 */
using System; 

[Serializable]
public enum ChallengeType {
	//No challenge (ordinary game)
	None = 0,
	/// <summary>
	/// NONE and Ordinary are aliases with the value 0, so they compare equal to None.
	/// </summary>
	NONE = None,
	Ordinary = None,
	Daily = 501, //Daily challenge, a block of its own
	
	//Elite/Champion
	ShieldChallenge = 101,
	OneHundredHealthChallenge = 102,
	StunnableChallenge = 103,
	EliteChallenge = 104,
	DoubleSpeedChallenge = 105,
	
	//Weapon
	IceWandChallenge = 201,
	AxeChallenge = 202,
	SpikedClubChallenge = 203,
	FlamethrowerChallenge = 204,
	RocketLauncherChallenge = 205,
	EmeraldDaggerChallenge = 206,
	KatanaChallenge = 207,
	GrenadeChallenge = 208,
	
	//Enemies
	OgreChallenge = 301,
	FireMageChallenge = 302,
	ZaerieChallenge = 303,
	FlailKnightChallenge = 304,
	LeaperChallenge = 305,
	ArcherChallenge = 306,
	ConductorChallenge = 307,
	FeelerChallenge = 308,
	BloatChallenge = 309,
	
	//Trap
	AcidTrapChallenge = 401,
	SpikeChallenge = 402
}
