/*
 * Spins the object about its local Y axis at 180 degrees per second, one full turn every two
 * seconds.
 */
using UnityEngine;

public class HeartSparkles : MonoBehaviour
{
	public HeartSparkles(){}
	public void Update()
	{
		Vector3 localEulerAngles = base.transform.localEulerAngles;
		localEulerAngles.y += 180f * Time.deltaTime;
		base.transform.localEulerAngles = localEulerAngles;
	}
}
