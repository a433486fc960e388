/*
 * Spins a thrown grenade around z at a random rate between -720 and 720 degrees per second,
 * stepped in FixedUpdate once BeginRotating enables it.
 */
using UnityEngine;

public class BaseballGrenadeRotator : MonoBehaviour
{
	public float anglesPerSecond;
	
	public void BeginRotating()
	{
		anglesPerSecond = UnityEngine.Random.Range(-360f * 2, 360f * 2);
		GetComponent<BaseballGrenadeRotator>().enabled = true;
	}
	
	public void FixedUpdate()
	{
		Vector3 localEulerAngles = transform.localEulerAngles;
    	localEulerAngles.z += (anglesPerSecond * Time.fixedDeltaTime);
    	transform.localEulerAngles = localEulerAngles;
    }
}
