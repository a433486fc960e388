/*
 * Runs a bow as a three-state machine. Each frame, Update reads the hero's attack input and calls
 * SetState to move between IdleWithArrow, PullingBack and ReleasedAndEmpty. SetState shows or
 * hides the fake arrow, moves it between its two positions, plays the pullback sound and, on
 * release, starts a 0.2-second reload timer. When attack is let go while pulling back, a
 * FriendlyArrow prefab is spawned at the fake arrow's pose and launched. Init must assign the hero
 * first, because both Update and SetState use it.
 */
using UnityEngine;

[System.Serializable]
public class Bow : WeaponWithAutoaim
{
	[Header("Friendly Bow State")]
	public FriendlyBowState bowState;

	[Header("Fake Arrow")]
	public GameObject fakeArrow;
	public Vector2 fakeArrowBasePosition, fakeArrowPulledPosition;

	[Header("Audio Sources")]
	public AudioSource pullbackSound, fireSound, bounceSound, throwSound;

	public bool hasExploded;
	public BaseballGrenadeRotator rotator;
	public float lastTimeCollided;
	public SpriteRenderer spriteRenderer;
	public bool handsAreEmpty;
	public SmoothStepHelper timer = new SmoothStepHelper();

	public static string fontColor = "#624a2e";

	/// <summary>
	/// Hides this player's red arrow when the bow is disabled, if Init has assigned one.
	/// </summary>
	public void OnDisable()
	{
		if (redArrow != null)
		{
			redArrow.gameObject.SetActive(false);
		}
	}
	
	public override void Awake()
	{
		transform.localScale = new Vector3(0.35f, 0.35f, 1);
		gameObject.name = "Bow & Arrow";
	}
	
	public override void Init(Hero newHero)
	{
		hero = newHero;
		// Player numbers start at 1, so player 1 uses redArrows[0].
		redArrow = hero.ui.redArrows[hero.player.number - 1];

		transform.localPosition = localPosition;
		
		ResetHeroArmPositions();
		
		spriteRenderer.enabled = true;
		
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}
	
	public void Update()
	{
		// No state changes while timeScale is 0. A state changes only while the hero is alive, not
		// blocking, able to act and not using the weapon wheel.
		if (Time.timeScale > 0)
		{
			if (hero && hero.isAlive)
			{
				bool attack = HeroInput.GetActionDown(MimAction.Attack, hero);
				if (!HeroInput.GetAction(MimAction.ShieldBlock, hero) && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
				{
					switch (bowState)
					{
						case FriendlyBowState.IdleWithArrow:
							
							// Idle reacts only to the frame the button goes down, while
							// PullingBack checks whether it is still held, so letting go is what
							// fires.
							if (attack)
							{
								SetState(FriendlyBowState.PullingBack);
							}
							
							break;
						case FriendlyBowState.PullingBack:
							
							if (!HeroInput.GetAction(MimAction.Attack, hero))
							{
								SetState(FriendlyBowState.ReleasedAndEmpty);
								
								var arrowObj = (GameObject)Resources.Load("Prefabs/FriendlyArrow");
								arrowObj = (GameObject)Instantiate(arrowObj);
								// The arrow is first parented like the fake arrow so the copied
								// local pose lines up. Moving it into the level container then
								// keeps that world pose but stops it following the bow.
								arrowObj.transform.parent = fakeArrow.transform.parent;
								arrowObj.transform.localPosition = fakeArrow.transform.localPosition;
								arrowObj.transform.localScale = fakeArrow.transform.localScale;
								arrowObj.transform.localRotation = fakeArrow.transform.localRotation;
								arrowObj.transform.parent = hero.levelCreator.currentLevelContainer.transform;
								
								var arrow = arrowObj.GetComponent<FriendlyArrow>();
								arrow.bow = this;
								arrow.StartFlying(hero);
								hero.ui.vm.PlaySoundEffect(fireSound);
							}

							break;
						case FriendlyBowState.ReleasedAndEmpty:

							// A new press pulls back at once. Otherwise the bow reloads after the
							// 0.2-second timer that SetState starts.
							if (attack)
							{
								SetState(FriendlyBowState.PullingBack);
							}
							else if (timer.IsDone())
							{
								SetState(FriendlyBowState.IdleWithArrow);
							}

							break;
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Sets the visuals for the new state. It uses hero.ui, so hero must be assigned before any
	/// transition.
	/// </summary>
	public void SetState(FriendlyBowState newBowState)
	{
		bowState = newBowState;
		
		switch (bowState)
		{
			case FriendlyBowState.IdleWithArrow:
				
				fakeArrow.SetActive(true);
				fakeArrow.transform.localPosition = fakeArrowBasePosition;
				
				break;
			case FriendlyBowState.PullingBack:
				
				fakeArrow.SetActive(true);
				hero.ui.vm.PlaySoundEffect(pullbackSound);
				fakeArrow.transform.localPosition = fakeArrowPulledPosition;
				
				break;
			case FriendlyBowState.ReleasedAndEmpty:
				
				fakeArrow.SetActive(false);
				// Update's ReleasedAndEmpty branch waits on this timer before returning to
				// IdleWithArrow.
				timer = SmoothStepHelper.CreateWithDuration(0.2f);
				
				break;
		}
	}
	
	public override void ResetHeroArmPositions()
	{
		// Only the z angles and the left arm's y scale are overwritten; the other axes keep their
		// current values.
		if (hero != null)
		{
			// Right arm
			Vector3 rightArmEulerAngles = hero.rightArm.transform.localEulerAngles;
			rightArmEulerAngles.z = 90;
			hero.rightArm.transform.localEulerAngles = rightArmEulerAngles;

			// Left arm
			Vector3 leftArmEulerAngles = hero.leftArm.transform.localEulerAngles;
			leftArmEulerAngles.z = 90;
			hero.leftArm.transform.localEulerAngles = leftArmEulerAngles;
			Vector3 leftArmScale = hero.leftArm.transform.localScale;
			leftArmScale.y = 1;
			hero.leftArm.transform.localScale = leftArmScale;
			
			// The weapon itself
			Vector3 euler = transform.localEulerAngles;
			euler.z = 270;
			transform.localEulerAngles = euler;
			transform.localScale = new Vector3(0.35f, 0.3f, 1);
		}
	}
}
