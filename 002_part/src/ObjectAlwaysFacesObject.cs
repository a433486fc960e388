/*
 * Applies the same facing logic as ObjectAlwaysFacesHero, but toward a fixed targetObject, with no
 * stealth check and no multiplayer retargeting. When the target is gone, the component removes
 * itself on the next Update, and the sprite keeps its last facing.
 */
using UnityEngine;

public class ObjectAlwaysFacesObject : MonoBehaviour {
    public SpriteRenderer spriteRenderer;
    public bool requireLineOfSight;
    public GameObject targetObject;

    public void Update () {
        // Unity's overloaded equality treats a destroyed object as null, so a target destroyed
        // elsewhere also triggers removal. Destroy(this) removes only this component.
        if (targetObject == null) {
            Destroy (this);
            return;
        }
        if (spriteRenderer.isVisible && targetObject) {
            ObjectIsFlipping ob = this.GetComponent<ObjectIsFlipping>();

            // A target at the same x counts as the positive side. A flip starts only if the
            // flipper is idle or heading the other way.
            if (targetObject.transform.position.x >= this.transform.position.x) {
                if (ob.enabled == false || ob.flippingToPositive == false) {
                    if (CanFlip()) {
                        ob.FlipToPositive();
                    }
                }
            } else {
                if (ob.enabled == false || ob.flippingToPositive == true) {
                    if (CanFlip()) {
                        ob.FlipToNegative();
                    }
                }
            }
        }
	}

    public bool CanFlip () {
        if (requireLineOfSight) {
            Physics2D.queriesHitTriggers = false;
            // Triggers are excluded during the linecast and then restored. Only colliders on the
            // Default layer (mask 1) block the line of sight.
            RaycastHit2D hit = Physics2D.Linecast(this.transform.position, targetObject.transform.position, 1);
            Physics2D.queriesHitTriggers = true;
            if (hit) {
                return false;
            } else {
                return true;
            }
        } else {
            return true;
        }
    }

    /// <summary>
    /// Turns immediately, with no line-of-sight check, and targetObject must already be set.
    /// </summary>
    public void FaceObject () {
        ObjectIsFlipping ob = this.GetComponent<ObjectIsFlipping>();
        if (targetObject.transform.position.x >= this.transform.position.x) {
            if (ob.enabled == false || ob.flippingToPositive == false) {
                ob.FlipToPositive();
            }
        } else {
            if (ob.enabled == false || ob.flippingToPositive == true) {
                ob.FlipToNegative();
            }
        }
    }

    /// <summary>
    /// Mirror of FaceObject with the comparison reversed. Equal x still flips to the positive side.
    /// </summary>
    public void FaceAwayFromObject () {
        ObjectIsFlipping ob = this.GetComponent<ObjectIsFlipping>();
        if (targetObject.transform.position.x <= this.transform.position.x) {
            if (ob.enabled == false || ob.flippingToPositive == false) {
                ob.FlipToPositive();
            }
        } else {
            if (ob.enabled == false || ob.flippingToPositive == true) {
                ob.FlipToNegative();
            }
        }
    }
}
