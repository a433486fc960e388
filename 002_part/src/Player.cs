using UnityEngine;

/// <summary>
/// Who plays a Hero: the 1-based player number (player one is the scene's own Hero, clones are
/// numbered from 2), the name shown over them and the points their indicator sits above.
/// </summary>
[System.Serializable]
public class Player
{
	public int number = 1;
	public string displayName;
	public GameObject indicatorPoint;
	public GameObject indicatorPointNonMelee;
}
