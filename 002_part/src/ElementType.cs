/// <summary>
/// Damage elements; Archer arrows deal Physical, value 1, while Fire is the default 0.
/// </summary>
public enum ElementType
{
	Fire,
	Physical,
	Lightning,
	Acid,
	SacrificialKittens
}
