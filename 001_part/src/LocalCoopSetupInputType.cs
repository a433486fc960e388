/*
 * Numbering starts at 1, so the default value 0 names no input.
 */
using System; 

[Serializable]
public enum LocalCoopSetupInputType {
	Keyboard = 1,
	PlayStation = 2,
	Xbox = 3
}
