/*
 * Hides its own game object on wake, so it always starts inactive.
 */
using UnityEngine;

public class DebugContainer : MonoBehaviour {

    private void Awake () {
        gameObject.SetActive (false);
    }
}
