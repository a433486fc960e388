/// <summary>
/// Right is the only arm choice, so it is also the default value 0.
/// </summary>
public enum ArmToUse
{
	Right
}
