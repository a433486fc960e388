/*
 * Serializable pairing of a sprite and a display name with a key code.
 */
using UnityEngine;

[System.Serializable]
public class ControllerSetupButton 
{
	public SpriteRenderer sprite;
	public string displayName;
	public KeyCode keyCode;
}
