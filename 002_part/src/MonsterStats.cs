/*
 * A plain serializable pair of health and damage, where Set builds a new one and SetStats
 * overwrites it in place.
 */
using System;
[Serializable]
public class MonsterStats
{
	//This class holds the monsters health and damage.
	public int health;
	public int damage;
	
	public static MonsterStats Set (int newHealth, int newDamage)
	{
		MonsterStats monster = new MonsterStats();
		monster.health = newHealth;
		monster.damage = newDamage;
		return monster;
	}
	
	public void SetStats(int newHealth, int newDamage)
	{
		health = newHealth;
		damage = newDamage;
	}
	
	public MonsterStats CreateCopy()
	{
		// Both fields are ints, so the copy can change without affecting this one.
		MonsterStats monsterStatsCopy = new MonsterStats();
		monsterStatsCopy.health = health;
		monsterStatsCopy.damage = damage;
		return monsterStatsCopy;
	}
}
