/*
 * Drives a flail-swinging monster. Init takes damage and health from the level's stats and
 * prepares a raised-arm pose. Update runs only while the knight is visible and not stunned. It
 * retargets in multiplayer, starts the spinner when the hero is in view, and switches between the
 * patrol and face-hero behaviours on the same GameObject. Patrol resumes only after two seconds
 * without sight, and only once the spinner has returned to IdleIn.
 */
using UnityEngine;

public class FlailKnight : MonoBehaviour
{
	/// <summary>
	/// Pulls the ball and every chain link to x = 0, so the flail starts fully retracted before the
	/// spinner extends it.
	/// </summary>
	public void Awake()
	{
		Vector3 localPosition = this.spinner.ball.transform.localPosition;
		localPosition.x = 0f;
		this.spinner.ball.transform.localPosition = localPosition;
		foreach (GameObject link in this.spinner.links)
		{
			Vector3 localPosition2 = link.transform.localPosition;
			localPosition2.x = 0f;
			link.transform.localPosition = localPosition2;
		}
	}

	public void Start()
	{
		// Treats an unset speed of zero as normal speed.
		if (this.attackSpeed == 0f)
		{
			this.attackSpeed = 1f;
		}
	}

	public void Init(Hero newHero)
	{
		base.gameObject.name = LanguageManager.GetString("Character_FlailKnight");
		this.hero = newHero;
		MonsterStats flailKnightStats = this.hero.levelCreator.flailKnightStats;
		this.monster.baseDamage = flailKnightStats.damage;
		// Health scales with the number of heroes. For example, 20 base health with 2 heroes gives
		// 40.
		this.monster.maxHealth = flailKnightStats.health * this.hero.ui.gameInfo.heroes.Count;
		this.monster.health = this.monster.maxHealth;
		// Captures the raised-arm rotation by writing a z angle, reading the quaternion, then
		// restoring the original pose.
		this.leftArmOrigQ = this.leftArm.transform.localRotation;
		Vector3 localEulerAngles = this.leftArm.transform.localEulerAngles;
		localEulerAngles.z = 153.6152f;
		this.leftArm.transform.localEulerAngles = localEulerAngles;
		this.leftArmUpQ = this.leftArm.transform.localRotation;
		this.leftArm.transform.localRotation = this.leftArmOrigQ;
		this.attackSpeed = ((!this.hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast()) ? 1f : 0.5f);
	}

	public void Update()
	{
		if (this.monster.monsterIsStunned.isStunned)
		{
			return;
		}
		if (this.spriteRenderer.isVisible)
		{
			// In multiplayer, retargets to the nearest living hero in view. nearestDistance == 0 marks that no
			// candidate has been found yet.
			if (this.hero.ui.gameInfo.heroes.Count > 1)
			{
				Hero nearestHero = null;
				float nearestDistance = 0f;
				for (int i = 0; i < this.hero.ui.gameInfo.heroes.Count; i++)
				{
					Hero candidate = this.hero.ui.gameInfo.heroes[i];
					if (candidate.isAlive && candidate.IsInViewFromPosition(base.transform.position))
					{
						float distance = Vector2.Distance(candidate.transform.position, base.transform.position);
						if (nearestDistance == 0f || distance < nearestDistance)
						{
							nearestHero = candidate;
							nearestDistance = distance;
						}
					}
				}
				if (nearestHero != null && this.hero != nearestHero)
				{
					this.hero = nearestHero;
					this.monster.hero = this.hero;
				}
			}
			// While the hero is visible, the last-seen time is refreshed each frame and the arm
			// stays up. StartSpinning itself ignores calls unless the spinner is idle.
			bool heroIsInView = this.hero.IsInViewFromPosition(base.transform.position);
			if (heroIsInView)
			{
				this.timeLastSawHero = Time.time;
				if (base.GetComponent<MonsterIsPatrolling>().enabled)
				{
					base.GetComponent<MonsterIsPatrolling>().enabled = false;
				}
				this.spinner.StartSpinning();
				this.leftArm.transform.localRotation = this.leftArmUpQ;
			}
			else if (this.spinner.state == FlailKnightBallSpinnerState.IdleIn)
			{
				this.leftArm.transform.localRotation = this.leftArmOrigQ;
			}
			// The branches react only to changes in sight. Gaining sight exclaims, stops
			// patrolling along with its turning and any pending invokes, and faces the hero.
			// Losing sight stops facing.
			if (heroIsInView && !this.canSeeHero)
			{
				this.canSeeHero = true;
				this.monster.Exclaim();
				base.GetComponent<MonsterIsPatrolling>().enabled = false;
				base.GetComponent<MonsterIsPatrolling>().isTurning = false;
				base.GetComponent<MonsterIsPatrolling>().CancelInvoke();
				base.GetComponent<MonsterAlwaysFacesHero>().enabled = true;
			}
			else if (!heroIsInView && this.canSeeHero)
			{
				this.canSeeHero = false;
				base.GetComponent<MonsterAlwaysFacesHero>().enabled = false;
			}
			else if (!base.GetComponent<MonsterIsPatrolling>().enabled && !heroIsInView && !this.canSeeHero && this.timeLastSawHero > 0f && Time.time >= this.timeLastSawHero + 2f && !base.GetComponent<MonsterIsPatrolling>().isTurning && this.spinner.state == FlailKnightBallSpinnerState.IdleIn)
			{
				base.GetComponent<MonsterIsPatrolling>().enabled = true;
			}
		}
	}

	public Monster monster;

	public Hero hero;

	public float timeLastExclaimed;

	public bool canSeeHero;

	public float timeLastSawHero;

	public SpriteRenderer spriteRenderer;

	/// <summary>
	/// Set to 0.5 by Init under the twice-as-fast punishment, otherwise 1.
	/// </summary>
	public float attackSpeed;

	public FlailKnightBallSpinner spinner;

	public GameObject leftArm;

	public Quaternion leftArmOrigQ;

	public Quaternion leftArmUpQ;

	public GameObject stick;

	public float airDuration;

	public AudioSource jumpSound;

	/// <summary>
	/// Rich-text colour that FlailKnightBall uses to wrap the knight's name in combat-log entries.
	/// </summary>
	public static string fontColor = "#c47b55";
}
