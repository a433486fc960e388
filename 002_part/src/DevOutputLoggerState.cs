/// <summary>
/// Declares no members, so its default 0 and cast integers are its only values.
/// </summary>
public enum DevOutputLoggerState
{
}
