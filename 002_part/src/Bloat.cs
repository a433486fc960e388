/*
 * Runs one bloat enemy through a small state machine. It patrols until its sprite is on screen and
 * a hero is in view, then exclaims, pauses briefly and drifts toward the hero. Once state is
 * Suiciding, it instead plays a keyframed dagger-arm animation that ends by slaying the monster.
 * Init must run before Update, since nearly every path reads hero and monster. After the state
 * step, and only while the sprite is visible, the neck and arms ease between random or alternating
 * target rotations, and each tween restarts itself when it ends. Leaving the screen resets the
 * bloat to patrolling unless it is mid-suicide.
 */
using System.Collections.Generic;
using UnityEngine;

public enum BloatState { Idle, Patrolling, MovingTowardsHero, Suiciding, Exclaiming };

public class Bloat : MonoBehaviour
{
    ////Bloat
    [Header("Bloat")]
    public Rigidbody2D thisRigidbody;
    public static string fontColor = "#b11cd1";
    public Vector2 startSlidePosition;
    public Vector2 endSlidePosition;
    /// <summary>
    /// Gates SlideTowardsHero while moving; each slide re-arms it for 2 seconds, or 4 with icicles.
    /// </summary>
    public Timer slideTimer = new Timer();

    public Monster monster;
    public BloatState state;
    public GameObject rightArm;
    public GameObject rightShoulder;
    public GameObject leftArm;
    public GameObject leftShoulder;
    public Hero hero;
    public Vector3 rightShoulderDefaultLocalEulers;
    public Vector3 leftShoulderDefaultLocalEulers;
    public float timeLastExclaimed;
    /// <summary>
    /// Latch so Exclaim fires once per sighting; CanSeeHero, OnDisable, OnBecameVisible and Reset
    /// clear it so the next sighting exclaims again.
    /// </summary>
    public bool canSeeHero;
    public float timeLastSawHero;
    public SpriteRenderer spriteRenderer;
    public bool allVisibilityPointsAreVisible;
    public float attackSpeed; ////1f by default; 0.5f if enemies attack twice as fast
    public MonsterIsPatrolling monsterIsPatrolling;
    /// <summary>
    /// Times the Exclaiming pause; Update moves on to MovingTowardsHero when it finishes.
    /// </summary>
    public SmoothStepHelper sshState;
    public float airDuration; ////for PutInAir
    
    [Header("Neck")]
    public GameObject neck;
    public float neckZMin;
    public float neckZMax;
    public SmoothStepHelper sshNeck;
    public Quaternion neckQStart;
    public Quaternion neckQEnd;

    [Header("Arms")]
    public float armZ;
    public Quaternion armQA;
    public Quaternion armQB;
    /// <summary>
    /// Flips between 0 and 1 on each SetNewArmTargets call, so consecutive swings run in opposite
    /// directions.
    /// </summary>
    public int armState;
    public SmoothStepHelper sshArms; ////Controls Z-Angles of arms while Patrolling / ExclaimingState

    [Header("Dagger")]
    public GameObject dagger;
    public Vector3 suicideDaggerOrigLocalPosition;
    public Vector3 suicideDaggerOrigLocalEulers;
    public Vector3 suicideDaggerLocalPosition;
    public Vector3 suicideDaggerLocalEulers;
    public List<Vector2> animationKeyframes; ////X = Z angle of dagger arm, Y = SmoothStep Duration
    /// <summary>
    /// Index of the running suicide step; Update advances it each time sshSuicide finishes.
    /// </summary>
    public int currentKeyframe;
    public Quaternion daggerArmQA;
    public Quaternion daggerArmQB;
    public SmoothStepHelper sshSuicide; ////Set new start angles and end angles based on key frames
    
    [Header("Audio Sources")]
    public AudioSource tapSound;
    public AudioSource fastClickingSound;
    public AudioSource jumpSound;

    [Header("Neck offset")]
    public Vector3 origNeckPosition;

