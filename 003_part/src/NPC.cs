/*
 * Component that holds a single name string, npcName.
 */
using UnityEngine;

[System.Serializable]
public class NPC : MonoBehaviour 
{
	public string npcName;
}
