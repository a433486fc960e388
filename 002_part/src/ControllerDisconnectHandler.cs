/*
 * Holds inspector references for a controller-disconnect panel, its text and a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerDisconnectHandler : MonoBehaviour 
{
	public GameObject controllerDisconnectPanel;
	public Text disconnectTextComponent;
	public AudioSource disconnectedSound;
}
