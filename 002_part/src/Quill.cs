/*
 * Moves a projectile toward the carrot object each frame until its trigger meets a layer-8 object.
 * It then deals 2 ranged damage to that object's Monster, knocks it up and away with a randomized
 * force, and destroys itself. If it hits nothing, it self-destructs 0.4 seconds after Start.
 */
using UnityEngine;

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
        if (!hasHitSomething) {
            // MoveTowards caps the step at 10 units per second, so the quill stops on the target
            // position instead of overshooting.
            transform.position = Vector3.MoveTowards(transform.position, carrot.transform.position, 10f * Time.deltaTime);
        }
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (!hasHitSomething) {
            GameObject hitObject = coll.gameObject;
            if (hitObject.layer == 8) {
                hasHitSomething = true;
                Monster monster = hitObject.GetComponent<Monster>();
                monster.DealDamage(2, DamageImpactType.Ranged, base.gameObject, false, null);
                float sidewaysForce = Random.Range(45f, 55f);
                if (monster.transform.localPosition.x < base.transform.position.x) {
                    sidewaysForce *= -1f;
                }
                float upwardForce = Random.Range(70f, 80f);
                monster.GetComponent<Rigidbody2D>().AddForce(new Vector2(sidewaysForce, upwardForce));
                DestroyQuill();
            }
        }
    }

    public void DestroyQuill()
    {
        Object.Destroy(base.gameObject);
    }
}
