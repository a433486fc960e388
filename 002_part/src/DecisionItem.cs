public class DecisionItem
{
	/// <summary>
	/// Values are EquipmentAttributeType values: the item comparison preference stores them.
	/// </summary>
	public enum AttributeType
	{
		Damage = (int)EquipmentAttributeType.BaseDamage
	}
}
