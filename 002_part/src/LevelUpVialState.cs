/// <summary>
/// Six vial states numbered 0 to 5 in declared order, Uncorking first.
/// </summary>
public enum LevelUpVialState
{
	Uncorking,
	LiningUpStraw,
	InsertingStraw,
	Drinking1,
	Drinking2,
	Drinking3
}
