/// <summary>
/// Kinds of damage impact; Melee is value 0 and so the default.
/// </summary>
public enum DamageImpactType
{
	Melee,
	Explosion,
	Ranged
}
