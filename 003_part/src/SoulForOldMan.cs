/*
 * Moves toward a target at a speed that starts at 2 and rises by 5 per second. Each frame it
 * scales its rigidbody velocity by 0.9 times deltaTime, and it destroys itself once within 0.1
 * units.
 */
using UnityEngine;

public class SoulForOldMan : MonoBehaviour 
{
	public float speed;
	public GameObject target;

	public void Start () {
		speed = 2;
	}

	public void Update () {
		GetComponent<Rigidbody2D>().velocity *= 0.9f * Time.deltaTime;
		transform.position = Vector3.MoveTowards (transform.position, target.transform.position, speed * Time.deltaTime);
		speed += 5 * Time.deltaTime;

		if (Vector3.Distance (transform.position, target.transform.position) <= 0.1f) {
			Destroy (gameObject);
		}
	}
}
