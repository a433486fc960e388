/// <summary>
/// Exclamation state: Zooming is 0 and the default, Fading is 1.
/// </summary>
public enum MonsterExclamationState
{
	Zooming,
	Fading
}
