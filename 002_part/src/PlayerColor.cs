/// <summary>
/// Eight player colours, Green at 0 through Yellow at 7.
/// </summary>
public enum PlayerColor
{
	Green,
	Red,
	Blue,
	Turquoise,
	Pink,
	Purple,
	Orange,
	Yellow
}
