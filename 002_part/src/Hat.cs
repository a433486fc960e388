using UnityEngine;

/// <summary>
/// Headgear: a garment worn on the hero's head.
/// </summary>
[System.Serializable]
public class Hat : Garment
{
}
