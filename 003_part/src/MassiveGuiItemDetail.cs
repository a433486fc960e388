/*
 * Holds a GameObject and a GUIText reference, with no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class MassiveGuiItemDetail : MonoBehaviour
{
	
	public GameObject go;
	
	public GUIText text;

	public MassiveGuiItemDetail(){}
}
