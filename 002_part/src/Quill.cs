using UnityEngine;

/// <summary>
/// Homing projectile that chases the carrot for at most 0.4 seconds, then hurts and knocks back the
/// first layer-8 object it touches.
/// </summary>
public class Quill : MonoBehaviour
{
    public GameObject carrot;
    public bool hasHitSomething;

    public void Start()
    {
        Invoke("DestroyQuill", 0.4f);
    }

    public void Update()
    {
        // Once a hit is registered the quill stops moving, so it cannot re-target during the frame
        // it is destroyed.
        if (!hasHitSomething) {
            transform.position = Vector3.MoveTowards(transform.position, carrot.transform.position, 10f * Time.deltaTime);
        }
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        // The flag makes a second overlap in the same frame deal no extra damage.
        if (!hasHitSomething) {
            GameObject gameObject = coll.gameObject;
            if (gameObject.layer == 8) {
                hasHitSomething = true;
                Monster component = gameObject.GetComponent<Monster>();
                component.DealDamage(2, DamageImpactType.Ranged, base.gameObject, false, null);
                float num = Random.Range(45f, 55f);
                // Knockback pushes away from the quill: 45-55 sideways, negated when the monster
                // is to the left, plus 70-80 upward.
                if (component.transform.localPosition.x < base.transform.position.x) {
                    num *= -1f;
                }
                float num2 = Random.Range(70f, 80f);
                component.GetComponent<Rigidbody2D>().AddForce(new Vector2(num, num2));
                DestroyQuill();
            }
        }
    }

    public void DestroyQuill()
    {
        Object.Destroy(base.gameObject);
    }
}
