/// <summary>
/// Fills the %CHALLENGE% token in challenge titles and texts.
/// </summary>
public static class StringManager
{
	public const string Challenge = "Challenge";
}
