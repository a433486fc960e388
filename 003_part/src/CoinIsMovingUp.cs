/*
 * Calling BeginMoving schedules this coin's game object to be destroyed one second later.
 */
using UnityEngine;

public class CoinIsMovingUp : MonoBehaviour 
{
	public SmoothStepHelper ssh;
	public SpriteRenderer spriteRenderer;
	public float endTime;


	public void BeginMoving () {
		Invoke ("DestroyThis", 1);
	}

	public void DestroyThis () {
		Destroy (gameObject);
	}
}
