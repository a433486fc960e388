/*
 * Holds the username, a user row prefab, containers for tabs and users, and the list of tabs, with
 * no methods.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;

public class NetManager : MonoBehaviour
{
	public GameObject userDivPrefab;

	public string username;

	public GameObject tabsContainer;

	public GameObject usersContainer;

	public List<NetTab> tabs = new List<NetTab>();

	public NetManager(){}
}
