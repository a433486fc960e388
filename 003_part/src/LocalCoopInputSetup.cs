/*
 * Component that declares nothing beyond its constructor.
 */
using UnityEngine;

public class LocalCoopInputSetup : MonoBehaviour
{
	
	public LocalCoopInputSetup(){}
}
