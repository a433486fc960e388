/*
 * Sets the attached camera's background color to black with zero alpha when the object wakes.
 */
using UnityEngine;

public class BackgroundCamera : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Camera>().backgroundColor = new Color( 0, 0, 0, 0 );
    }
}
