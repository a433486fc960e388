/*
 * Destroys its game object on the first Update it receives.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour {

    public void Update() {
        Destroy(gameObject);
    }
}
