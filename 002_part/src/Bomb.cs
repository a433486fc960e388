/*
 * A timed bomb that explodes 3.1 seconds after Start unless a nearby blast sets it off sooner.
 * Until then Update pulses the sprite toward red after 1.3 seconds and slides the fuse down to
 * where it was placed. Explode spawns the blast effect, then handles each collider within a 1.5
 * radius by its layer: it damages, pushes or chains other bombs. Afterwards it leaves a scorch
 * mark and destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour
{
	public void Start()
	{
		this.isExploding = false;
		this.duration = 3.1f;
		// The fuse's placed position is where it ends up; it starts 0.3 units higher and sinks
		// over the fuse time.
		this.fuseEndLocalPosition = this.fuse.transform.localPosition;
		this.fuseStartLocalPosition = this.fuseEndLocalPosition + new Vector3(0f, 0.3f, 0f);
		this.spriteRenderer.color = this.normalColor;
		this.turningRed = true;
		this.startTime = Time.time;
		this.endTime = this.startTime + this.duration;
		this.t = 0f;
		this.turningRed = true;
		this.colorChangeAmount = 0f;
		base.Invoke("Explode", this.duration);
	}

	public void Explode()
	{
		// This is set before the blast loop so that another bomb caught in this one's radius will
		// not schedule this bomb again.
		this.isExploding = true;
		base.CancelInvoke("Explode");
		base.CancelInvoke("ExplodeInAMoment");
		UnityEngine.Object.Instantiate<GameObject>(this.explosionPrefab, base.transform.position, Quaternion.identity);
		Collider2D[] collidersInBlast = Physics2D.OverlapCircleAll(base.transform.position, 1.5f, 4336384);
		if (collidersInBlast.Length > 0)
		{
			for (int i = 0; i < collidersInBlast.Length; i++)
			{
				Collider2D hitCollider = collidersInBlast[i];
				float pushForce = 0f;
				int layer = hitCollider.gameObject.layer;
				// Layer 8 colliders are read as Monster, 13 as Hero and 17 as Bomb, while layers 9
				// and 22 are only pushed. Pushes go away from the bomb on x, and an equal x counts
				// as left.
				if (layer != 8)
				{
					if (layer != 9)
					{
						if (layer != 13)
						{
							if (layer != 17)
							{
								if (layer == 22)
								{
									pushForce = UnityEngine.Random.Range(0f, 60f);
									hitCollider.GetComponent<Rigidbody2D>().AddForce(new Vector2((hitCollider.transform.position.x <= base.transform.position.x) ? -pushForce : pushForce, UnityEngine.Random.Range(30f, 60f)));
									hitCollider.GetComponent<Rigidbody2D>().AddTorque(pushForce * 5f);
								}
							}
							else if (hitCollider.gameObject.GetComponent<Bomb>() != null && !hitCollider.gameObject.GetComponent<Bomb>().isExploding)
							{
								// Chained bombs wait 0.1 seconds, so a row of bombs goes off in a
								// ripple rather than all in this frame.
								hitCollider.gameObject.GetComponent<Bomb>().ExplodeInAMoment();
							}
						}
						else
						{
							Hero hitHero = hitCollider.gameObject.GetComponent<Hero>();
							// A blocked blast only shakes the screen, but the knockback of 350
							// sideways and 450 upward below applies either way.
							if (hitHero.CanBlockExplosion(base.transform.position))
							{
								hitHero.ShakeScreen();
							}
							else
							{
								hitHero.DealDamage(10, ElementType.Fire);
								UnityEngine.Object.Instantiate<GameObject>(hitHero.bloodSplashPrefab, hitHero.transform.position, Quaternion.identity);
							}
							hitCollider.GetComponent<Rigidbody2D>().AddForce(new Vector2((float)((hitCollider.transform.position.x <= base.transform.position.x) ? -350 : 350), 450f));
						}
					}
					else
					{
						pushForce = UnityEngine.Random.Range(0f, 175f);
						hitCollider.GetComponent<Rigidbody2D>().AddForce(new Vector2((hitCollider.transform.position.x <= base.transform.position.x) ? -pushForce : pushForce, UnityEngine.Random.Range(175f, 215f)));
					}
				}
				else
				{
					hitCollider.gameObject.GetComponent<Monster>().DealDamage(10, DamageImpactType.Explosion, base.gameObject, false, null);
					hitCollider.GetComponent<Rigidbody2D>().AddForce(new Vector2((float)((hitCollider.transform.position.x <= base.transform.position.x) ? -350 : 350), 450f));
					// The gib list is pushed on the first monster hit and then cleared, so later
					// monsters in the same blast do not push it again.
					if (this.gibsToHit.Count > 0)
					{
						foreach (GameObject gib in this.gibsToHit)
						{
							pushForce = UnityEngine.Random.Range(0f, 60f);
							gib.GetComponent<Rigidbody2D>().AddForce(new Vector2((gib.transform.position.x <= base.transform.position.x) ? -pushForce : pushForce, UnityEngine.Random.Range(50f, 80f)));
							gib.GetComponent<Rigidbody2D>().AddTorque(pushForce * 5f);
						}
						this.gibsToHit.Clear();
					}
				}
			}
		}
		PrefabMaster.GetPrefabMaster().CreateScorchMark(base.transform.position);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void ExplodeInAMoment()
	{
		base.Invoke("Explode", 0.1f);
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		// Only hits against layer 0, Unity's Default layer, play the bounce sound.
		if (collision.gameObject.layer == 0)
		{
			AudioSource.PlayClipAtPoint(this.bounceSound, base.transform.position);
		}
	}

	public void Update()
	{
		// After 1.3 seconds t bounces between 0 and 1, and its step grows by 0.03 per second, so
		// the pulse quickens: two seconds in, each frame moves t by about 0.06.
		if (Time.time > this.startTime + 1.3f)
		{
			if (this.turningRed)
			{
				this.t += this.colorChangeAmount;
			}
			else
			{
				this.t -= this.colorChangeAmount;
			}
			this.spriteRenderer.color = Color.Lerp(this.normalColor, this.redColor, this.t);
			if (this.t >= 1f)
			{
				this.turningRed = false;
				this.t = 1f;
			}
			else if (this.t <= 0f)
			{
				this.turningRed = true;
				this.t = 0f;
			}
			this.colorChangeAmount += 0.03f * Time.deltaTime;
		}
		// Lerp clamps its input, so the fuse stays at its end position once the 3.1 seconds pass;
		// at 1.55 seconds it sits 0.15 above that position.
		this.fuse.transform.localPosition = Vector3.Lerp(this.fuseStartLocalPosition, this.fuseEndLocalPosition, (Time.time - this.startTime) / this.duration);
	}

	public GameObject explosionPrefab;

	public AudioClip bounceSound;

	public Color normalColor;

	public Color redColor;

	public float colorPercentagePerFrame;

	public SpriteRenderer spriteRenderer;

	public float startTime;

	public float endTime;

	public float t;

	public bool turningRed;

	public float colorChangeAmount;

	public GameObject fuse;

	public Vector3 fuseEndLocalPosition;

	public Vector3 fuseStartLocalPosition;

	public float duration;

	public bool isExploding;

	public List<GameObject> gibsToHit = new List<GameObject>();
}
