using UnityEngine;

/// <summary>
/// Holds a slain monster's gibs. The gibs stay in the room as the spot where it died (FlagBanner
/// respawns monsters at each container); decoration gibs have this component removed.
/// </summary>
public class GibContainer : MonoBehaviour
{
	public Hero hero;
	public GameObject head;
}
