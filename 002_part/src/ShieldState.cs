/// <summary>
/// Whether a shield is up or down; Raised, the first member, is the default value.
/// </summary>
public enum ShieldState
{
	Raised,
	Lowered
}
