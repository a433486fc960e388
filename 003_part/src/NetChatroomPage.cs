/*
 * NetPage with a user row height and a user container; Update is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class NetChatroomPage : NetPage
{
	public int userDivHeight;

	public GameObject userDivContainer;

	public NetChatroomPage(){}
	public void Update()
	{
	}
}
