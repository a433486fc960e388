/*
 * Destroys its object 0.6 seconds after DestroyInAMoment is called.
 */
using UnityEngine;

public class FireMageFlameBallParticles : MonoBehaviour
{	
	public void DestroyInAMoment ()
	{
		Invoke ("DestroyThis", 0.6f);
	}

	public void DestroyThis ()
	{
		Destroy (gameObject);
	}
}
