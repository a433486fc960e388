/*
 * Every two seconds from Start, adds force to the Rigidbody2D, mirroring x by facing: force (3, 5)
 * becomes (-3, 5) when localScale.x is negative.
 */
using UnityEngine;

public class MonsterJumpsLikeFrog : MonoBehaviour
{
	public Vector2 force;

	public MonsterJumpsLikeFrog(){}
	public void Start()
	{
		Jump();
	}
	
	public void Jump()
	{
		int direction = (base.transform.localScale.x >= 0f) ? 1 : -1;
		GetComponent<Rigidbody2D>().AddForce(new Vector2(force.x * direction, force.y));

		Invoke("Jump", 2f);
	}
}
