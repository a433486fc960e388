/*
 * Every 0.7 seconds after Start, casts a line between pointA and pointB in both directions and
 * bursts splash particles at each collider hit point, moving the one shared splashSystem to each
 * point before emitting.
 */
using System;
using UnityEngine;

public class HydraSplashCreator : MonoBehaviour
{
	public GameObject pointA;
	public GameObject pointB;
	public ParticleSystem splashSystem;
	public RaycastHit2D[] raycastHitsNonAlloc = new RaycastHit2D[20];

	public HydraSplashCreator(){}
	private void Awake()
	{
		raycastHitsNonAlloc = new RaycastHit2D[20];
	}
	
	public void CastRays()
	{
		// Hits beyond the 20-slot buffer are dropped; the reverse cast below reuses the same
		// buffer once this loop has finished with it.
		int hitCount = Physics2D.LinecastNonAlloc(pointA.transform.position, pointB.transform.position, raycastHitsNonAlloc);
		for (int i = 0; i < hitCount; i++)
		{
			RaycastHit2D raycastHit2D = raycastHitsNonAlloc[i];
			SplashOnPoint(raycastHit2D.point);
		}
		hitCount = Physics2D.LinecastNonAlloc(pointB.transform.position, pointA.transform.position, raycastHitsNonAlloc);
		for (int j = 0; j < hitCount; j++)
		{
			RaycastHit2D raycastHit2D2 = raycastHitsNonAlloc[j];
			SplashOnPoint(raycastHit2D2.point);
		}
		Invoke("CastRays", 0.7f);
	}

	public void SplashOnPoint(Vector3 point)
	{
		splashSystem.transform.position = point;
		// Integer Range excludes its max, so each hit emits 18 to 22 particles.
		splashSystem.Emit(UnityEngine.Random.Range(18, 23));
	}

	public void BeginCastingRays()
	{
		Invoke("CastRays", 0.7f);
	}

	public void Start()
	{
		BeginCastingRays();
	}
}
