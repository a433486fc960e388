/*
 * Holds the three icon slots that make up one combat log row.
 */
using UnityEngine;


[System.Serializable]
public class CombatLogIconGroup : MonoBehaviour
{
	public GUITexture icon1;
	public GUITexture icon2;
	public GUITexture icon3;
}
