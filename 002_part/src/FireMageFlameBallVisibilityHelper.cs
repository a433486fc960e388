/*
 * Schedules the linked flame ball's destruction 3 seconds after this renderer leaves view; coming
 * back into view does not cancel it.
 */
using UnityEngine;

public class FireMageFlameBallVisibilityHelper : MonoBehaviour
{
	public FireMageFlameBall ball;

	public void OnBecameInvisible ()
	{
		ball.Invoke ("DestroyGameObject", 3);
	}
}
