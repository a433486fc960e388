using UnityEngine;

/// <summary>
/// Common base of the objects a hero uses in a room (doors, waypoints); it adds nothing of its own.
/// </summary>
public class InteractiveObject : MonoBehaviour
{
}
