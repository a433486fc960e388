/*
 * Component holding references to six audio sources, one for each named game sound.
 */
using UnityEngine;

[System.Serializable]
public class SoundHelper : MonoBehaviour 
{
	public AudioSource soulSpawnSound;
	public AudioSource gibLandingSound;
	public AudioSource coinHitBlockSound;
	public AudioSource critSound;
	public AudioSource bloatExplosionSound;
	public AudioSource bloatGibLandingSound;
}
