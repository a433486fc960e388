/*
 * Declares a static Global slot for a MobileOnscreenKeyboard instance.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Random=UnityEngine.Random;

public class MobileOnscreenKeyboard : MonoBehaviour 
{
	public static MobileOnscreenKeyboard Global;
}
