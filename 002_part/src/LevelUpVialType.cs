/// <summary>
/// Three vial types; MaxHealth is 0 and so the default.
/// </summary>
public enum LevelUpVialType
{
	MaxHealth,
	AttackPower,
	Mystery
}
