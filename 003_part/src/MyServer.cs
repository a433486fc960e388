/*
 * Holds a list of NetUser entries, with no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyServer : MonoBehaviour
{
	
	public List<NetUser> users = new List<NetUser>();

	public MyServer(){}
}
