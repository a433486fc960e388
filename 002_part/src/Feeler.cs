/*
 * A flying monster drifts around at random until a hero comes into view, then fires a tongue that
 * damages the hero and can drag them back. Update runs a four-state machine. Wandering picks
 * directions with circle and ray casts. ExtendingTongue stretches the tongue on a SmoothStepHelper
 * timer and may catch on a raised shield. TongueIsLatched holds until a release condition is met,
 * and RetractingTongue shrinks the tongue back, hauling the hero along when this Feeler is their
 * feelerPullingHero. Wing rotation and rigidbody gravity scale swing on their own timers, which
 * Start creates before Update can read them; the hero's feelers list and feelerPullingHero are
 * shared state cleared on detach, disable and destroy.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Normal order is Wandering, ExtendingTongue, then TongueIsLatched or straight to
/// RetractingTongue, and back to Wandering; OnDisable also forces Wandering.
/// </summary>
public enum FeelerState { Wandering, ExtendingTongue, TongueIsLatched, RetractingTongue }
/// <summary>
/// Half-cycles of the flap; GoingDown only turns back to GoingUp while flap is true, so clearing
/// flap leaves the wings resting down.
/// </summary>
public enum FeelerWingState { GoingUp, GoingDown }
/// <summary>
/// Half-cycles of the gravity-scale swing between gravityMin and gravityMax.
/// </summary>
public enum FeelerGravityState { GoingUp, GoingDown }

public class Feeler : MonoBehaviour {

	[HideInInspector]
	public RaycastHit2D[] movementHits = new RaycastHit2D[20];
	[HideInInspector]
	public RaycastHit2D[] movementHitsFromLinecast = new RaycastHit2D[20];
	private RaycastHit2D[] hits = new RaycastHit2D[40]; // for all raycast purposes

	public GameObject tongue;
	/// <summary>
	/// Converts world distance into tongue localScale.x; with 0.5, a 4-unit reach gives a scale of
	/// 2. GetTongueScalePerUnit reduces it for elites.
	/// </summary>
	public float tongueScalePerUnit;
	public SpriteRenderer tongueSpriteRenderer;

	public FeelerState state;
	public FeelerWingState wingState;
	public SmoothStepHelper sshWings;
	public float wingDuration;
	public float wingDurationFastAdjuster;
	/// <summary>
	/// Raised-wing rotation, captured in Start from the initial Z angle; flapping lerps between
	/// identity and this.
	/// </summary>
	public Quaternion rightWingQ;
	public Quaternion leftWingQ;
	public float rightWingInitialZRotation;
	public float leftWingInitialZRotation;
	public GameObject rightShoulder;
	public GameObject leftShoulder;

	public bool flap;
	public Hero hero;
	public Monster monster;
	public bool canSeeHero;
	public float timeLastSawHero; // so the Feeler can stay still for a bit if it just lost track of the Hero. So it doesn't float around too jaggedy.
	/// <summary>
	/// Candidate directions. Only their normalized form is used for the casts, but the raw vector
	/// is what gets stored in movementDirection.
	/// </summary>
	public List<Vector2> checks;
	/// <summary>
	/// Zero means no direction chosen yet; Update zeroes single components when an axis is blocked.
	/// </summary>
	public Vector2 movementDirection;
	public float movementDistanceCheckDistance;
	public float movementCheckRadius;
	public SmoothStepHelper sshTongue;
	public float tongueDuration;
	public Vector2 tongueTargetPosition;
	public Rigidbody2D thisRigidbody;
	public FeelerGravityState gravityState;
	public SmoothStepHelper sshGravity;
	public float gravityDuration;
	public float gravityMin;
	public float gravityMax;
	public static string fontColor = "#6f0050";

	public float tongueExtendExclaimDelay;
	public AudioSource tongueExtendSound;
	public AudioSource tongueLatchSound;
	public AudioSource tongueRetractSound;
	public bool needToEmitTongueSpit;
	/// <summary>
	/// Start of the tongue cooldown; set in OnEnable and when a retraction finishes.
	/// </summary>
	public float timeTongueReturned;
	public float cooldownDuration;
	public GameObject tongueTip;
	public GameObject shieldTipPoint;
	public bool tongueIsLatchedToShield;
	public GameObject tongueTargetPoint; // an empty object to serve as the point where we attach the tongue, since it can move around while the Hero is swinging.

	public float pullingHeroDurationMultiplier; // for when the feeler swallows a Hero, we lengthen the duration of tongue stuff so it starts off slowly

	public float neckOrigYLocalPosition;
	public float neckHeightOffset;
	public float maxExtraDuration;

	public AudioSource constrictSound;
	public float timeLastCollisionEntered;

	/// <summary>
	/// Each instance waits an extra random 0 to maxExtraDuration before its first tongue. The
	/// neck's resting height is captured here as the base for neckHeightOffset.
	/// </summary>
	public void Start() {
		tongueExtendExclaimDelay += UnityEngine.Random.Range(0f, maxExtraDuration);

		neckOrigYLocalPosition = monster.neck.transform.localPosition.y;

		state = FeelerState.Wandering;

		wingState = FeelerWingState.GoingUp;
		rightShoulder.transform.localEulerAngles = new Vector3(0, 0, rightWingInitialZRotation);
		rightWingQ = rightShoulder.transform.localRotation;
		leftShoulder.transform.localEulerAngles = new Vector3(0, 0, leftWingInitialZRotation);
		leftWingQ = leftShoulder.transform.localRotation;
		sshWings = SmoothStepHelper.CreateWithDuration(wingDuration);

		gravityState = FeelerGravityState.GoingUp;
		sshGravity = SmoothStepHelper.CreateWithDuration(gravityDuration);
	}

	/// <summary>
	/// Health scales with player count: stats.health 30 with 2 heroes gives 60. The room's
	/// feelerCount is incremented once per call.
	/// </summary>
	public void Init(Hero newHero) {
		name = LanguageManager.GetString("Character_Feeler");

		hero = newHero;
		MonsterStats stats = hero.levelCreator.feelerStats;
		monster.baseDamage = stats.damage;
		monster.maxHealth = stats.health * hero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
		hero.levelCreator.currentLevelContainer.GetComponent<LevelCreatorRoom>().feelerCount++;
	}

	void OnBecameVisible() { // removes the monsterAlwaysFacesHero when the Feeler becomes visible. Otherwise it makes crazy jagged movements. (?!?)
		canSeeHero = false;
		GetComponent<MonsterAlwaysFacesHero>().enabled = false;
	}

	/// <summary>
	/// Resetting the cooldown stops the tongue from firing the moment the Feeler is enabled. If
	/// Init never ran, it falls back to Hero.GetHero.
	/// </summary>
	public void OnEnable() {
		timeTongueReturned = Time.time;
		if (hero == null) {
			hero = Hero.GetHero();
			monster.hero = hero;
		}
		ScaleTongueAsIdle();
	}

	/// <summary>
	/// Returns true only when a direction was set. It acts only while wandering, unable to see the
	/// hero, and not mid-flip. Each check vector is circle-cast and then ray-cast, and a hit on any
	/// other object rejects it. If nothing is free and there is no current direction, it picks a
	/// random diagonal. If nothing is free but a direction exists, it keeps that direction and
	/// returns false. Velocity is zeroed whenever this path runs.
	/// </summary>
	public bool AssignNewMovementDirection() {
		if (state == FeelerState.Wandering && !canSeeHero) {
			if (!GetComponent<ObjectIsFlipping>().enabled) {
				List<Vector2> potentialDestinations = new List<Vector2>();
				for (int i = 0; i < checks.Count; i++) {
					Vector2 c = checks[i];
					bool hitSomething = false;
					int numHits = Physics2D.CircleCastNonAlloc(transform.position, movementCheckRadius, c.normalized, movementHits, movementDistanceCheckDistance, 1);
					for (int j = 0; j < numHits; j++) {
						RaycastHit2D hit = movementHits[j];
						// Hits on the Feeler's own collider are ignored.
						if (hit && hit.collider.gameObject != gameObject) {
							hitSomething = true;
							break;
						}
					}

					if (!hitSomething) { // do a linecast as well to make sure they don't stray too close to things
						int numLinecastHits = Physics2D.RaycastNonAlloc(transform.position, c.normalized, movementHitsFromLinecast, movementDistanceCheckDistance, 1);
						for (int j = 0; j < numLinecastHits; j++) {
							RaycastHit2D hit = movementHitsFromLinecast[j];
							if (hit && hit.collider.gameObject != gameObject) {
								hitSomething = true;
								break;
							}
						}
					}
					if (!hitSomething) {
						potentialDestinations.Add(c);
					}
				}

				thisRigidbody.velocity = Vector2.zero;

				// True when no direction is currently set, which allows the random fallback below.
				bool addedOwnDirection = movementDirection == Vector2.zero;

				if (potentialDestinations.Count > 0 || addedOwnDirection) {
					if (potentialDestinations.Count > 0) {
						movementDirection = potentialDestinations[UnityEngine.Random.Range(0, potentialDestinations.Count)];
					}
					else if (addedOwnDirection) {
						// Two coin flips pick the signs; for example 0 then 1 gives (2, -2).
						float xAmount = -2;
						if (UnityEngine.Random.Range(0, 2) == 0) {
							xAmount = 2;
						}
						float yAmount = -2;
						if (UnityEngine.Random.Range(0, 2) == 0) {
							yAmount = 2;
						}
						movementDirection = new Vector2(xAmount, yAmount);
					}
					// Turns the body to face the new heading.
					GetComponent<ObjectIsFlipping>().FlipTowardsX(transform.position.x + movementDirection.x);
					return true;
				}
			}
		}

		return false;
	}

	public void OnCollisionEnter2D(Collision2D coll) {
		ProcessCollision(coll);
	}

	public void OnCollisionStay2D(Collision2D coll) {
		ProcessCollision(coll);
	}

	/// <summary>
	/// Runs on both enter and stay. While wandering, it re-picks a direction at most every 0.25 s
	/// and only after the tongue cooldown. While retracting, touching the hero being pulled
	/// releases them early.
	/// </summary>
	private void ProcessCollision(Collision2D coll) {
		if (state == FeelerState.Wandering) {
			if (Time.time >= timeLastCollisionEntered + 0.25f) { // this is here because if a Feeler bumps into something while going down during hovering animation, it gets crazy boosted and it looks goofy. So just prevent it for now.
				timeLastCollisionEntered = Time.time;
				if (Time.time >= timeTongueReturned + cooldownDuration) {
					AssignNewMovementDirection();
				}
			}
		}
		else if (state == FeelerState.RetractingTongue) {
			Hero heroHit = coll.gameObject.GetComponent<Hero>();
			if (heroHit != null) {
				if (heroHit.feelerPullingHero != null && heroHit.feelerPullingHero == this) {
					DetachHero();
				}
			}
		}
	}

	/// <summary>
	/// Resting pose: a near-zero length of 0.02 at a fixed -54 degree angle.
	/// </summary>
	public void ScaleTongueAsIdle() {
		Vector3 temp = tongue.transform.localScale;
		temp.x = 0.02f;
		tongue.transform.localScale = temp;
		Vector3 tempA = tongue.transform.localEulerAngles;
		tempA.z = -54;
		tongue.transform.localEulerAngles = tempA;
	}
	
	/// <summary>
	/// Non-negative localScale.x means facing right. Example: Feeler at x 3.5 with scale -1 and x =
	/// 3 gives true. The caller truncates to int, so a hero at 3.9 is tested as 3.
	/// </summary>
	public bool IsFacingX(int x) {
		if ((x >= transform.position.x && transform.localScale.x >= 0) || (x < transform.position.x && transform.localScale.x < 0)) {
			return true;
		}
		return false;
	}

	public void Update() {
		// A stunned Feeler freezes completely, wings and gravity swing included.
		if (monster.monsterIsStunned.isStunned) {
			return;
		}

		bool onCamera = false;
		// All sighting and targeting runs only while the tongue sprite is rendered; otherwise
		// canSeeHero keeps its last value.
		if (tongueSpriteRenderer.isVisible) {
			Vector2 posOnScreen = Camera.main.WorldToScreenPoint(transform.position);
			float screenCheck = 0.11f;
			// Counts as on camera only inside an inner box with 11% margins; on a 1920-wide
			// screen, x must lie between 211.2 and 1708.8.
			if (posOnScreen.x >= Screen.width * screenCheck && posOnScreen.x <= Screen.width * (1 - screenCheck) && posOnScreen.y >= Screen.height * screenCheck && posOnScreen.y <= Screen.height * (1 - screenCheck)) {
				onCamera = true;
			}

			if (thisRigidbody.velocity != Vector2.zero) {
				// Eases leftover velocity toward zero by a factor of 10 times deltaTime each
				// frame.
				thisRigidbody.velocity = Vector2.Lerp(thisRigidbody.velocity, Vector2.zero, 10 * Time.deltaTime);
			}

			// With several heroes, a wandering Feeler retargets the closest living hero that is in
			// view, measured from the tongue base to their belly button.
			if (hero.ui.gameInfo.heroes.Count > 1) {
				if (state == FeelerState.Wandering || hero == null) {
					Hero closestHero = null;
					float distance = 0f;
					for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++) {
						Hero heroAtIndex = hero.ui.gameInfo.heroes[i];
						if (heroAtIndex.isAlive && heroAtIndex.IsInViewFromPosition(tongue.transform.position)) {
							float distanceFromTongue = Vector2.Distance(heroAtIndex.bellyButtonPoint.transform.position, tongue.transform.position);
							// A distance of 0 means no candidate yet, so the first visible hero is
							// always taken.
							if (distance == 0 || distanceFromTongue < distance) {
								closestHero = heroAtIndex;
								distance = distanceFromTongue;
							}
						}
					}
					if (closestHero != null && hero != closestHero) {
						hero = closestHero;
						monster.hero = hero;
					}
				}
			}

			bool isVisible = onCamera && hero.IsInViewFromPosition(tongue.transform.position);

			if (isVisible) {
				timeLastSawHero = Time.time;
			}

			// First frame of sight: exclaim, start the tongue-delay clock through
			// timeLastExclaimed, raise the neck and turn on hero-facing.
			if (isVisible && !canSeeHero) {
				canSeeHero = true;
				monster.Exclaim();
				monster.timeLastExclaimed = Time.time;
				Vector3 tempN = monster.neck.transform.localPosition;
				tempN.y = neckOrigYLocalPosition + neckHeightOffset;
				monster.neck.transform.localPosition = tempN;
				GetComponent<MonsterAlwaysFacesHero>().enabled = true;
			}
			else if (!isVisible && canSeeHero) {
				canSeeHero = false;
				GetComponent<MonsterAlwaysFacesHero>().enabled = false;
			}
			else if (!isVisible && !canSeeHero && timeLastSawHero > 0 && Time.time >= timeLastSawHero + 1.5f && movementDirection == Vector2.zero && state == FeelerState.Wandering) { // reboot feelers that are confused back to normal
				Vector3 tempN = monster.neck.transform.localPosition;
				tempN.y = neckOrigYLocalPosition;
				monster.neck.transform.localPosition = tempN;
				AssignNewMovementDirection();
			}
		}

		float distanceFromTongueToHero = 0;
		if (state == FeelerState.Wandering) {
			// Icicles double the cooldown, so 2 s becomes 4 s.
			if (Time.time >= timeTongueReturned + (!monster.iciclesAreActive ? cooldownDuration : cooldownDuration * 2)) {
				if (tongueSpriteRenderer.isVisible && canSeeHero && hero.isAlive) {
					if (IsFacingX((int)hero.bellyButtonPoint.transform.position.x) && !hero.ui.cutsceneBlackBars.activeSelf) {
						if (Time.time >= monster.timeLastExclaimed + tongueExtendExclaimDelay) { // must have been in view of the Hero this amount of time
							// The tongue fires only when every hit is the Feeler's own collider or
							// there are none; otherwise the exclaim time is reset, which restarts
							// the delay.
							RaycastHit2D[] hitsTongue = Physics2D.LinecastAll(tongue.transform.position, hero.bellyButtonPoint.transform.position, 257); // see if anything is blocking its tongue's way
							bool anyBlock = true;
							for (int j = 0; j < hitsTongue.Length; j++) {
								RaycastHit2D hit = hitsTongue[j];
								if (hit.collider.gameObject != gameObject) {
									anyBlock = false;
									break;
								}
							}
							if (anyBlock) {
								sshTongue = SmoothStepHelper.CreateWithDuration(!monster.iciclesAreActive ? tongueDuration : tongueDuration * 2);
								state = FeelerState.ExtendingTongue;
								hero.ui.vm.PlaySoundEffect(tongueExtendSound);
								// Consumed once by the next StretchTongueToPosition call.
								needToEmitTongueSpit = true;
							}
							else {
								monster.timeLastExclaimed = Time.time;
							}
						}
					}
				}
				else if (Time.time >= timeLastSawHero + 1.5f) { // if it cant see the hero, just randomly float around, but if the Hero comes back into view watch out
					if (movementDirection == Vector2.zero) {
						AssignNewMovementDirection();
					}

					// Reduces to straight up or down. The vertical and horizontal axes are probed
					// separately, so a blocked axis is zeroed while the other keeps moving: (2,
					// -2) over a floor becomes (2, 0).
					Vector3 dir = ((transform.position + new Vector3(0, movementDirection.y * 0.5f)) - transform.position).normalized;
					int numHits = Physics2D.CircleCastNonAlloc(transform.position, movementCheckRadius, dir, hits, movementDistanceCheckDistance, 257);
					for (int j = 0; j < numHits; j++) {
						RaycastHit2D hit = hits[j];
						if (hit.collider.gameObject != gameObject) {
							movementDirection.y = 0;
							break;
						}
					}

					numHits = Physics2D.CircleCastNonAlloc(transform.position, movementCheckRadius, ((transform.position + new Vector3(movementDirection.x * 0.5f, 0)) - transform.position).normalized, hits, movementDistanceCheckDistance, 257);
					for (int j = 0; j < numHits; j++) {
						RaycastHit2D hit = hits[j];
						if (hit.collider.gameObject != gameObject) {
							movementDirection.x = 0;
							break;
						}
					}

					// With both axes blocked it re-picks. If that fails the direction stays zero
					// and MoveTowards below does not move the Feeler.
					if (movementDirection == Vector2.zero) {
						AssignNewMovementDirection();
					}

					// Moves toward position plus direction at baseMoveSpeed per second, halved
					// with icicles. MoveTowards never overshoots, so a short direction vector also
					// limits the step.
					transform.position = Vector2.MoveTowards(transform.position, transform.position + (Vector3)movementDirection, (!monster.iciclesAreActive ? monster.baseMoveSpeed : monster.baseMoveSpeed * 0.5f) * Time.deltaTime);
				}
			}
		}
		else if (state == FeelerState.ExtendingTongue) {
			// Re-aims every frame because the hero keeps moving while the tongue grows.
			StretchTongueToPosition(hero.bellyButtonPoint.transform.position);
			if (hero.shield.IsRaised()) {
				hero.shield.shieldCollider.UpdatePosition();
				// The shield only counts when hero and Feeler localScale signs differ, meaning
				// they face each other.
				if ((hero.transform.localScale.x >= 0 && transform.localScale.x < 0) || (hero.transform.localScale.x < 0 && transform.localScale.x >= 0)) {
					if (Physics2D.OverlapPoint(shieldTipPoint.transform.position, 1048576) != null) {
						// Parenting the target point to the hero makes the latch point follow the
						// hero from then on.
						tongueTargetPoint.transform.parent = hero.transform;
						tongueTargetPoint.transform.position = tongueTip.transform.position;
						tongueIsLatchedToShield = true;
						hero.shield.HitShield(tongueTip.transform.position);
						hero.stats.shieldBlocks++;
						hero.shield.Vibrate();

						StringBuilder sb = new StringBuilder();
						sb.Append(LanguageManager.GetString("Combat_YourShieldBlockedFeelerTongue"));
						sb.Replace("%SHIELD_COLOR%", "<color=" + Shield.fontColor + ">");
						sb.Replace("%FEELER_COLOR%", "<color=" + fontColor + ">");
						sb.Replace("%COLOR_OFF%", "</color>");
						FloatingText.CreateFloatingText(tongueTip.transform.position, LanguageManager.GetString("Combat_Blocked"), Color.white, FloatingText.BlockedFontSize, hero);
						hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), hero.ui.combatLog.shieldTexture, null, null); 
					}
				}
			}
			// Fully extended or caught on the shield: it latches if the hero can take damage,
			// otherwise it retracts at once.
			if (sshTongue.IsDone() || tongueIsLatchedToShield) {
				if (hero.isAlive && hero.CanTakeDamage()) {
					hero.feelers.Add(this);
					state = FeelerState.TongueIsLatched;
				}
				else {
					state = FeelerState.RetractingTongue;
					if (tongueIsLatchedToShield) {
						tongueTargetPoint.transform.parent = null;
						tongueTargetPosition = tongueTargetPoint.transform.position;
					}
					else {
						tongueTargetPosition = hero.bellyButtonPoint.transform.position;
					}
					sshTongue = SmoothStepHelper.CreateWithDuration(!monster.iciclesAreActive ? tongueDuration : tongueDuration * 2);
					hero.ui.vm.PlaySoundEffect(tongueRetractSound);
				}
				// The latch sound plays in both branches; damage and blood only when the tongue is
				// not on the shield.
				hero.ui.vm.PlaySoundEffect(tongueLatchSound);
				if (!tongueIsLatchedToShield) {
					hero.ui.EmitBloodSplashAtPosition(hero.transform.position);
					if (hero.CanTakeDamage()) {
						int tongueDamage = hero.DealDamage(monster.baseDamage, ElementType.Physical);
						FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, FloatingText.FormatDamageForText(tongueDamage), Color.white, FloatingText.HeroTookDamageFontSize, hero);
						hero.ui.prefabMaster.CreateBloodSplat(hero.bellyButtonPoint.transform.position);

						StringBuilder sb = new StringBuilder();
						sb.Append(LanguageManager.GetString("Combat_FeelerTongueLickedYouForXDamage"));
						sb.Replace("%COLOR_ON%", "<color=" + fontColor + ">");
						sb.Replace("%COLOR_OFF%", "</color>");
						sb.Replace("%NUMBER%", tongueDamage.ToString());
						hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(sb.ToString()), hero.ui.combatLog.feelerTexture, null, null); 
					}
				}
				// The shield flag survives into TongueIsLatched and is cleared only when
				// retracting from here.
				if (state == FeelerState.RetractingTongue) {
					tongueIsLatchedToShield = false;
				}
			}
		}
		else if (state == FeelerState.TongueIsLatched) {
			if (tongueIsLatchedToShield) {
				StretchTongueToPosition(tongueTargetPoint.transform.position);
			}
			else {
				StretchTongueToPosition(hero.bellyButtonPoint.transform.position);
				// Setting this makes the release check below true in the same frame, so a body hit
				// goes straight to retracting with the hero in tow.
				hero.feelerPullingHero = this;
			}

			bool heroTooFar = false;
			// Too far means the target lies within 0.3 units of the tongue base or behind it:
			// facing right with the tongue at x 5, a target at x 5.2 counts.
			if (transform.localScale.x >= 0 && tongueTargetPoint.transform.position.x <= tongue.transform.position.x + 0.3f || transform.localScale.x < 0 && tongueTargetPoint.transform.position.x >= tongue.transform.position.x - 0.3f) { // if the hero is this much past the end of the tongue, retract the tongue
				heroTooFar = true;
			}

			// check for pinwheels; if the tongue hits one we need to retract the tongue immediately
			bool hitPinwheel = false;
			// The first pinwheel along the tongue line logs, sparks and bleeds, then forces a
			// retraction.
			RaycastHit2D[] results = Physics2D.LinecastAll(tongue.transform.position, tongueTargetPoint.transform.position, 1);
			if (results.Length > 0) {
				for (int i = 0; i < results.Length; i++) {
					RaycastHit2D hit = results[i];
					if (hit.collider != null) {
						if (hit.collider.gameObject != null) {
							if (hit.collider.gameObject.CompareTag("Pinwheel")) {
								Pinwheel pinwheelHit = hit.collider.GetComponent<Pinwheel>();
								string monsterName = CombatLog.FormatStringWithColorTag(gameObject.name, EntityType.Feeler);
								StringBuilder sb = new StringBuilder();
								sb.Append(LanguageManager.GetString("Combat_PinwheelStruckMonsterNameTongue"));
								sb.Replace("%COLOR_ON%", "<color=" + Pinwheel.fontColor + ">");
								sb.Replace("%COLOR_OFF%", "</color>");
								sb.Replace("%MONSTER_NAME%", monsterName);
								hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), hero.ui.combatLog.pinwheelTexture, null, null);
								pinwheelHit.PlayHitSound();
								Vector3 pos = (Vector3)hit.point;
								pinwheelHit.EmitSparks(pos);
								hero.ui.EmitBloodSplashAtPosition(pos);
								hero.ui.prefabMaster.CreateBloodSplat(pos);
								hitPinwheel = true;
								break;
							}
						}
					}
				}
			}

			if (!canSeeHero || (tongueIsLatchedToShield && !hero.shield.IsRaised()) || hero.feelerPullingHero == this || heroTooFar || hitPinwheel) {
				state = FeelerState.RetractingTongue;
				if (tongueIsLatchedToShield) {
					tongueTargetPoint.transform.parent = null;
					tongueTargetPosition = tongueTargetPoint.transform.position;
				}
				else {
					tongueTargetPosition = hero.bellyButtonPoint.transform.position;
				}
				tongueIsLatchedToShield = false;
				// A pulled hero stretches the retraction: tongueDuration 0.5 with multiplier 3
				// gives 1.5 s, or 3 s with icicles.
				float duration = hero.feelerPullingHero != null && hero.feelerPullingHero == this ? tongueDuration * pullingHeroDurationMultiplier : tongueDuration;
				sshTongue = SmoothStepHelper.CreateWithDuration(!monster.iciclesAreActive ? duration : duration * 2);
				hero.ui.vm.PlaySoundEffect(tongueRetractSound);
			}
		}
		else if (state == FeelerState.RetractingTongue) {
			bool stillHasHero = hero.feelerPullingHero != null && hero.feelerPullingHero == this ? true : false;
			// Distance is measured to tongueTargetPosition, which was fixed when retraction began,
			// and the scale eases from that full length down to 0.
			distanceFromTongueToHero = Vector2.Distance(tongue.transform.position, tongueTargetPosition);
			Vector3 tempTongueScale = tongue.transform.localScale;
			tempTongueScale.x = Mathf.SmoothStep(distanceFromTongueToHero * GetTongueScalePerUnit(), 0, sshTongue.GetPercentage());
			tongue.transform.localScale = tempTongueScale;
			if (stillHasHero) {
				// The pulled hero is placed at the tongue tip each frame, so they ride it in.
				hero.transform.position = tongueTip.transform.position;
			}
			else {
				// List.Remove on an absent entry does nothing, so repeating this each frame is
				// harmless.
				hero.feelers.Remove(this);
			}

			// When done: release the hero, rest the tongue, start the cooldown and resume
			// wandering.
			if (sshTongue.IsDone()) {
				if (stillHasHero) {
					DetachHero();
				}
				ScaleTongueAsIdle();
				timeTongueReturned = Time.time;
				state = FeelerState.Wandering;
			}
		}

		// Wings and gravity only animate while the body sprite is rendered.
		if (monster.spriteRenderer.isVisible) {
			float yAmountInterp = 0;
			float yDurationAmount = 0;

			switch (wingState) {
				case FeelerWingState.GoingUp:
					yAmountInterp = Mathf.SmoothStep(0f, 1f, sshWings.GetPercentage());
					rightShoulder.transform.localRotation = Quaternion.Lerp(Quaternion.identity, rightWingQ, yAmountInterp);
					leftShoulder.transform.localRotation = Quaternion.Lerp(Quaternion.identity, leftWingQ, yAmountInterp);
					if (sshWings.IsDone()) {
						wingState = FeelerWingState.GoingDown;
						// Seeing the hero speeds the flap: wingDuration 0.4 with adjuster 0.5
						// gives 0.2 s, doubled with icicles.
						yDurationAmount = !canSeeHero ? wingDuration : wingDuration * wingDurationFastAdjuster;
						sshWings = SmoothStepHelper.CreateWithDuration(!monster.iciclesAreActive ? yDurationAmount : yDurationAmount * 2);
					}
					break;
				case FeelerWingState.GoingDown:
					yAmountInterp = Mathf.SmoothStep(0f, 1f, sshWings.GetPercentage());
					rightShoulder.transform.localRotation = Quaternion.Lerp(rightWingQ, Quaternion.identity, yAmountInterp);
					leftShoulder.transform.localRotation = Quaternion.Lerp(leftWingQ, Quaternion.identity, yAmountInterp);
					if (sshWings.IsDone() && flap) {
						wingState = FeelerWingState.GoingUp;
						yDurationAmount = !canSeeHero ? wingDuration : wingDuration * wingDurationFastAdjuster;
						sshWings = SmoothStepHelper.CreateWithDuration(!monster.iciclesAreActive ? yDurationAmount : yDurationAmount * 2);
					}
					break;
			}

			switch (gravityState) {
				case FeelerGravityState.GoingUp:
					// Ramping gravity scale between the two limits produces the hovering bob.
					thisRigidbody.gravityScale = Mathf.SmoothStep(gravityMin, gravityMax, sshGravity.GetPercentage());
					if (sshGravity.IsDone()) {
						gravityState = FeelerGravityState.GoingDown;
						sshGravity = SmoothStepHelper.CreateWithDuration(!monster.iciclesAreActive ? gravityDuration : gravityDuration * 2);
					}
					break;
				case FeelerGravityState.GoingDown:
					thisRigidbody.gravityScale = Mathf.SmoothStep(gravityMax, gravityMin, sshGravity.GetPercentage());
					if (sshGravity.IsDone()) {
						gravityState = FeelerGravityState.GoingUp;
						sshGravity = SmoothStepHelper.CreateWithDuration(!monster.iciclesAreActive ? gravityDuration : gravityDuration * 2);
					}
					break;
			}
		}
	}

	public float GetTongueScalePerUnit() {
		// Elite factor: a base of 1.5 becomes 0.999.
		return !monster.isElite ? tongueScalePerUnit : tongueScalePerUnit * 0.666f; // elite feelers have longer tongues, but still move at regular speed, so we need to make their tongue move slower
	}

	/// <summary>
	/// Clears the pull link and list entry, and zeroes the hero's velocity so no leftover physics
	/// motion carries on after release.
	/// </summary>
	public void DetachHero() {
		hero.feelerPullingHero = null;
		hero.feelers.Remove(this);
		hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}

	/// <summary>
	/// Grows linearly with the timer: distance 4, 0.5 per unit and 50% progress give a scale of 1.
	/// </summary>
	public void StretchTongueToPosition(Vector2 pos) {
		float distance = Vector2.Distance(tongue.transform.position, pos);
		Vector3 tempTongueScale = tongue.transform.localScale;
		tempTongueScale.x = Mathf.Lerp(0, distance * GetTongueScalePerUnit(), sshTongue.GetPercentage());
		tongue.transform.localScale = tempTongueScale;

		MakeTongueLookAtPosition(pos);

		if (needToEmitTongueSpit) {
			needToEmitTongueSpit = false;
			// The spit particles are moved to the tongue base and aligned with it; for a
			// left-facing Feeler they are mirrored by Y 180 and a negated Z.
			hero.ui.feelerMouthParticles.transform.parent.position = tongue.transform.position;
			hero.ui.feelerMouthParticles.transform.parent.rotation = tongue.transform.rotation;
			if (transform.localScale.x < 0) {
				Vector3 temp = hero.ui.feelerMouthParticles.transform.parent.localEulerAngles;
				temp.y = 180;
				temp.z = temp.z * -1;
				hero.ui.feelerMouthParticles.transform.parent.localEulerAngles = temp;
			}
			hero.ui.feelerMouthParticles.Emit(10);
		}
	}

	/// <summary>
	/// LookAt turns the transform's forward axis to the target; the resulting x Euler angle is
	/// reused as a Z rotation, with its sign mirrored by facing.
	/// </summary>
	public void MakeTongueLookAtPosition(Vector2 pos) {
		tongue.transform.LookAt(pos);
		if (transform.localScale.x >= 0) {
			tongue.transform.rotation = Quaternion.Euler(0, 0, -tongue.transform.eulerAngles.x);
		}
		else {
			tongue.transform.rotation = Quaternion.Euler(0, 0, tongue.transform.eulerAngles.x);
		}
	}

	/// <summary>
	/// The target point may be parented to a hero, so it is destroyed explicitly rather than with
	/// the Feeler.
	/// </summary>
	public void OnDestroy() {
		Destroy(tongueTargetPoint);
		RemoveThisFeelerFromHeroes();
	}

	public void OnDisable() { // this happens when a Hero is teleporting. We don't want the Feeler to just disable so we do this stuff here instead
		state = FeelerState.Wandering;
		ScaleTongueAsIdle();
		RemoveThisFeelerFromHeroes();
	}

	/// <summary>
	/// Clears every hero's references, not just the current target's; does nothing while hero is
	/// null.
	/// </summary>
	public void RemoveThisFeelerFromHeroes() {
		if (hero != null) {
			for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++) {
				Hero heroAtIndex = hero.ui.gameInfo.heroes[i];
				if (heroAtIndex.feelerPullingHero != null && heroAtIndex.feelerPullingHero == this) {
					heroAtIndex.feelerPullingHero = null;
				}
				heroAtIndex.feelers.Remove(this);
			}
		}
	}
}
