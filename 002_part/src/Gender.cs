/// <summary>
/// 0 is unset and takes the male forms.
/// </summary>
public enum Gender
{
	Male = 1,
	Female
}
