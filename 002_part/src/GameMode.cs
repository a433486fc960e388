/// <summary>
/// Singleplayer first: a GameInfo that no co-op setup filled in is a single-player game.
/// </summary>
public enum GameMode
{
	Singleplayer,
	LocalCoop
}
