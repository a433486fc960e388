using UnityEngine;

/// <summary>
/// A trigger at a room edge that pushes coins and keys back into the room while they touch it.
/// </summary>
public class InvisibleCoinWall : MonoBehaviour
{
	public string sideOfRoom;

	public void OnTriggerEnter2D (Collider2D coll)
	{
		PushCoin (coll);
	}

	public void OnTriggerStay2D (Collider2D coll)
	{
		PushCoin (coll);
	}

	public void PushCoin (Collider2D coll)
	{
		
		Rigidbody2D rb = null;

		// For a coin trigger or a SmallKey child, the Rigidbody2D is on the parent. Without a
		// parent, the collider's own Rigidbody2D is used.
		if (coll.transform.parent != null && (coll.gameObject.GetComponent<CoinTriggerHandler>() != null || coll.transform.parent.gameObject.CompareTag ("SmallKey"))) {
			rb = coll.transform.parent.GetComponent<Rigidbody2D> ();
		} else {
			rb = coll.transform.GetComponent<Rigidbody2D> ();
		}
		
		if (rb != null) {
			// Only "right" pushes left. Any other value pushes right, with a small upward lift
			// added in both cases.
			if (sideOfRoom == "right") {
				rb.AddForce (new Vector2 (-6f, 2f));
			} else {
				rb.AddForce (new Vector2 (6f, 2f));
			}
		}
	}
}
