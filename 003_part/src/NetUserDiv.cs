/*
 * Holds the Text that shows a user row's name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class NetUserDiv : MonoBehaviour
{
	public Text usernameText;

	public NetUserDiv(){}
}