    /// <summary>
    /// Health scales with the hero count: 40 base health in a 2-hero game gives 80.
    /// </summary>
    public void Init(Hero newHero)
    {
        hero = newHero;
        gameObject.name = LanguageManager.GetString("Character_Bloat");
        timeLastExclaimed = -2f;
        canSeeHero = false;
        timeLastSawHero = 0.0f;

        MonsterStats stats = hero.levelCreator.bloatStats;
        monster.baseDamage = stats.damage;
        monster.maxHealth = stats.health * hero.ui.gameInfo.heroes.Count;
        monster.health = monster.maxHealth;
        attackSpeed = (hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() == true) ? 0.5f : 1f;
        
        // Seeds both tweens so the first visible Update has start and end rotations to
        // interpolate.
        SetNewNeckTargets();
        SetNewArmTargets();
        state = BloatState.Patrolling;
        origNeckPosition = neck.transform.localPosition;
    }

    public void ResetDaggerTransform()
    {
        dagger.transform.localPosition = suicideDaggerOrigLocalPosition;
        dagger.transform.localEulerAngles = suicideDaggerOrigLocalEulers;
    }

    public void Update()
    {
        // While stunned, neither the state machine nor the neck and arm tweens advance, so every
        // animation freezes in place.
        if(monster.monsterIsStunned.isStunned == true)
            return; ////Shouldn't be able to use this at all while stunned

        // Cleared by the Suiciding case so the patrol arm swing does not overwrite the dagger-arm
        // rotation.
        bool debugShouldUpdateArmRotations = true;

        switch(state)
        {
            case BloatState.Idle: ////Through the Ages level prior to Final Rooms (not used)
                if(IsVisible() == true && CanSeeHero() == true)
                {
                    Exclaim();
                }
                break;
            case BloatState.Patrolling:
                // A bloat still latched from an earlier sighting does not re-exclaim here.
                if(IsVisible() == true && CanSeeHero() == true && canSeeHero == false)
                {
                    Exclaim();
                    sshState = SmoothStepHelper.CreateWithDuration( (monster.iciclesAreActive == false) ? 0.5f : 1f ); ////When frozen, animations move 50% slower
                    state = BloatState.Exclaiming;
                }
                break;
            case BloatState.Exclaiming:
                if(sshState.IsDone() == true)
                {
                    state = BloatState.MovingTowardsHero;
                }
                break;
            case BloatState.MovingTowardsHero: ////The bone slides towards the hero's position at regular intervals
                // Called only for its side effects: it may retarget the nearest visible hero and
                // refreshes timeLastSawHero or clears the latch.
                CanSeeHero();

                // targetVelocity holds a position: the hero's, then shifted 3 units vertically
                // past the hero, away from the bloat.
                Vector2 targetVelocity = hero.transform.position;

                // Example: bloat at y 10 and hero at y 4 give target y 1; bloat at y 2 gives
                // target y 7; equal heights leave it unchanged.
                Vector3 thisPos = transform.position;
                if(thisPos.y > targetVelocity.y)
                    targetVelocity.y += -3f;
                else if(transform.position.y < targetVelocity.y)
                    targetVelocity.y +=  3f;
                
                // Lerp with t = Time.deltaTime closes that fraction of the remaining gap each
                // frame, about 1/60 at 60 frames per second, so the approach slows near the
                // target.
                Vector2 velocity = Vector2.Lerp(transform.position, targetVelocity, 1f * Time.deltaTime);
                thisRigidbody.MovePosition(velocity);

                if(slideTimer.IsDone == true) ////5f per 2 seconds
                    SlideTowardsHero();

                break;
            case BloatState.Suiciding:
                debugShouldUpdateArmRotations = false; ////Stop updating arm rotations
                
                // Each finished step moves to the next keyframe; past the last one the monster is
                // slain.
                if(sshSuicide.IsDone() == true)
                {
                    currentKeyframe++;
                    if(currentKeyframe < animationKeyframes.Count)
                    {
                        if(currentKeyframe == 1 || currentKeyframe == 3)
                        {
                            tapSound.pitch = Random.Range(0.9f, 1.1f);
                            hero.ui.vm.PlaySoundEffect(tapSound);
                        }
                        // The end rotation comes from writing the keyframe's Z angle into the
                        // arm's Euler angles and reading the quaternion back, keeping X and Y.
                        // UpdateSuicideAnimation below overwrites the arm in the same frame, so
                        // this temporary pose is never shown.
                        daggerArmQA = rightArm.transform.localRotation;
                            Vector3 originalLocalEulers = rightArm.transform.localEulerAngles;
                            Vector2 currentKeyframeData = animationKeyframes[currentKeyframe];
                            originalLocalEulers.z = currentKeyframeData.x;
                            rightArm.transform.localEulerAngles = originalLocalEulers;
                        daggerArmQB = rightArm.transform.localRotation;
                        sshSuicide = SmoothStepHelper.CreateWithDuration( (monster.iciclesAreActive == false) ? animationKeyframes[currentKeyframe].y : (animationKeyframes[currentKeyframe].y * 2f) ); ////When frozen, animations move 50% slower
                    }
                    else ////Animation is complete
                    {
                        // Because sshSuicide stays done, this branch is reached again on every
                        // later frame; Slay is called only while monster.isAlive is true.
                        if(monster.isAlive == true) ////If Hero won't die to a critical hit, then Shade will just slowly stab them
                            monster.Slay(DamageImpactType.Melee);
                    }
                }
                
                // Runs in the same frame as a keyframe switch, so the arm starts from the new
                // start rotation at once.
                UpdateSuicideAnimation();
                break;
        }

        // Renderer.isVisible is true while any camera renders the sprite, including the editor's
        // Scene view.
        if(spriteRenderer.isVisible == true)
        {
            UpdateNeckRotation();
            if(debugShouldUpdateArmRotations == true)
                UpdateArmRotations();
        }
    }
    
