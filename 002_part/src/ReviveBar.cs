/*
 * Each LateUpdate, places a GUITexture progress bar centred horizontally on the revived hero, 30
 * pixels below its collider centre on screen. It also widens the inner fill in step with the
 * revive timer.
 */
using UnityEngine;

public class ReviveBar : MonoBehaviour
{
    public RevivingAHero revivingAHero;
    public GUITexture background;
    public GUITexture gradient;

    public void LateUpdate()
    {
        transform.position = Vector3.zero;
        // The world point of the box collider's offset is the collider centre, which is projected
        // here to screen pixels.
        Vector3 heroScreenPoint = Camera.main.WorldToScreenPoint(revivingAHero.heroBeingRevived.transform.TransformPoint(revivingAHero.heroBeingRevived.GetComponent<BoxCollider2D>().offset));
        Rect pixelInset = background.pixelInset;
        pixelInset.x = heroScreenPoint.x - pixelInset.width * 0.5f;
        pixelInset.y = heroScreenPoint.y - 30f;
        background.pixelInset = pixelInset;
        Rect pixelInset2 = gradient.pixelInset;
        pixelInset2.x = background.pixelInset.x + 1f;
        pixelInset2.y = background.pixelInset.y + 1f;
        gradient.pixelInset = pixelInset2;
        float fullFillWidth = 82f;
        Rect pixelInset3 = gradient.pixelInset;
        // A percentage of 0 gives an empty fill, 1 the full 82 pixels, and 0.5 gives 41.
        pixelInset3.width = Mathf.Lerp(0f, fullFillWidth, revivingAHero.ssh.GetPercentage());
        gradient.pixelInset = pixelInset3;
    }
}
