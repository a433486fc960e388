using UnityEngine;

/// <summary>
/// Marks the screen area a SafeAreaRepositioner works on; it declares no behaviour of its own.
/// </summary>
public class UiArea : MonoBehaviour
{
}
