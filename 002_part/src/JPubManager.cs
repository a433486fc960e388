/*
 * Holds a static Global reference and an inspector-set Font, neither assigned here.
 */
using UnityEngine;

public class JPubManager : MonoBehaviour
{
	public static JPubManager Global;
	
	[Header ("JPub Manager")]
	public Font font;
}
