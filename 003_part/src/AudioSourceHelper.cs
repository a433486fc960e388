/*
 * Holds an audio source together with its category and a stored volume value.
 */
using UnityEngine;

/// <summary>
/// SoundEffect is an alias of Sfx, so both names share the value 2.
/// </summary>
public enum AudioSourceType { Music = 1, Sfx = 2, SoundEffect = Sfx };
public class AudioSourceHelper : MonoBehaviour 
{
	public AudioSource source;
	public AudioSourceType type;
	public float origVolume;
}
