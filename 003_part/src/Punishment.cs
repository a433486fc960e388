/*
 * Serializable entry holding a punishment type, an enabled flag, a description and a preference
 * name.
 */
using UnityEngine;

[System.Serializable]
public class Punishment
{
	public PunishmentType type;
	public bool isEnabled;
	public string description;
	public string prefName;
}
