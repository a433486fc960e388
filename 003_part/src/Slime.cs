/*
 * Slime enemy that hops once per second. If a downward ray from its collider centre hits layer
 * mask 1 within radius plus 0.1, the slime is pushed 200 along its facing and 30 upward.
 */
using UnityEngine;

public class Slime : MonoBehaviour 
{
	public bool needsToTurnAround;
	public GameObject lastGameObjectCollidedWith;
	public AudioClip deathSound;

	public void Start () {
		Invoke ("MoveForward", 1);
	}

	public void Update () {

	}

	public void MoveForward () {
		// A wall hit only sets the flag; the x scale flips at the next hop, which also reverses
		// the push, because the force x is multiplied by localScale.x.
		if (needsToTurnAround == true) {
			needsToTurnAround = false;

			Vector3 tempScale = transform.localScale;
			tempScale.x = tempScale.x * -1;
			transform.localScale = tempScale;
		}

		CircleCollider2D col = GetComponent<CircleCollider2D>();
		Vector3 tempPos = transform.position;
		RaycastHit2D hit = Physics2D.Raycast (new Vector2 (tempPos.x, transform.position.y + col.offset.y), new Vector2 (0, -1), 0.1f+col.radius, 1);
		if (hit) {
			GetComponent<Rigidbody2D>().AddForce (new Vector2 (200 * transform.localScale.x, 30));
		}

		Invoke ("MoveForward", 1);
	}

	public void OnCollisionEnter2D (Collision2D collision) {
		// Ignoring a repeat contact with the same wall stops it from flipping the slime back
		// again.
		if (collision.gameObject.tag == "Wall" && lastGameObjectCollidedWith != collision.gameObject) {
			needsToTurnAround = true;
			lastGameObjectCollidedWith = collision.gameObject;
		}
	}
}
