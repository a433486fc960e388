/// <summary>
/// 0 is masculine, the default.
/// </summary>
public enum PTBRItemGender
{
	Female = 1
}
