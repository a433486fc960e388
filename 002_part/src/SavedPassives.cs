/*
 * Serializable passive bonuses, one int per kind, each defaulting to zero.
 */
using UnityEngine;

[System.Serializable]
public class SavedPassives
{
	public int critChance;
	public int extraCoins;
	public int extraHealthDropChance;
	public int extraSouls;
	public int reducedStunDuration;
	public int acidResistance;
	public int fireResistance;
	public int lightningResistance;
	public int physicalResistance;
	public int resistAll;
	public int healthRegen;
    public int healthOnKill; ////Max Health on Kill
}