    /// <summary>
    /// Stuns for a random 2 to 3 seconds, shows the stunned text and lowers the shield. Heroes who
    /// cannot take damage or have the anti-stun potion are left untouched.
    /// </summary>
    public static void StunHero(Hero heroToStun)
    {
        if(heroToStun.CanTakeDamage() == true && heroToStun.buffs.antiStunPotionEnabled == false)
        {
            heroToStun.GetComponent<HeroIsStunned>().Stun( Random.Range(2f, 3f) );
            FloatingText.CreateFloatingText(heroToStun.transform.position, LanguageManager.GetString("Combat_Stunned"), FloatingText.OgreBottleColor, FloatingText.StunnedFontSize, heroToStun);
            heroToStun.shield.LowerShield(true);
        }
    }
    
    /// <summary>
    /// SmoothStep eases each step: at 25% of the time the arm is about 15.6% of the way, at 50%
    /// exactly halfway. During keyframe 0 the dagger also moves on the same curve from its original
    /// local pose to the suicide pose.
    /// </summary>
    public void UpdateSuicideAnimation()
    {
        float percentage = Mathf.SmoothStep( 0f, 1f, sshSuicide.GetPercentage() );
        rightArm.transform.localRotation = Quaternion.Slerp(daggerArmQA, daggerArmQB, percentage);
        if(currentKeyframe == 0)
        {
            dagger.transform.localPosition = Vector3.Lerp(suicideDaggerOrigLocalPosition, suicideDaggerLocalPosition, percentage);
            dagger.transform.localEulerAngles = Vector3.Lerp(suicideDaggerOrigLocalEulers, suicideDaggerLocalEulers, percentage);
        }

        // Starts a quarter of the way into keyframe 4, and only if the sound is not already
        // playing, so it triggers once per playback.
        if(currentKeyframe == 4 && fastClickingSound.isPlaying == false && sshSuicide.GetPercentage() >= 0.25f)
        {
            fastClickingSound.pitch = Random.Range(0.9f, 1.1f);
            hero.ui.vm.PlaySoundEffect(fastClickingSound);
        }

        ////Make the neck shake
        if(currentKeyframe >= 4 && fastClickingSound.isPlaying == true)
        {
            // The shake lasts as long as the clicking: X moves within ±0.05, and Y is raised 0.02
            // then moved ±0.05, giving -0.03 to 0.07.
            Vector3 currentNeckPosition = origNeckPosition;
            float offsetAmount = 0.05f;
            currentNeckPosition.x += Random.Range(-offsetAmount, offsetAmount);
            currentNeckPosition.y += 0.02f + Random.Range(-offsetAmount, offsetAmount);
            neck.transform.localPosition = currentNeckPosition;
        }
    }
    
