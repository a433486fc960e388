/*
 * Base component for pages, with no members of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class NetPage : MonoBehaviour
{
	
	public NetPage(){}
}
