/*
 * While the panel is enabled, shows escape and confirm and hides pause; disabling it reverses all
 * three.
 */
using UnityEngine;

public class MobileTrianglePanel : MonoBehaviour
{
	public GameObject escape;
	public GameObject confirm;
	public GameObject pause;

	public MobileTrianglePanel(){}
	public void OnEnable()
	{
		escape.SetActive(true);
		confirm.SetActive(true);
		pause.SetActive(false);
	}

	public void OnDisable()
	{
		escape.SetActive(false);
		confirm.SetActive(false);
		pause.SetActive(true);
	}
}
