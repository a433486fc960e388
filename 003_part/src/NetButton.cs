/*
 * Component with nothing beyond its constructor.
 */
using UnityEngine;

public class NetButton : MonoBehaviour
{
	
	public NetButton(){}
}
