/*
 * A flame ball that moves toward its carrot at 7.5 units per second and reacts to the first hero
 * it touches. Init makes it active, registers it with the level, schedules destruction after 20
 * seconds and plays its sound. On a hero hit it spawns an explosion and a scorch mark, and
 * PrefabMaster pushes and damages everything within 0.8 units. It then stops its particles and
 * hands them off to be removed separately.
 */
using UnityEngine;

public class FireMageFlameBall : MonoBehaviour
{	
	/// <summary>
	/// Guards against a second trigger contact exploding the ball again.
	/// </summary>
	public bool hasHitSomething;
	public GameObject carrot;
	public GameObject explosionPrefab;
	public int damage;
	public Hero hero;
	public ParticleSystem particles;
	public FireMageFlameBallParticles fireMageFlameBallParticles;

	public void Init (Hero newHero)
	{
		hero = newHero;
		gameObject.SetActive (true);
		hero.levelCreator.AddToCurrentLevel (gameObject);
		Invoke ("DestroyGameObject", 20);
		hero.ui.vm.PlaySoundEffect (GetComponent <AudioSource> ());
	}

	public void Update ()
	{
		transform.position = Vector3.MoveTowards (transform.position, carrot.transform.position, 7.5f * Time.deltaTime);
	}

	public void OnTriggerEnter2D (Collider2D coll)
	{
		ProcessTrigger (coll);
	}

	void ProcessTrigger (Collider2D coll)
	{
		GameObject impactObject = coll.gameObject;
		Hero hitHero = impactObject.GetComponent <Hero> ();
		// Contacts with objects that have no Hero component are ignored.
		if (!hasHitSomething && hitHero != null)
		{
			hasHitSomething = true;
			FireMageFlameBallExplosion explosion = ((GameObject)Instantiate (explosionPrefab, transform.position, Quaternion.identity)).GetComponent <FireMageFlameBallExplosion> ();
			explosion.Init (this.hero);
			// The fixed layer mask selects which objects the explosion can reach.
			Collider2D[] hitObjects = Physics2D.OverlapCircleAll (transform.position, 0.8f, 5382656);
			hero.ui.prefabMaster.CreateScorchMark (transform.position);
			PrefabMaster.PushRigidbodiesFromExplosion (hitObjects, gameObject, damage, hero, false, false, false, -1);
			enabled = false;
			// Registering the particles with the level and stopping emission lets existing
			// particles finish after the ball is gone; FireMageFlameBallParticles removes them 0.6
			// seconds later.
			hero.levelCreator.AddToCurrentLevel (particles.gameObject);
			particles.enableEmission = false;
			fireMageFlameBallParticles.DestroyInAMoment ();
			Invoke ("DestroyGameObject", 0.5f);
		}
	}

	public void DestroyGameObject ()
	{
		Destroy (gameObject);
	}

	/// <summary>
	/// Disabling the component destroys the object, including the enabled = false after a hit.
	/// </summary>
	public void OnDisable ()
	{
		DestroyGameObject ();
	}
}
