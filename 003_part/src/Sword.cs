/*
 * Component holding a reference to the sword's tip game object.
 */
using UnityEngine;

[System.Serializable]
public class Sword : MonoBehaviour 
{
	public GameObject tip;
}
