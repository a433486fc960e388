/*
 * Publishes the most recently awakened instance through the static Global field.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevTest : MonoBehaviour 
{
	public static DevTest Global;
	public Text text;

	void Awake () 
	{
		Global = this;
	}

	void Update () 
	{
	}
}
