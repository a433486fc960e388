/*
 * NetTab with a linked page; Init and Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class NetLoginTab : NetTab
{
	public NetPage page;

	public NetLoginTab(){}
	public void Init()
	{
	}
	
	public void Update()
	{
	}
}
