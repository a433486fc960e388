/*
 * Holds the glow and particles that a rocket's Explode switches off.
 */
using UnityEngine;

public class RocketColdEffect : MonoBehaviour {

	public GameObject circleGradient;
	public ParticleSystem particles;
}
