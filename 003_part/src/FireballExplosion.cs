/*
 * Destroys its game object one second after Start through a delayed Invoke.
 */
using UnityEngine;

public class FireballExplosion : MonoBehaviour
{
    public void Start()
    {
        Invoke( "DestroyObject", 1f );
    }
    
    public void DestroyObject()
    {
        Destroy( gameObject );
    }
}
