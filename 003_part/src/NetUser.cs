/*
 * Component with nothing beyond an empty constructor.
 */
using UnityEngine;

public class NetUser : MonoBehaviour
{
	public NetUser(){}
}
