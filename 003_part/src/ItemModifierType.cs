/// <summary>
/// Values 1 to 16 are rolled by ItemModifier.CreateRandomModifier; none is named in the code.
/// </summary>
public enum ItemModifierType
{
}
