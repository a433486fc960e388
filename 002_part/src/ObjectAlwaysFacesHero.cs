/*
 * Keeps a sprite turned toward the hero by telling a sibling ObjectIsFlipping component to flip to
 * the positive or negative side, and only while the sprite is visible. In multiplayer, each frame
 * it retargets to the nearest living hero that can see it, and keeps the previous target when none
 * qualifies. Automatic turning is gated by CanFlip on the hero's stealth and, optionally, a
 * line-of-sight linecast. FaceHero and FaceAwayFromHero turn at once without those checks.
 */
using UnityEngine;

public class ObjectAlwaysFacesHero : MonoBehaviour {
    public SpriteRenderer spriteRenderer;
    public Hero hero;
    public bool requireLineOfSight;
    public bool ignoreStealth;

	// Use this for initialization
	public void Start () {
        hero = Hero.GetHero();
	}

    public void EnableComponent () {
        this.GetComponent<ObjectAlwaysFacesHero>().enabled = true;
    }
	
	// Update is called once per frame
	public void Update () {
        if (spriteRenderer.isVisible) {
            ObjectIsFlipping ob = this.GetComponent<ObjectIsFlipping>();

            if (hero.ui.gameInfo.heroes.Count > 1) {
                Hero closestHero = null;
                float closestHeroDistance = 0f;
                // A distance of 0 marks "none found yet", so the first qualifying hero always wins
                // the first comparison.
                for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++) {
                    Hero h = hero.ui.gameInfo.heroes[i];
                    if (h.isAlive && h.IsInViewFromPosition(transform.position)) {
                        float distance = Vector2.Distance(h.transform.position, this.transform.position);
                        if (closestHeroDistance == 0f || distance < closestHeroDistance) {
                            closestHero = h;
                            closestHeroDistance = distance;
                        }
                    }
                }
                if (closestHero != null && this.hero != closestHero) {
                    hero = closestHero;
                }
            }

            // A hero at the same x counts as the positive side. A flip is requested only when the
            // flipper is idle or heading the other way, so a flip already under way is not
            // restarted.
            if (hero.transform.position.x >= this.transform.position.x) {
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
        if (hero.isStealthed == true && ignoreStealth == false) {
            return false;
        }
        if (requireLineOfSight) {
            // Trigger colliders are excluded so they do not block sight, and the global setting is
            // restored to true afterwards. Mask 1 means only the Default layer blocks the line.
            Physics2D.queriesHitTriggers = false;
            RaycastHit2D hit = Physics2D.Linecast(this.transform.position, hero.transform.position, 1);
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
    /// Fetches the hero lazily in case this runs before Start.
    /// </summary>
    public void FaceHero () {
        if (hero == null) {
            hero = Hero.GetHero();
        }
        ObjectIsFlipping ob = this.GetComponent<ObjectIsFlipping>();
        if (hero.transform.position.x >= this.transform.position.x) {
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
    /// Mirror of FaceHero with the comparison reversed. Equal x still flips to the positive side.
    /// </summary>
    public void FaceAwayFromHero () {
        if (hero == null) {
            hero = Hero.GetHero();
        }
        ObjectIsFlipping ob = this.GetComponent<ObjectIsFlipping>();
        if (hero.transform.position.x <= this.transform.position.x) {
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
