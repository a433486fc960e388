/// <summary>
/// 0 is singular, the default.
/// </summary>
public enum PTBRItemSingularity
{
	Plural = 1
}
