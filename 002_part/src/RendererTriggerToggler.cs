/*
 * Enables the 2D collider while the renderer is visible to any camera and disables it otherwise,
 * rechecking only when Unity reports a change in visibility.
 */
using UnityEngine;

public class RendererTriggerToggler : MonoBehaviour
{
    public Renderer thisRenderer;
    public Collider2D thisCollider2D;

    private void ToggleAsRequired()
    {
        if (thisRenderer && thisRenderer.isVisible) {
            if (!thisCollider2D.enabled) {
                thisCollider2D.enabled = true;
            }
        } else if (thisCollider2D && thisCollider2D.enabled) {
            thisCollider2D.enabled = false;
        }
    }

    private void OnBecameVisible()
    {
        ToggleAsRequired();
    }

    private void OnBecameInvisible()
    {
        ToggleAsRequired();
    }
}
