/*
 * Moves the object to local x and y zero at start, keeping its z.
 */
using UnityEngine;

public class ZeroTooltipPosition : MonoBehaviour 
{
	public void Start () {
		Vector3 tempLoc = transform.localPosition;
		tempLoc.x = 0;
		tempLoc.y = 0;
		transform.localPosition = tempLoc;
	}
}
