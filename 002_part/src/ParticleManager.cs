/*
 * Exposes shared particle systems through a static Global, set by the latest instance's Awake.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
	public static ParticleManager Global;

	[Header("Particle Systems")]
  public ParticleSystem smokePuffs;
  public ParticleSystem familyFriendlyHitSparks;

  void Awake(){
    Global = this;
  }

}