    /// <summary>
    /// endSlidePosition lies at most 5 units from the start along the line to the hero, or on the
    /// hero when closer.
    /// </summary>
    public void SlideTowardsHero()
    {
        StopPatrolling();

        startSlidePosition = transform.position;
        endSlidePosition = Vector2.MoveTowards( startSlidePosition, hero.transform.position, 5f); //// Make sure endSlidePosition is set before we do the smoothless lerp
        slideTimer.SetNewDuration( (monster.iciclesAreActive == false) ? 2f : 4f); ////When frozen, animations move 50% slower
    }
    
    public float GetRandomNeckDuration()
    {
        return Random.Range(0.3f, 1f);
    }

    /// <summary>
    /// The current rotation becomes the start and a random Z in [neckZMin, neckZMax] the end. The
    /// end is found by writing that angle and reading the quaternion back. The call below then
    /// returns the neck toward the start. With icicles the duration doubles to 0.6 to 2 seconds.
    /// </summary>
    public void SetNewNeckTargets()
    {
        sshNeck = SmoothStepHelper.CreateWithDuration( (monster.iciclesAreActive == false) ? GetRandomNeckDuration() : (GetRandomNeckDuration() * 2f) ); ////When frozen, animations move 50% slower
        
        neckQStart = neck.transform.localRotation;
            Vector3 euAngles = neck.transform.localEulerAngles;
            euAngles.z = Random.Range(neckZMin, neckZMax);
            neck.transform.localEulerAngles = euAngles;
        neckQEnd = neck.transform.localRotation;
        
        // This and UpdateNeckRotation call each other; the chain ends as long as a freshly created
        // helper does not report done.
        UpdateNeckRotation();
    }
    
    public void UpdateNeckRotation()
    {
        // Runs every visible frame; a finished tween chains straight into a new random target, so
        // the neck wanders without pause.
        neck.transform.localRotation = Quaternion.Slerp(neckQStart, neckQEnd, Mathf.SmoothStep( 0f, 1f, sshNeck.GetPercentage() ) );

        if(sshNeck.IsDone() == true)
        {
            SetNewNeckTargets();
        }
    }
    
    /// <summary>
    /// Reverses the swing on each call: with armZ 20 and armState 0 the arm goes from 20 to -20
    /// degrees, and the next swing goes back. Both quaternions keep the right arm's X and Y and are
    /// shared by the left arm.
    /// </summary>
    public void SetNewArmTargets()
    {
        Vector3 euAngles;
        if(armState == 0)
        {
            euAngles = rightArm.transform.localEulerAngles;
                euAngles.z = armZ;
            rightArm.transform.localEulerAngles = euAngles; ///Set new angle
            armQA = rightArm.transform.localRotation;

            euAngles.z = -armZ;
            rightArm.transform.localEulerAngles = euAngles;
            armQB = rightArm.transform.localRotation;

            armState = 1;
        }
        else
        {
            euAngles = rightArm.transform.localEulerAngles;
                euAngles.z = -armZ;
            rightArm.transform.localEulerAngles = euAngles;
            armQA = rightArm.transform.localRotation;

            euAngles.z = armZ;
            rightArm.transform.localEulerAngles = euAngles;
            armQB = rightArm.transform.localRotation;

            armState = 0;
        }
        
        sshArms = SmoothStepHelper.CreateWithDuration( (monster.iciclesAreActive == false) ? 0.7f : 1.4f ); ////When frozen, animations move 50% slower
        UpdateArmRotations();
    }
    
    public void UpdateArmRotations()
    {
        rightArm.transform.localRotation = Quaternion.Slerp(  armQA,  armQB, Mathf.SmoothStep( 0f, 1f, sshArms.GetPercentage() ) );
        leftArm.transform.localRotation  = Quaternion.Slerp(  armQB,  armQA, Mathf.SmoothStep( 0f, 1f, sshArms.GetPercentage() ) ); ////B->A instead, so that they are mirror images of each other
        
        // A finished swing starts the opposite one, so the arms oscillate continuously.
        if( sshArms.IsDone() == true )
            SetNewArmTargets();
    }
    
