/*
 * Exposes a serialized private GUI texture through GetBackground.
 */
using UnityEngine;

[System.Serializable]
public class RoomNumber : MonoBehaviour 
{
	[SerializeField]
	private GUITexture background;

	public GUITexture GetBackground () {
		return background;
	}
}
