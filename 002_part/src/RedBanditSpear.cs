/*
 * Declares an empty component type that RedBandit holds a reference to.
 */
using UnityEngine;

public class RedBanditSpear : MonoBehaviour
{
}
