/*
 * Holds the two audio sources played when a laxative spawns and is thrown.
 */
using UnityEngine;

[System.Serializable]
public class Laxative : MonoBehaviour
{
	public AudioSource	spawnSound;
	public AudioSource	throwSound;
}
