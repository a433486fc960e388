/*
 * Stops physics simulation for a rigidbody that goes off screen while sleeping, and resumes it
 * when the renderer becomes visible again.
 */
using UnityEngine;

public class RigidbodySimulationHelper : MonoBehaviour 
{
	public Rigidbody2D theRigidbody;
	
	public void OnBecameInvisible () {
		if (theRigidbody.IsSleeping()) {
			if (theRigidbody.simulated == true) {
				theRigidbody.simulated = false;
			}
		}
	}

	public void OnBecameVisible () {
		if (theRigidbody.simulated == false) {
			theRigidbody.simulated = true;
		}
	}
}
