/*
 * Serializable component holding a level number and a hero starting health value.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelModifier : MonoBehaviour
{
	public int levelNumber;

	public int heroStartingHealth;
}
