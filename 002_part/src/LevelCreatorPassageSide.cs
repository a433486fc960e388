/// <summary>
/// Passage side: Right is 0 and the default, Left is 1.
/// </summary>
public enum LevelCreatorPassageSide
{
	Right,
	Left
}
