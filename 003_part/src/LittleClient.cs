/*
 * Component with no state or behaviour beyond an empty constructor.
 */
using UnityEngine;

public class LittleClient : MonoBehaviour
{
	
	public LittleClient(){}
}
