/*
 * Drives a flying monster that, while on screen, pushes itself toward the last place it saw a hero
 * with physics force each frame, spinning its saw and aiming its arm at that hero. Init must run
 * first: it picks a random speed and sets damage and health from level stats. Becoming visible or
 * invisible switches the rigidbody between dynamic and kinematic and turns Update on or off. Once
 * dead, a collision or a delayed countdown calls Explode, which pushes and damages nearby bodies
 * once and then slays the monster.
 */
using UnityEngine;
using UnityEngine.UI;

public class Zaerie : MonoBehaviour
{
    public static string fontColor = "#9198aa";

    public Monster monster;

    public ZaerieHandSaw handSaw;
    public float handSawSpinSpeed;

    public GameObject rightArm;

    public GameObject bodyContainer;
    public SpriteRenderer bodyContainerSpriteRenderer;

    public Hero hero;

    public float forceSpeed;

    public ObjectIsFlipping flip;

    public float lastTimeHitHero;

    public AudioSource bounceSound;

    public ParticleSystem flame;
    public AudioSource deathSound;

    public GameObject explosionPrefab;

    public ParticleSystem healthSmoke;

    public bool isDead;

    public bool hasMoved;

    public Rigidbody2D thisRigidbody2D;

    public void Init (Hero newHero)
    {
        lastTimeHitHero = -2;

        gameObject.name = LanguageManager.GetString("Character_Zaerie");

        // Each instance gets its own thrust strength, so several of these monsters drift at
        // different speeds.
        forceSpeed = Random.Range(125f, 175f);

        hero = newHero;

        handSaw.hero = hero;

        MonsterStats mStats = hero.levelCreator.zaerieStats;
        monster.baseDamage = mStats.damage;
        // Health scales with the number of heroes, so a stat of 100 with two heroes gives 200.
        monster.maxHealth = mStats.health * hero.ui.gameInfo.heroes.Count;
        monster.health = monster.maxHealth;

        thisRigidbody2D.inertia = 0.7f * 0.1f;

        gameObject.SetActive(true);
    }

    public Vector3 heroLastKnownPosition;
    public bool canSeeHero;

    public void OnBecameVisible()
    {
        // Clearing canSeeHero here makes the first sighting after reappearing call Exclaim again.
        thisRigidbody2D.isKinematic = false;
        canSeeHero = false;
        GetComponent<MonsterAlwaysFacesHero>().enabled = false;
        this.enabled = true;
    }

    public void OnBecameInvisible()
    {
        thisRigidbody2D.isKinematic = true;
        this.enabled = false;
    }

    public void Update ()
    {
        // While stunned, the saw stops spinning and no force is applied.
        if (monster.monsterIsStunned.isStunned)
        {
            return;
        }

        handSaw.transform.Rotate(new Vector3(0, 0, handSawSpinSpeed * Time.deltaTime));

        if (monster.isAlive)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.identity, 200 * Time.deltaTime);

            //Choose the nearest hero to focus on
            if (hero.ui.gameInfo.heroes.Count > 1)
            {
                Hero closestHero = null;
                float closestDistance = 0;

                for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
                {
                    Hero loopHero = hero.ui.gameInfo.heroes[i];
                    if ((loopHero.isAlive) && (loopHero.IsInViewFromPosition(this.transform.position)))
                    {
                        float dist = Vector2.Distance(loopHero.transform.position, this.transform.position);
                        // A distance of 0 means no candidate has been found yet, so the first
                        // visible living hero is always taken.
                        if ((closestDistance == 0) || (dist < closestDistance))
                        {
                            closestHero = loopHero;
                            closestDistance = dist;
                        }
                    }
                }

                // The target changes only when some living hero is in view; otherwise the current
                // hero stays as the target.
                if ((closestHero != null) && (hero != closestHero))
                {
                    hero = closestHero;
                    monster.hero = hero;
                    handSaw.hero = hero;
                }
            }

            bool seesTheHero = hero.IsInViewFromPosition(this.transform.position);

            if (seesTheHero)
            {
                // The arm is aimed only when no flip is running or the flip is at least halfway
                // done.
                if ((!flip.enabled) || (flip.ssh.GetPercentage() >= 0.5f))
                {
                    rightArm.transform.LookAt(hero.transform.position);

                    // After LookAt, the arm's x and y Euler angles are folded into a single z
                    // rotation, negated when the body is not mirrored (scale x of zero or more).
                    if (this.transform.localScale.x >= 0)
                    {
                        rightArm.transform.localEulerAngles = new Vector3(0, 0,
                            (rightArm.transform.localEulerAngles.x - rightArm.transform.localEulerAngles.y) * -1);
                    }
                    else
                    {
                        rightArm.transform.localEulerAngles = new Vector3(0, 0,
                            rightArm.transform.localEulerAngles.x - rightArm.transform.localEulerAngles.y);
                    }
                }
            }

            float moveSpeed = forceSpeed;
            if (monster.iciclesAreActive)
            {
                // Icicles halve the thrust, so a speed of 150 becomes 75.
                moveSpeed = moveSpeed * 0.5f;
            }

            if (seesTheHero)
            {
                heroLastKnownPosition = hero.transform.position;

                if (!canSeeHero)
                {
                    canSeeHero = true;
                    monster.Exclaim();
                }
            }
            else if (!hasMoved)
            {
                // Before any sighting, the monster picks one random point within a unit of itself
                // so that it starts moving when the level begins.
                hasMoved = true;
                //Has not saw the hero yet but has to move in the beggining of the level
                heroLastKnownPosition = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            }

            // Losing sight resets the flag but keeps heroLastKnownPosition, so the monster keeps
            // thrusting toward where the hero was last seen, using the normalized direction times
            // speed times deltaTime.
            if ((!seesTheHero) && (canSeeHero))
            {
                canSeeHero = false;
            }

            //Thrust always from the center

            thisRigidbody2D.AddForce((heroLastKnownPosition - this.transform.position).normalized * moveSpeed * Time.deltaTime);
        }
    }

    public void OnCollisionEnter2D (Collision2D coll)
    {
        if (monster.isAlive)
        {
            // The bounce sound plays only while the body sprite is on screen, and the hero is
            // fetched if none is set.
            if (bodyContainerSpriteRenderer.isVisible)
            {
                if (hero == null)
                {
                    hero = Hero.GetHero();
                }
                hero.ui.vm.PlaySoundEffect(bounceSound);
            }
        }
        else
        {
            // A dead monster explodes on any contact.
            Explode();
        }
    }

    public void BeginExplosionCountdown()
    {
        // The delay is a random value between 3 and 4 seconds.
        Invoke("Explode", Random.Range(3, 4.0f));
    }

    public void Explode()
    {
        // The isDead guard lets only one explosion happen even if a collision and the timer both
        // call Explode, and CancelInvoke drops the pending timer.
        if (!isDead)
        {
            isDead = true;

            CancelInvoke();

            // The number of hits is passed on, so only the filled entries of the shared buffer are
            // read.
            int collidersFound = Physics2D.OverlapCircleNonAlloc(transform.position, 1.0f, Game.Global.nonAllocColliders, 5382912);

            // A burning monster's explosion also sets fire.
            bool burnHero = monster.onFire;

            //Explode & start fire
            PrefabMaster.PushRigidbodiesFromExplosion(Game.Global.nonAllocColliders, gameObject, 
                monster.baseDamage, hero, false, monster.iciclesAreActive, burnHero, collidersFound);

            monster.Slay(DamageImpactType.Explosion);
        }
    }
}
