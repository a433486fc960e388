/// <summary>
/// Three alert colours whose integer values run from Green at 0 to Red at 2.
/// </summary>
public enum AlertColor
{
	Green,
	Orange,
	Red
}