    /// <summary>
    /// Once triggered, the bloat stops patrolling and faces the hero until Reset or OnBecameVisible
    /// turn facing off.
    /// </summary>
    public void Exclaim()
    {
        if(canSeeHero == false)
        {
            monster.Exclaim();
            canSeeHero = true;
            StopPatrolling();
            GetComponent<MonsterAlwaysFacesHero>().enabled = true;
        }
    }

    public void StopPatrolling()
    {
        monsterIsPatrolling.enabled = false;
        monsterIsPatrolling.isTurning = false;
        // Cancelling pending Invokes keeps a scheduled turn from firing after patrolling stops.
        monsterIsPatrolling.CancelInvoke(); ////stops turn timer
    }
    
    /// <summary>
    /// With several heroes, it first retargets to the nearest living hero in view, and monster.hero
    /// follows. If none is in view, the target stays. It then checks the current target: seeing it
    /// stamps timeLastSawHero, and losing it clears the latch.
    /// </summary>
    public bool CanSeeHero()
    {
        ////If there are multiple other heroes, and this one is outside of the line of sight, and one of the other ones is in sight, swap in the other hero.
        if(hero.ui.gameInfo.heroes.Count > 1)
        {
            Hero targetHero = null;
            // Zero marks that no candidate has been found yet.
            float lastDistance = 0f;
            foreach(Hero currHero in hero.ui.gameInfo.heroes) ////Loop through all heroes to find the one closest to the Shade
            {
                if(currHero.isAlive == true && currHero.IsInViewFromPosition(transform.position) == true) ////If the hero is alive and visible
                {
                    float distance = Vector2.Distance( currHero.transform.position, transform.position);
                    if(lastDistance == 0f || distance < lastDistance) ////If the previous hero was not closer            
                    {
                        targetHero = currHero;
                        lastDistance = distance;
                    }
                }
            }

            if(targetHero != null && hero != targetHero) ////If we are targeting a new hero, target them now
            {
                hero = targetHero;
                monster.hero = hero;
            }
        }
                
        bool isInView = hero.IsInViewFromPosition(transform.position);
        if(isInView == true)
        {
            timeLastSawHero = Time.time;
        }
        else
        {
            canSeeHero = false;
        }

        return isInView;
    }
    
    public bool IsVisible()
    {
        return spriteRenderer.isVisible;
    }
    
    public void OnDisable()
    {
        CancelInvoke();
        canSeeHero = false;
    }
    
    /// <summary>
    /// Coming on screen re-enables the component, clears the latch and stops facing the hero.
    /// Patrolling resumes only when the state is still Patrolling.
    /// </summary>
    public void OnBecameVisible()
    {
        if(enabled == false)
        {
            enabled = true;
        }
        
        canSeeHero = false;
        GetComponent<MonsterAlwaysFacesHero>().enabled = false;
        if(monsterIsPatrolling.enabled == false && state == BloatState.Patrolling)
        {
            monsterIsPatrolling.enabled = true;
        }
    }
    
    public void OnBecameInvisible()
    {
        // A suicide in progress keeps running off screen; every other state returns to patrolling.
        if(state != BloatState.Suiciding)
        {
            Reset();
        }
    }
    
    /// <summary>
    /// Stopping the clicking also ends the neck shake, which depends on it; currentKeyframe and the
    /// dagger pose are left as they are.
    /// </summary>
    public void Reset()
    {
        state = BloatState.Patrolling;
        fastClickingSound.Stop();
        canSeeHero = false;
        GetComponent<MonsterAlwaysFacesHero>().enabled = false;
        GetComponent<MonsterIsPatrolling>().enabled = true;
    }
    
    /// <summary>
    /// Uses an Explosion impact, unlike the Melee slay at the end of the keyframes.
    /// </summary>
    public void Slay() ////Triggered by SpineFunction
    {
        monster.Slay(DamageImpactType.Explosion);
    }
}
