/*
 * A serializable pair of attribute type and amount. CreateCopy returns a new instance holding the
 * same two values.
 */
using System;

[Serializable]
public class EquipmentAttribute
{
	public EquipmentAttribute CreateCopy()
	{
		return new EquipmentAttribute
		{
			attributeType = this.attributeType,
			amount = this.amount
		};
	}

	public EquipmentAttributeType attributeType;

	public int amount;
}
