/*
 * Picks a random modifier type; integer Random.Range excludes 17, so enum values 1 through 16 come
 * up and 0 never does.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemModifier
{
	public ItemModifierType type;

	public ItemModifier(){}
	public static ItemModifier CreateRandomModifier()
	{
		return new ItemModifier
		{
			type = (ItemModifierType)UnityEngine.Random.Range(1, 17)
		};
	}
}
