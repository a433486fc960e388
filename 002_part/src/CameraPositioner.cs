/*
 * While a hero stands in the trigger, the camera follows this positioner's target, which is set to
 * the hero's height once on entry. On exit the camera target returns to the hero.
 */
using UnityEngine;

public class CameraPositioner : MonoBehaviour
{
	public void OnTriggerEnter2D(Collider2D coll)
	{
		Hero hero = coll.gameObject.GetComponent<Hero>();
		Vector3 position = this.target.transform.position;
		position.y = hero.transform.position.y;
		this.target.transform.position = position;
		hero.ui.cameraContainer.target.transform.parent = this.target.transform;
		hero.ui.cameraContainer.target.transform.localPosition = Vector3.zero;
	}

	public void OnTriggerExit2D(Collider2D coll)
	{
		Hero hero = coll.gameObject.GetComponent<Hero>();
		hero.ui.cameraContainer.target.transform.parent = hero.transform;
		hero.ui.cameraContainer.target.transform.localPosition = Vector3.zero;
	}

	public BoxCollider2D box;

	public GameObject target;
}
