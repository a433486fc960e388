/*
 * Destroys its game object once no camera renders it anymore.
 */
using UnityEngine;

public class DestroyWhenInvisible : MonoBehaviour {

    public void OnBecameInvisible() {
        Destroy(gameObject);
    }
}
