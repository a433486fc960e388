/// <summary>
/// Picks between data held in a class and data on disk; DataClass is the default.
/// </summary>
public enum DataLocation
{
	DataClass,
	Disk
}
