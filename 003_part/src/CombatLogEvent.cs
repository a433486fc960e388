/*
 * Serializable record of one combat event: its text, time, weapon, victim, damage and three
 * textures.
 */
using UnityEngine;

[System.Serializable]
public class CombatLogEvent
{
	public string description;
	public float time;
	public string weaponName;
	public string victimName;
	public int damageDealt;
	public Texture texture1;
	public Texture texture2;
	public Texture texture3;
}
