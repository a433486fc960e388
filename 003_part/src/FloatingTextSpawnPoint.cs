/*
 * Holds only a public reference to a 2D box collider and has no behavior.
 */
using UnityEngine;

public class FloatingTextSpawnPoint : MonoBehaviour
{
    public BoxCollider2D box;
}
