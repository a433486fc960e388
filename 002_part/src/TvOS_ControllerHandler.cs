/*
 * Exposes a canvas, a text and an audio source to the inspector, with no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class TvOS_ControllerHandler : MonoBehaviour
{
	[Header("TvOS_ControllerHandler")]
	public Canvas canvas;
	public Text textComponent;
	public AudioSource disconnectSound;
}
