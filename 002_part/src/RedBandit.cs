/*
 * Moves a bandit sideways under a constant force of 200 in either direction while its sprite flips
 * every 0.1 seconds. Update applies the force each frame. Collisions with blocks, heroes or
 * layer-8 objects, whether entering or ongoing, go through ProcessCollision to SwitchXForce, which
 * reverses direction at most once per second.
 */
using UnityEngine;

public class RedBandit : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public RedBanditSpear spear;
    public GameObject lastBlockHit;
    public GameObject lastMonsterHit;
    public float xForce;
    public Transform feet;
    public float timeSwitched;

    public void Start()
    {
        timeSwitched = 0f;
        Invoke("FlipSprite", 0.1f);
        xForce = 200f;
    }

    public void Update()
    {
        Rigidbody2D banditBody = GetComponent<Rigidbody2D>();
        // Zeroing horizontal velocity first keeps speed from building up across frames, so each
        // frame's motion comes only from the fresh force.
        Vector2 velocity = banditBody.velocity;
        velocity.x = 0f;
        banditBody.velocity = velocity;
        banditBody.AddForce(new Vector2(xForce, 0f));
    }

    public void FlipSprite()
    {
        if (spriteRenderer.transform.localScale.x >= 0f) {
            Vector3 localScale = spriteRenderer.transform.localScale;
            localScale.x = -1f;
            spriteRenderer.transform.localScale = localScale;
        } else {
            Vector3 localScale2 = spriteRenderer.transform.localScale;
            localScale2.x = 1f;
            spriteRenderer.transform.localScale = localScale2;
        }
        Invoke("FlipSprite", 0.1f);
    }

    public void Jump()
    {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 250f));
        // Each jump schedules the next one after a random delay of 0.5 to 1 second.
        Invoke("Jump", Random.Range(0.5f, 1f));
    }

    public void OnCollisionStay2D(Collision2D coll)
    {
        ProcessCollision(coll);
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        ProcessCollision(coll);
    }

    public void ProcessCollision(Collision2D coll)
    {
        if (coll.gameObject.tag == "Block") {
            SwitchXForce();
        } else if (coll.gameObject.tag == "Hero" || coll.gameObject.layer == 8) {
            SwitchXForce();
        }
    }

    public void SwitchXForce()
    {
        if (Time.time >= timeSwitched + 1f) {
            // Any value other than 200 becomes 200, and 200 becomes -200.
            xForce = ((xForce != 200f) ? 200 : (-200));
            timeSwitched = Time.time;
        }
    }
}
