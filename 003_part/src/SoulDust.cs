/*
 * Spins its object around the local y axis at 180 degrees per second.
 */
using UnityEngine;

public class SoulDust : MonoBehaviour 
{
	public void Update () {
		Vector3 tempAngles = transform.localEulerAngles;
		tempAngles.y += 180 * Time.deltaTime;
		transform.localEulerAngles = tempAngles;
	}
}
