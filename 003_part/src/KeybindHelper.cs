/*
 * Empty component with no fields or methods beyond its constructor.
 */
using UnityEngine;

public class KeybindHelper : MonoBehaviour
{
	
	public KeybindHelper(){}
}
