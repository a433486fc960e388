/*
 * A spinning projectile that follows targetTransform at 8 units per second and destroys itself if
 * the target is gone. On any trigger contact it plays an explosion sound and effect and hits every
 * Monster-layer collider within 1.1 × its own radius. Each monster hit takes 1–3 damage, is
 * knocked back and starts flinching, and then the ball is destroyed.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Fireball : MonoBehaviour
{
	public Transform targetTransform;
	public AudioClip explosionSound;
	public GameObject explosionPrefab;
	
	public void Update ()
	{
		if (targetTransform != null)
		{
			// Spins at 720 degrees per second, counter-clockwise when the target is to the left
			// and clockwise otherwise.
			transform.Rotate (0, 0, (targetTransform.position.x < transform.position.x ? 360 : -360) * Time.deltaTime * 2);
			transform.position = Vector3.MoveTowards (transform.position, targetTransform.position, 8 * Time.deltaTime);
		}
		else
		{
			Destroy (gameObject);
		}
	}

	public void OnTriggerEnter2D (Collider2D coll)
	{
		AudioSource.PlayClipAtPoint (explosionSound, transform.position, 1.1f);
		Instantiate (explosionPrefab, transform.position, Quaternion.identity);
		// NameToLayer gives a layer index, and the shift below turns it into a one-layer mask.
		LayerMask monster = LayerMask.NameToLayer ("Monster");
		
		Collider2D[] hitObjects = Physics2D.OverlapCircleAll (transform.position, GetComponent <CircleCollider2D> ().radius * 1.1f, 1 << monster.value);
		if (hitObjects.Length > 0)
		{
			// Damage is credited to the first object tagged Hero, which must exist whenever a
			// monster is hit.
			Hero hero = GameObject.FindGameObjectWithTag ("Hero").GetComponent <Hero> ();
			foreach (Collider2D hitObject in hitObjects)
			{
				// The push is uneven: 200 to the right or −100 to the left, always with 200
				// upward.
				Vector2 force = new Vector2 (transform.position.x < hitObject.transform.position.x ? 200 : -100, 200);
				// The integer Random.Range excludes 4, so damage is 1, 2 or 3.
				int damage = Random.Range (1, 4);
				hitObject.GetComponent <Monster> ().DealDamage (damage, DamageImpactType.Ranged, gameObject, false, hero);
				// Each hit object needs both a Monster component and a Rigidbody2D, or these calls
				// fail.
				hitObject.gameObject.GetComponent <Rigidbody2D> ().AddForceAtPosition (force, new Vector2 (transform.position.x, transform.position.y));
				hitObject.gameObject.AddComponent <MonsterIsFlinching> ();
			}
		}
		Destroy (gameObject);
	}
}
