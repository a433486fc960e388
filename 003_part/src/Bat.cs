/*
 * Bat enemy that drifts toward the object tagged Hero at 1 unit per second until it is within 2.5
 * units. It plays a squeal when a collider on layer 10 enters its trigger. It spawns tooth prefabs
 * in pairs: two shots 0.15 to 0.25 s apart, then a pause of 2 to 3 s.
 */
using UnityEngine;

public class Bat : MonoBehaviour 
{
	public GameObject hero;
	public AudioClip squeal;
	public GameObject toothPrefab;
	public int toothNumber;

	public void Start () {
		hero = GameObject.FindGameObjectWithTag ("Hero");
		toothNumber = 1;
		Invoke ("Attack", Random.Range (2f, 3f));
	}

	public void Update () {
		float distance = Vector3.Distance (transform.position, hero.transform.position);

		if (distance > 2.5f) {
			transform.position = Vector3.MoveTowards (transform.position, hero.transform.position, 1 * Time.deltaTime);
		}
	}

	public void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.layer == 10) {
			AudioSource.PlayClipAtPoint (squeal, transform.position);
		}
	}

	public void Attack () {
		Instantiate (toothPrefab, transform.position, Quaternion.identity);
		// toothNumber alternates between 1 and 2, so each pair has one short delay followed by one
		// long one.
		if (toothNumber == 1) {
			toothNumber = 2;
			Invoke ("Attack", Random.Range (0.15f, 0.25f));
		}
		else {
			toothNumber = 1;
			Invoke ("Attack", Random.Range (2f, 3f));
		}
	}
}
