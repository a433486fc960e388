/// <summary>
/// Three room types; PoisonTest is 0 and so the default.
/// </summary>
public enum LevelCreatorRoomType
{
	PoisonTest,
	HomeTown,
	DrunkenWalk
}
