/*
 * Destroys its GameObject whenever the component is disabled, including by deactivation.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public void SelfDestructThis()
    {
        Destroy(gameObject);
    }

    public void OnDisable()
    {
        SelfDestructThis();
    }
}
