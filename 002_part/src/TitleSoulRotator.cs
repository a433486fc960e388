/*
 * Each frame keeps this object 45 px in from the screen's right and bottom edges, keeping its z,
 * activates soul and spins it.
 */
using UnityEngine;

public class TitleSoulRotator : MonoBehaviour
{
	public float speed;
	public GameObject soul;
	
	private void Update()
	{
		Vector3 soulTopRight = new Vector3( Screen.width - 45, 45, 0);
		
		Vector3 soulPosition = Camera.main.ScreenToWorldPoint( soulTopRight );
		
		Vector3 newPosition = transform.position;
		newPosition.x = soulPosition.x;
		newPosition.y = soulPosition.y;
		
		transform.position = newPosition;
		
		if( !soul.activeSelf )
		{
			soul.SetActive(true);
		}

		
		// Rotates about z at speed degrees per second, so it is independent of frame rate.
		transform.Rotate( 0, 0, speed * Time.deltaTime);
	}
}
