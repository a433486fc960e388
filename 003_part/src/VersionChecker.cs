/*
 * Holds version fields and a WWW request; the component disables itself on start.
 */
using UnityEngine;

public class VersionChecker : MonoBehaviour 
{
	public int thisVersion;
	public int latestVersion;
	public string subPoint;
	public WWW www;
	public string dateText;

	public void Start () {
		enabled = false;
	}
}
