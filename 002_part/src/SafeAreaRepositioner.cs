/*
 * Unity component holding one UiArea reference, with no logic.
 */
using UnityEngine;

public class SafeAreaRepositioner : MonoBehaviour
{
	public UiArea uiArea;
}
