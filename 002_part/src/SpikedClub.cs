/*
 * Drives a two-stage club attack from LateUpdate. Holding the attack action raises the club and
 * hops the hero upward, and releasing it slams the hero down and swings the club in front. While
 * the club is in front, each frame tests the circles list for overlaps. Monsters and boss bodies
 * that overlap take damage and knockback and get combat-log lines and sounds, and walls, blocks
 * and traps touched by the small circle cause a solid-hit recoil instead. The flags clubIsUp and
 * clubIsInFront carry the swing across frames, and creaturesAttacked, cleared on each press, keeps
 * a target from being hit twice per swing. ResetHeroArmPositions returns the rest pose and clears
 * both flags; it runs directly or through a delayed Invoke by name, and Init must run first so
 * hero is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class SpikedClub : Weapon2
{
    /// <summary>
    /// Set by Init; LateUpdate and ResetHeroArmPositions both dereference it, so neither can run
    /// before Init.
    /// </summary>
    public Hero hero;

    /// <summary>
    /// Its position is averaged with each hit collider's position to place hit particles, boss
    /// damage, cage force and fallback floating text.
    /// </summary>
    public GameObject point;

    /// <summary>
    /// Tested in list order; on frames other than the release frame only the first two entries are
    /// checked, so the order decides which circles can still hit while the hero falls.
    /// </summary>
    public List<CircleCollider2D> circles = new List<CircleCollider2D>();

    /// <summary>
    /// Reused result buffer for OverlapCircleNonAlloc, so at most 20 overlaps per circle are seen
    /// in a frame and any more are ignored.
    /// </summary>
    private Collider2D[] colliders = new Collider2D[20]; 

    /// <summary>
    /// Only overlaps found by this circle count as hitting a block, pinwheel or spike trap.
    /// </summary>
    public CircleCollider2D smallCircle;

    public AudioSource upSound;
    public AudioSource completeSound;

    /// <summary>
    /// Upward impulse applied on the press; the release sets vertical velocity to -2.5 times this,
    /// e.g. 4 gives -10.
    /// </summary>
    public float heroJumpAmount;
    /// <summary>
    /// Largest knockback impulse, given to monsters near zero health and scaled down to a quarter
    /// for monsters at full health.
    /// </summary>
    public float maxKnockbackAmount;

    /// <summary>
    /// Seconds after the release before ResetHeroArmPositions runs through Invoke.
    /// </summary>
    public float resetDelay;

    /// <summary>
    /// True from the press until the release or a reset; the release branch only runs while it is
    /// set.
    /// </summary>
    public bool clubIsUp;
    /// <summary>
    /// Set on release and cleared by reset; while true the hit test runs every frame, so the swing
    /// keeps hitting until resetDelay elapses.
    /// </summary>
    public bool clubIsInFront;

    /// <summary>
    /// Indexed 0 through 9 by the monster's remaining health in tenths, so it needs at least ten
    /// entries.
    /// </summary>
    public List<PhysicsMaterial2D> physicsMaterials;

    public AudioSource dealDamageSound;

    /// <summary>
    /// Rich-text color wrapped around the weapon name in combat-log strings.
    /// </summary>
    public static string fontColor = "#dabcb4";
    private string axeString;
    
    //--------------------
    // Awake
    //--------------------
    public override void Awake()
    {
        // The object name becomes the localized weapon name, which combat-log merging later
        // compares against. Base Awake is not called, so baseDamage and hasHitSomethingSolid keep
        // their serialized values.
        gameObject.name = LanguageManager.GetString("Weapon_SpikedClub_10");
        // Cached colored name that fills %WEAPON_NAME% in every log line this weapon writes.
        axeString = @"<color=" + fontColor + ">" + gameObject.name + "</color>";
    }
    //--------------------
    // OnDisable
    //--------------------
    void OnDisable()
    {
        // Drops a pending delayed reset so it cannot fire on a disabled club.
        CancelInvoke();
    }

    //--------------------
    // LateUpdate
    //--------------------
    public void LateUpdate()
    {
        // Skips all pose, input and hit handling while time scale is zero.
        if (Time.timeScale > 0)
        {
            // With the shield raised the arm and sleeve draw at 8 and the club at 7, above their
            // normal 5 and 4; in both cases the arm stays one layer over the club.
            if (hero.shield.IsRaised())
            {
                hero.rightArm.GetComponent<SpriteRenderer>().sortingOrder = 8;
                hero.rightSleeve.sortingOrder = 8;
                GetComponent<SpriteRenderer>().sortingOrder = 7;

                // A raised shield interrupts a raised club at once.
                if (clubIsUp)
                {
                    ResetHeroArmPositions();
                }
            }

            else
            {
                hero.rightArm.GetComponent<SpriteRenderer>().sortingOrder = 5;
                hero.rightSleeve.sortingOrder = 5;
                GetComponent<SpriteRenderer>().sortingOrder = 4;	
            }
			
            // If a delayed reset is pending while the shield is up, the weapon wheel is open, or
            // the hero cannot act and is not flinching, it is cancelled and the rest pose is
            // applied immediately.
            if (hero.shield.IsRaised() || ((!hero.CanDoStuff() && !hero.isFlinching) || hero.ui.weaponWheel.IsActive()))
            {
                if (IsInvoking("ResetHeroArmPositions"))
                {
                    CancelInvoke();
                    ResetHeroArmPositions();
                }
            }
            // A flinch interrupts a raised club immediately.
            if (clubIsUp && hero.isFlinching)
            {
                ResetHeroArmPositions();
            }

            // Attack input is read only when the hero is alive and can act and neither the wheel
            // nor the shield is active; otherwise the final else branch holds the rest pose unless
            // the hero is flinching.
            if (hero.isAlive && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive() && !hero.shield.IsRaised())
            {
                var combatLog = hero.ui.combatLog;
                if (HeroInput.GetAction(MimAction.Attack, hero))
                {
                    // Holding the action cancels any reset still pending from the previous swing.
                    CancelInvoke();

                    // Only the first frame of the press starts a swing; later held frames just
                    // reapply the raised pose below.
                    if (HeroInput.GetActionDown(MimAction.Attack, hero))
                    {
                        clubIsUp = true;
                        clubIsInFront = false;

                        upSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                        hero.ui.vm.PlaySoundEffect(upSound);

                        // Zeroing vertical velocity before the impulse makes the hop the same
                        // height whether the hero was rising or falling.
                        Rigidbody2D rigidBody2D = hero.GetComponent<Rigidbody2D>();
                        Vector2 velocity2 = rigidBody2D.velocity;
                        velocity2.y = 0;
                        rigidBody2D.velocity = velocity2;
                        rigidBody2D.AddForce(new Vector2(0, heroJumpAmount), ForceMode2D.Impulse);
                        hero.DoJumpEffects(false);

                        // A new swing makes every creature hittable again.
                        creaturesAttacked.Clear();
                    }
                    // Raised pose for both arms and the club, reapplied on every held frame and
                    // not only on the press.
                    var euler = hero.rightArm.transform.localEulerAngles;
                    euler.z = 191.176f;
                    hero.rightArm.transform.localEulerAngles = euler;
                    transform.localPosition = new Vector3(-.114f, .5F * -1, 0);
                    var euler2 = transform.localEulerAngles;
                    euler2.z = 214.7316f;
                    transform.localEulerAngles = euler2;
                    var euler3 = hero.leftArm.transform.localEulerAngles;
                    euler3.z = 212.4921f;
                    hero.leftArm.transform.localEulerAngles = euler3;
                    var scale = hero.leftArm.transform.localScale;
                    scale.y = 1.311372f;
                    hero.leftArm.transform.localScale = scale;


                }

                else if (clubIsUp && !HeroInput.GetAction(MimAction.Attack, hero))
                {
                    clubIsUp = false;
                    // Allows the next solid hit to recoil again, since
                    // MeleeWeaponHitSomethingSolid sets this flag and does nothing while it is
                    // true.
                    hasHitSomethingSolid = false;

                    if (upSound.isPlaying)
                    {
                        upSound.Stop();
                    }

                    completeSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                    hero.ui.vm.PlaySoundEffect(completeSound);

                    // Slam: vertical velocity is replaced, not added to, so the fall speed does
                    // not depend on the hop.
                    Rigidbody2D rigidBody2D = hero.GetComponent<Rigidbody2D>();
                    Vector2 velocity = rigidBody2D.velocity;
                    velocity.y = heroJumpAmount * -2.5f;
                    rigidBody2D.velocity = velocity;

                    // Swung-forward pose for both arms and the club.
                    var euler = hero.rightArm.transform.localEulerAngles;
                    euler.z = 79.28007f;
                    hero.rightArm.transform.localEulerAngles = euler;
                    transform.localPosition = new Vector3(-.016f, .521f * -1, 0);
                    var euler2 = transform.localEulerAngles;
                    euler2.z = 199.6813f;
                    transform.localEulerAngles = euler2;
                    var euler3 = hero.leftArm.transform.localEulerAngles;
                    euler3.z = 88.27826f;
                    hero.leftArm.transform.localEulerAngles = euler3;
                    var scale = hero.leftArm.transform.localScale;
                    scale.y = 0.6916515f;
                    hero.leftArm.transform.localScale = scale;

                    // Set before the hit test in the same frame, so the release frame itself
                    // already tests for hits.
                    clubIsInFront = true;

                    hero.stats.attacksPerformed += 1;

                    // Scheduled by method name, so renaming ResetHeroArmPositions would leave this
                    // call doing nothing.
                    Invoke("ResetHeroArmPositions", resetDelay);
                }
                // Runs on the release frame and on every later frame until a reset clears the
                // flag.
                if (clubIsInFront)
                {
                    bool foundSmallCircleCollider = false;
                    GameObject smallCircleObject = null;


                    // Raw damage sums hero, weapon and gear bonuses; GetAdjustedDamage then
                    // adjusts it, and an active double-damage shrine doubles the result.
                    int damageAmount = hero.baseDamage + baseDamage
                            + hero.passives.gear_baseDamage + hero.passives.gear_spikedClubDamage + hero.passives.gear_meleeDamage;
                    int newDamageAmount = hero.GetAdjustedDamage(damageAmount);
                    if (ShrineEffectsManager.Global.doubleDamageEffectIsActive)
                    {
                        newDamageAmount *= 2;
                    }
                    // Counts as a crit when the final amount is exactly twice the raw sum; e.g.
                    // raw 5 ending at 10 counts, whether the doubling came from the adjustment or
                    // from the shrine.
                    bool isCrit = (newDamageAmount == damageAmount * 2);

                    //Test for an OverlapPoint
                    StringBuilder stringBuilder;
                    // True on every frame except the one where the action is released.
                    bool mouseUpThisFrame = !(HeroInput.GetActionUp(MimAction.Attack, hero));
                    if (mouseUpThisFrame)
                    {
                        //if the velocity is positive (going up), don't attack
                        var rb = hero.GetComponent<Rigidbody2D>();
                        // On those frames hits are tested only while the hero falls, and the
                        // return leaves LateUpdate entirely; the release frame skips this check.
                        if (rb.velocity.y >= 0)
                        {
                            return;
                        }
                    }

                    int attackCountdown = 0;
                    float knockbackAmount = 0f;
                    Vector3 hitPosition2 = Vector3.zero;
                    string lastEntry = null;
                    Texture lastEntryFrom = null;
                    // Each circle is queried separately, so one collider touching two circles is
                    // seen twice; creaturesAttacked stops the second hit on a monster or boss.
                    foreach (CircleCollider2D circleCollider2D in circles)
                    {
                        int hitCount;
                        Vector3 circlePos = circleCollider2D.transform.position;
                        {
                            // Radius is scaled by the club's own local x scale, e.g. radius 1 at
                            // the rest scale 0.25 queries 0.25; the mask admits layers 0, 8 and 30
                            // only.
                            hitCount = Physics2D.OverlapCircleNonAlloc(
                                new Vector2(circlePos.x, circleCollider2D.transform.position.y),
                                circleCollider2D.radius * transform.localScale.x,
                                colliders,
                                1 << 30 | 1 << 8 | 1
                            );

                            for (int i2 = 0; i2 < hitCount; i2++)
                            {
                                Collider2D collider = colliders[i2];

                                // Midpoint between point and the hit object, kept after the loop
                                // for the cage force.
                                hitPosition2 = (point.transform.position + collider.gameObject.transform.position) * 0.5f;

                                // Sideways push for this collider, random in 100 to 120 and
                                // negated when the hero's x scale is negative; the last value
                                // computed also drives the cage force.
                                knockbackAmount = UnityEngine.Random.Range(100.0f, 120.0f);
                                var scale = hero.transform.localScale;
                                if (scale.x < 0) 
                                {
                                    knockbackAmount *= -1;
                                }

                                // Reset for each collider; only the Spikes case fills it, so the
                                // check at the end of the loop can add at most a spike-deflect
                                // line.
                                lastEntry = string.Empty;
                                lastEntryFrom = null;
                                switch (collider.gameObject.tag)
                                {
                                    case "Monster":
                                        var monster = collider.gameObject.GetComponent<Monster>();
                                        // A monster already hit this swing gets no damage, log
                                        // line or knockback.
                                        if (creaturesAttacked.Contains(monster))
                                        {
                                            break;
                                        }
                                        Vector3 textSpawnPoint = Vector3.zero;
                                        Vector3 floatingTextPoint;
                                        // Damage text only for living monsters; otherwise
                                        // textSpawnPoint stays at zero, and the bonus-damage text
                                        // below uses it as well.
                                        if (monster.health > 0)
                                        {
                                            if (monster.floatingTextSpawnPoint != null)
                                            {
                                                floatingTextPoint = monster.floatingTextSpawnPoint.transform.position;
                                            }
                                            else floatingTextPoint = hitPosition2;

                                            textSpawnPoint = floatingTextPoint;
                                            FloatingText.CreateFloatingText(textSpawnPoint, FloatingText.FormatDamageForText(newDamageAmount), Color.white,
                                                    (int)(!isCrit ? FloatingText.DamageDealtFontSize : FloatingText.DamageDealtFontSize * 1.25f), hero);
                                        }

                                        string monsterString = CombatLog.FormatStringWithColorTag(
                                                monster.gameObject.name, monster.GetEntityType());
                                        // Consecutive hits by this weapon on a monster with the
                                        // same name update one log line with a running total
                                        // instead of adding lines, e.g. 6 then 6 shows 12.
                                        CombatLogEvent lastEvent = hero.ui.combatLog.GetLastEvent();
                                        if (lastEvent.weaponName == gameObject.name &&
                                                lastEvent.victimName == monster.gameObject.name)
                                        {
                                            lastEvent.damageDealt += newDamageAmount;

                                            stringBuilder = new StringBuilder();
                                            stringBuilder.Append(LanguageManager.GetString("Combat_YourWeaponAssaultedMonsterForXDamage"));
                                            stringBuilder.Replace("%WEAPON_NAME%", axeString);
                                            stringBuilder.Replace("%MONSTER_NAME%", monsterString);
                                            stringBuilder.Replace("%NUMBER%", lastEvent.damageDealt.ToString());
                                            stringBuilder.ReplaceGermanYourForWeapon(this);
                                            combatLog.EditLastEntry(stringBuilder.ToString());
                                        }
                                        else
                                        {
                                            stringBuilder = new StringBuilder();
                                            stringBuilder.Append(LanguageManager.GetString("Combat_YourWeaponAssaultedMonsterForXDamage"));
                                            stringBuilder.Replace("%WEAPON_NAME%", axeString);
                                            stringBuilder.Replace("%MONSTER_NAME%", monsterString);
                                            stringBuilder.Replace("%NUMBER%", newDamageAmount.ToString());
                                            stringBuilder.ReplaceGermanYourForWeapon(this);
                                            combatLog.AddEntryWithTextures(stringBuilder.ToString(), combatLog.spikedClubTexture, combatLog.spikedClubTexture,
                                                    combatLog.GetTextureFromEntityType(monster.GetEntityType(), CombatLog.TextureType_Left));
                                            // Records weapon, victim and damage on the new event
                                            // so the next hit can merge into it.
                                            lastEvent = combatLog.GetLastEvent();
                                            lastEvent.weaponName = gameObject.name;
                                            lastEvent.victimName = monster.gameObject.name;
                                            lastEvent.damageDealt = newDamageAmount;
                                        }

                                        hero.passives.GiveHealthOnHit();
                                        hero.stats.damageDealt += newDamageAmount;
                                        // Health fraction before this hit's damage; it drives the
                                        // pitch, the knockback and the bonus damage.
                                        float healthFrac = monster.health * 1f / monster.maxHealth;
                                        // Pitch rises as health drops: 0.8 at full health, 1.2 at
                                        // zero.
                                        dealDamageSound.pitch = Mathf.Lerp(1.2f, 0.8f, healthFrac);
                                        hero.ui.vm.PlaySoundEffect(dealDamageSound);
                                        // Damps the monster's velocity to a tenth before the
                                        // pushes, so its previous motion barely carries over.
                                        monster.gameObject.GetComponent<Rigidbody2D>().velocity *= 0.1f;
                                        monster.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(knockbackAmount, UnityEngine.Random.Range(100.0f, 120.0f)));
                                        // Impulse falls as health rises, from maxKnockbackAmount
                                        // at zero health to a quarter of it at full health; e.g.
                                        // max 20 at half health gives 12.5. The hero's horizontal
                                        // velocity is added to the sideways part.
                                        float knockbackPower = Mathf.Lerp(maxKnockbackAmount, maxKnockbackAmount * 0.25f, healthFrac);

                                        float knockbackDirection = knockbackPower;

                                        var scale2 = hero.transform.localScale;
                                        if (scale2.x < 0) { knockbackDirection = -knockbackPower; }
                                        monster.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(knockbackDirection + hero.GetComponent<Rigidbody2D>().velocity.x, knockbackPower), ForceMode2D.Impulse);

                                        // For this monster type the current Rigidbody2D velocity
                                        // is reversed after the knockback calls.
                                        if (monster.GetComponent(typeof(Zaerie)) != null)
                                        {
                                            monster.GetComponent<Rigidbody2D>().velocity = -monster.GetComponent<Rigidbody2D>().velocity;
                                        }

                                        // Bonus damage grows as health falls, from 0 at full
                                        // health toward half the hit at zero; e.g. a hit of 10 at
                                        // half health gives SmoothStep 2.5, which RoundToInt
                                        // rounds half-to-even to 2.
                                        int additionalAndRoundedDamage = Mathf.RoundToInt(Mathf.SmoothStep(newDamageAmount * 0.5f, 0, healthFrac));
                                        if (additionalAndRoundedDamage > 0)
                                        {
                                            FloatingText.CreateFloatingText(textSpawnPoint,
                                                    FloatingText.FormatDamageForText(additionalAndRoundedDamage), Color.white,
                                                    (int)(!isCrit
                                                            ? FloatingText.DamageDealtFontSize - 2
                                                            : FloatingText.DamageDealtFontSize * 1.25f - 2f), hero);
                                        }
                                        // Stronger vibration when base plus bonus damage should
                                        // kill, judged from health before the hit.
                                        if (monster.health - newDamageAmount + additionalAndRoundedDamage <= 0)
                                        {
                                            Vibrate(hero);
                                        }
                                        hero.vibrator.AddVibration(0.3f, 0.1f);
                                        // One damage call carries both the base amount and the
                                        // bonus.
                                        monster.DealDamage(
                                                newDamageAmount + additionalAndRoundedDamage, DamageImpactType.Melee,
                                                gameObject, isCrit, hero);
                                        // Shrine effect objects on this weapon add icicles or a
                                        // fire damage-over-time sized to the full damage.
                                        if (coldEffect.activeSelf)
                                        {
                                            monster.ActivateIcicles();
                                        }
                                        if (fireEffect.activeSelf)
                                        {
                                            monster.ApplyFireDot(newDamageAmount + additionalAndRoundedDamage, hero);
                                        }
                                        // Blood particles only when the setting allows them.
                                        if (SettingsManager.Global.savedSettings.allowBlood)
                                        {
                                            hero.ui.spikedClubExplosionParticles.transform.position = hitPosition2;
                                            hero.ui.spikedClubExplosionParticles.Emit(25);
                                        }

                                        //Damage the box colliders on the monster
                                        if (monster != null && monster.health > 0)
                                        {
                                            // Only monsters that survived the hit get a
                                            // box-collider material picked by remaining health in
                                            // tenths: at or below 0.1 uses index 9, each higher
                                            // tenth one index lower, down to index 0 just below
                                            // full; at exactly full health the material is left
                                            // unchanged. E.g. 0.35 uses index 6.
                                            BoxCollider2D boxCollider = (BoxCollider2D)monster.GetComponent(typeof(BoxCollider2D));
                                            if (boxCollider != null)
                                            {
                                                healthFrac = monster.health * 1f / monster.maxHealth;
                                                if (healthFrac <= 0.1f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[9];
                                                }
                                                else if (healthFrac <= 0.2f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[8];
                                                }
                                                else if (healthFrac <= 0.3f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[7];
                                                }
                                                else if (healthFrac <= 0.4f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[6];
                                                }
                                                else if (healthFrac <= 0.5f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[5];
                                                }
                                                else if (healthFrac <= 0.6f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[4];
                                                }
                                                else if (healthFrac <= 0.7f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[3];
                                                }
                                                else if (healthFrac <= 0.8f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[2];
                                                }
                                                else if (healthFrac <= 0.9f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[1];
                                                }
                                                else if (healthFrac < 1f)
                                                {
                                                    boxCollider.sharedMaterial = physicsMaterials[0];
                                                }
                                            }
                                        }

                                        // Marks the monster as hit for the rest of this swing.
                                        creaturesAttacked.Add(monster);

                                        break;
                                    case "Block":
                                        // Solid objects count only for the small circle; the last
                                        // one found is kept for the recoil after the loop.
                                        if (circleCollider2D == smallCircle)
                                        {
                                            foundSmallCircleCollider = true;
                                            smallCircleObject = collider.gameObject;
                                        }
                                        break;
                                    case "Pinwheel":
                                        if (circleCollider2D == smallCircle)
                                        {
                                            foundSmallCircleCollider = true;
                                            smallCircleObject = collider.gameObject;
                                        }
                                        break;
                                    case "Spikes":
                                        if (circleCollider2D == smallCircle)
                                        {
                                            foundSmallCircleCollider = true;
                                            smallCircleObject = collider.gameObject;
                                            // Builds the deflect line; it is logged at the end of
                                            // the loop only if it differs from the latest entry,
                                            // so repeated frames of contact add it once.
                                            string spikeTrapString = CombatLog.FormatStringWithColorTag(
                                                    LanguageManager.GetString("Trap_SpikeTrap"), EntityType.SpikeTrap);
                                            stringBuilder = new StringBuilder();
                                            stringBuilder.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffASpikeTrap"));
                                            stringBuilder.Replace("%WEAPON_NAME%", axeString);
                                            stringBuilder.Replace("%SPIKE_TRAP%", spikeTrapString);
                                            stringBuilder.ReplaceGermanYourForWeapon(this);
                                            lastEntry = stringBuilder.ToString();
                                        }
                                        break;
                                    case "BossBody":
                                        BossBody bossBody = collider.gameObject.GetComponent<BossBody>();
                                        // Deduplicates on the owning boss, so several body parts
                                        // of one boss take damage only once per swing.
                                        if (!creaturesAttacked.Contains(bossBody.boss))
                                        {
                                            creaturesAttacked.Add(bossBody.boss);
                                            string bossString = CombatLog.FormatStringWithColorTag(
                                                    bossBody.boss.gameObject.name, EntityType.Null);
                                            stringBuilder = new StringBuilder();
                                            stringBuilder.Append(LanguageManager.GetString("Combat_YourWeaponAssaultedMonsterForXDamage"));
                                            stringBuilder.Replace("%WEAPON_NAME%", axeString);
                                            stringBuilder.Replace("%MONSTER_NAME%", bossString);
                                            stringBuilder.Replace("%NUMBER%", newDamageAmount.ToString());
                                            stringBuilder.ReplaceGermanYourForWeapon(this);
                                            combatLog.AddEntryWithTextures(stringBuilder.ToString(),
                                                    combatLog.axeTexture, combatLog.axeTexture, null);
                                            hero.passives.GiveHealthOnHit();
                                            hero.stats.damageDealt += newDamageAmount;
                                            // Stronger vibration when this hit should kill, judged
                                            // from health before damage.
                                            if (bossBody.boss.health - newDamageAmount <= 0)
                                            {
                                                Vibrate(hero);
                                            }
                                            hero.vibrator.AddVibration(0.3f, 0.1f);
                                            bossBody.DealDamageAndStuff(newDamageAmount, hitPosition2, true, isCrit);
                                        }
                                        break;
                                }

                                // Non-empty only when a spike trap set it for this collider.
                                if (lastEntry.Length > 0)
                                {
                                    if (hero.ui.combatLog.GetLastEntry() != lastEntry)
                                    {
                                        combatLog.AddEntryWithTextures(lastEntry, combatLog.spikedClubTexture,
                                                combatLog.spikedClubTexture, lastEntryFrom);
                                    }
                                }
                            }
                        }
                    
                        // Counts circles tested this frame; on frames other than the release frame
                        // the loop stops after the second circle.
                        attackCountdown += 1;
                        if (mouseUpThisFrame)
                        {
                            if (attackCountdown == 2) 
                            {
                                break; //circles for loop
                            }
                        }
                    }

                    // Recoil only when the small circle touched something solid and no creature
                    // has been hit yet this swing; MeleeWeaponHitSomethingSolid itself acts only
                    // once until the release clears its flag.
                    if (foundSmallCircleCollider && creaturesAttacked.Count == 0)
                    {
                        base.MeleeWeaponHitSomethingSolid(hero);
                        // Objects are told apart by name; the cage gets a push three times the
                        // sideways knockback, applied at the hit midpoint.
                        if (smallCircleObject.name == "TheCage")
                        {
                            smallCircleObject.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(knockbackAmount * 3.0f, UnityEngine.Random.Range(200.0f, 220.0f)), hitPosition2);
                            stringBuilder = new StringBuilder();
                            stringBuilder.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffTheCage"));
                            stringBuilder.Replace("%WEAPON_NAME%", axeString);
                            stringBuilder.ReplaceGermanYourForWeapon(this);
                            lastEntry = stringBuilder.ToString();
                            hero.ui.combatLog.AddEntryWithTextures(lastEntry, hero.ui.combatLog.spikedClubTexture, null, null);
                            
                        }
                        else if (smallCircleObject.name == "WallBlock(Clone)")
                        {
                            stringBuilder = new StringBuilder();
                            stringBuilder.Append(LanguageManager.GetString("Combat_YourWeaponDeflectedOffAWall"));
                            stringBuilder.Replace("%WEAPON_NAME%", axeString);
                            stringBuilder.ReplaceGermanYourForWeapon(this);
                            lastEntry = stringBuilder.ToString();
                            lastEntryFrom = combatLog.wallTexture;
                            hero.ui.combatLog.AddEntryWithTextures(lastEntry, hero.ui.combatLog.spikedClubTexture, null, null);
                        }
                    }
                }
            }
            else if (!hero.isFlinching)
            {
                // Reached whenever input cannot be read and the hero is not flinching, so the rest
                // pose is reapplied on each such frame.
                ResetHeroArmPositions();
            }
        }
    }

    //----------------------------------------
    // ResetHeroArmPositions
    //----------------------------------------
    public override void ResetHeroArmPositions()
    {
        // Clearing both flags ends the hit test and blocks the release branch until the next
        // press.
        clubIsUp = false;
        clubIsInFront = false;
        // Rest pose; it also restores the club's 0.25 scale, which the overlap radius depends on.
        var euler = hero.rightArm.transform.localEulerAngles;
        euler.z = 349.4482f;
        hero.rightArm.transform.localEulerAngles = euler;
        var euler2 = hero.leftArm.transform.localEulerAngles;
        euler2.z = 8.91033f;
        hero.leftArm.transform.localEulerAngles = euler2;
        var euler3 = transform.localEulerAngles;
        euler3.z = 271.0154f;
        transform.localEulerAngles = euler3;
        var scale = hero.leftArm.transform.localScale;
        scale.y = 1;
        hero.leftArm.transform.localScale = scale;
        var scale2 = hero.rightArm.transform.localScale;
        scale2.y = 1;
        hero.rightArm.transform.localScale = scale2;
        transform.localScale = new Vector3(.25F, .25F, 1);
        transform.localPosition = new Vector3(-.141f, -.592f, 0);
    }
	
    //--------------------
    // Init
    //--------------------
    public override void Init(Hero newHero)
    {
        hero = newHero;
        // The hero has to be assigned first because the reset reads its arms.
        ResetHeroArmPositions();
        // Activates the club if it is inactive.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }
}
