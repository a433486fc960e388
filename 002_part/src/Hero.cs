using UnityEngine;
using System.Collections.Generic;
using InControl;

/// <summary>
/// The player character, on the root object "/Hero"; in local co-op the other players are clones
/// of it. Holds the run's counters, the scene-wired parts other scripts reach through it, taking
/// damage and dying, and the Interact press at a usable object the hero stands at.
/// </summary>
public class Hero : MonoBehaviour
{
	public static int maxSoulsIncrement = 10;

	[Header("Player")]
	public Player player = new Player();
	public Hero thisHero;
	public HeroInput input = new HeroInput();
	public InputDevice inputDevice;
	public HeroInputAxisHelper inputAxisHelper;
	public MobileInputType mobileInputType;
	public MobileButtonArea mobileButtonArea;
	public MobileMovementArea mobileMovementArea;
	public PlayerHud PlayerHud;
	public PlayerIndicator playerIndicator;
	public HeroMultiplayerGlow multiplayerGlow;
	public InteractionText interactionText;

	[Header("Scene")]
	public MyUI ui;
	public LevelCreator levelCreator;
	public Merchant homeTownMerchant;
	public Conversation currentConversation;
	public CutsceneController cutsceneController;

	[Header("Status")]
	public bool isAlive = true;
	public int health;
	public int maxHealth;
	public int baseDamage;
	public float healthWarningThreshold = 0.25f;
	public bool isStealthed;
	public bool isFlinching;
	public bool isStunned;
	public bool isWaypointing;
	public bool isUsingFlamethrower;
	public bool hitByGrenade;
	public bool hitByRocketLauncher;
	public Vector2 fakeVelocity;
	public float moveSpeed = 6f;
	public float jumpStrength = 12f;
	public float attackRateLimit;
	public float timeLastAttacked;
	public float timeLastHit;
	public float timeLastHitByPinwheel;
	public float timeFinishedWaypointing;
	public LevelUpVial drinkingVial;
	public Feeler feelerPullingHero;
	public List<Feeler> feelers = new List<Feeler>();

	[Header("Collectables")]
	public int coins;
	public int smallKeys;
	public int souls;
	public int maxSouls;
	public int level;
	public List<SoulGroup> soulGroups = new List<SoulGroup>();
	public int soulGroupsTurnedIn;
	public int healthVialMultiplier;
	public int attackVialMultiplier;
	public int mysteryVialMultiplier;
	public int kittensSacrificed;
	public int eventsCompleted;
	public int flagsTurnedIn;
	public bool needToSpawnChestWithWeapon;

	[Header("Run")]
	public float timeSpawned;
	public float timeDied;
	public float timeElapsedFromPreviousSavedGame;
	public bool wasLoadedFromSave;

	[Header("Parts")]
	public HeroStats stats;
	public Passives passives = new Passives();
	public HeroBuffs buffs;
	public Inventory inventory;
	public EquipmentManager em;
	public Shield shield;
	public Hat hat;
	public Outfit outfit;
	public InventoryItem inventoryItemHeldBeforePickingUpFlag;
	public Vibrator vibrator;
	public HeroIsStealthed stealthComponent;
	public HeroItemGet itemGet;
	public HeroHeartGradient heartGradient;
	public HeroSoulGradient soulGradient;
	public ReviveBar reviveBar;
	public GameObject reviveTrigger;
	public Rigidbody2D thisRigidbody2D;

	[Header("Body")]
	public GameObject leftArm;
	public GameObject rightArm;
	public GameObject neck;
	public GameObject bellyButtonPoint;
	public GameObject feetPosition;
	public GameObject floatingTextSpawnPoint;
	public GameObject soulPassagePoint;
	public GameObject soulGroupPoint;
	public GameObject baseballGrenadeEmptyTarget;
	public SpriteRenderer eyesWhite;
	public SpriteRenderer emeraldDaggerGlow;
	public SpriteRenderer rightSleeve;
	public Color skinColor;

	[Header("Effects")]
	public GameObject hasteEffect;
	public GameObject wealthEffect;
	public ParticleSystem waypointSwirls;
	public GameObject bloodSplashPrefab;
	public GameObject shieldBlockSparkPrefab;
	public ParticleSystem feetDust;
	public ParticleSystem heartSparkles;
	public ParticleSystem shrineHealthRegenParticles;
	public ParticleSystem ogreStunParticles;
	public ParticleSystem antiStunRings;
	public ParticleSystem antiStunRingFlakes;
	public ParticleSystem emeraldStealthSmoke;
	public ParticleSystem emeraldStealthSmoke2;
	public ParticleSystem iceWandFloatySparkles;
	public ParticleSystem soulDust;
	public ParticleSystem soulDustRed;
	public ParticleSystem soulDustGreen;
	public ParticleSystem soulDustPurple;

	[Header("Sounds")]
	public AudioSource jumpSound;
	public AudioSource footstepSound;
	public AudioSource elevatorFootstepSound;
	public AudioSource coinSound;
	public AudioSource keyPickupSound;
	public AudioSource keyRequiredSound;
	public AudioSource soulDustSound;
	public AudioSource soulsAreMaxedOutAudio;
	public AudioSource maxHealthIncreaseSound;
	public AudioSource healthOnKillSound;
	public AudioSource healthRegenSound;
	public AudioSource healthWarningSound;
	public AudioSource shieldBlockAudioSource;
	public AudioSource lightningBlockSound;
	public AudioSource revivalTune;

	/// <summary>
	/// The trigger of the usable object the hero stands in, set by the trigger messages.
	/// </summary>
	private Collider2D interaction;

	/// <summary>
	/// Zero-based, so player one is 0.
	/// </summary>
	public int PlayerIndex
	{
		get { return player.number - 1; }
	}

	/// <summary>
	/// Player one, the scene's own Hero, also while an elevator carries it; co-op clones are named
	/// "Hero2" and up, so they are never found here.
	/// </summary>
	public static Hero GetHero()
	{
		return GameObject.Find("Hero").GetComponent<Hero>();
	}

	public static bool AutoEquipBetterLoot()
	{
		return PlayerPrefs.GetInt("AutoEquipBetterLoot") == 1;
	}

	/// <summary>
	/// Runs inside Instantiate for a co-op clone, before GameModeInitialiser gives it its number and
	/// initialises its input again.
	/// </summary>
	public void Awake()
	{
		passives.hero = this;
		thisRigidbody2D = GetComponent<Rigidbody2D>();
		timeSpawned = Time.time;
		ui.gameInfo.heroes.Add(this);
		input.Init(this, false);
	}

	/// <summary>
	/// The pause menu is built once, for player one, after every Awake has run.
	/// </summary>
	public void Start()
	{
		if (GetHero() == this)
		{
			ui.massiveGui.Init(this);
		}
	}

	public void Update()
	{
		// The move keys steer the pause menu while it is open, not the hero.
		if (CanDoStuff() && !ui.massiveGui.IsVisible)
		{
			Move();
		}
		// The object switches its own trigger off once used, which ends the offer.
		if (interaction != null && interaction.isActiveAndEnabled && CanDoStuff() && !ui.massiveGui.IsVisible && HeroInput.GetActionDown(MimAction.Interact, this))
		{
			Interact(interaction.gameObject);
		}
	}

	/// <summary>
	/// Walks on MoveLeft/MoveRight through the Rigidbody2D, the gear's movement speed a percentage
	/// on top, facing the way it walks; Jump sets the upward velocity.
	/// </summary>
	private void Move()
	{
		float direction = (HeroInput.GetAction(MimAction.MoveRight, this) ? 1f : 0f) - (HeroInput.GetAction(MimAction.MoveLeft, this) ? 1f : 0f);
		Vector2 velocity = new Vector2(direction * moveSpeed * (1f + passives.gear_movementSpeed / 100f), thisRigidbody2D.velocity.y);
		if (direction != 0f)
		{
			transform.localScale = new Vector3(direction * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}
		if (HeroInput.GetActionDown(MimAction.Jump, this))
		{
			velocity.y = jumpStrength;
			DoJumpEffects(true);
		}
		thisRigidbody2D.velocity = fakeVelocity = velocity;
		GetComponent<HeroIsWalking>().enabled = direction != 0f;
	}

	/// <summary>
	/// Talking is left to Conversation, which watches its own trigger.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D coll)
	{
		Hero fallenHero = coll.GetComponentInParent<Hero>();
		if (coll.GetComponent<Shrine>() || coll.GetComponent<ElevatorButtonPanel>() || coll.GetComponent<LevelUpStatue>() || coll.GetComponent<LevelUpVial>()
			|| coll.GetComponent<ControllerSetup>() || coll.GetComponent<LockedBlockTrigger>() || coll.GetComponent<VsyncTerminal>() || coll.GetComponent<TreasureChest>() || coll.GetComponent<PixelKittenBasket>() || coll.GetComponent<Waypoint>() || (fallenHero != null && coll.gameObject == fallenHero.reviveTrigger))
		{
			interaction = coll;
			interactionText.gameObject.SetActive(true);
		}
	}

	public void OnTriggerExit2D(Collider2D coll)
	{
		if (coll == interaction)
		{
			interaction = null;
			interactionText.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A statue takes the hero's soul groups and a locked door one small key; without them, or at
	/// a chest its boss or elite still guards, the press is refused with the key-required sound.
	/// A waypoint leads to the other one of the pair, if there is one.
	/// </summary>
	private void Interact(GameObject target)
	{
		LevelUpStatue statue = target.GetComponent<LevelUpStatue>();
		LockedBlockTrigger lockedBlock = target.GetComponent<LockedBlockTrigger>();
		TreasureChest chest = target.GetComponent<TreasureChest>();
		if ((statue != null && (soulGroups.Count == 0 || statue.isBusy)) || (lockedBlock != null && smallKeys <= 0) || (chest != null && (chest.lockedByBoss || chest.lockedByElite)))
		{
			ui.vm.PlaySoundEffect(keyRequiredSound);
			ShakeScreen();
			return;
		}
		Waypoint waypoint = target.GetComponent<Waypoint>();
		bool atA = waypoint != null && waypoint == ui.waypointManager.waypointA;
		Waypoint otherEnd = atA ? ui.waypointManager.waypointB : ui.waypointManager.waypointA;
		if (waypoint != null && otherEnd == null)
		{
			return;
		}
		interactionText.gameObject.SetActive(false);
		if (target.GetComponent<Shrine>())
		{
			target.GetComponent<Shrine>().Activate(this);
		}
		else if (target.GetComponent<ElevatorButtonPanel>())
		{
			target.GetComponent<ElevatorButtonPanel>().Activate(this);
		}
		else if (target.GetComponent<LevelUpVial>())
		{
			target.GetComponent<LevelUpVial>().Consume(this);
		}
		else if (target.GetComponent<ControllerSetup>())
		{
			target.GetComponent<ControllerSetup>().Begin(this);
		}
		else if (statue != null)
		{
			statue.StartSequence(this);
		}
		else if (lockedBlock != null)
		{
			smallKeys--;
			UpdateCollectablesText();
			lockedBlock.Unlock(this);
		}
		else if (target.GetComponent<VsyncTerminal>())
		{
			target.GetComponent<VsyncTerminal>().ToggleVsync();
		}
		else if (chest != null)
		{
			// The first press opens the chest; once open, a press takes the loot and closes it.
			if (chest.state == TreasureChestState.Closed)
			{
				chest.Open();
			}
			else if (chest.state == TreasureChestState.Open && chest.loot != null)
			{
				TreasureChest.InitLootForHero(chest, chest.loot, this, AutoEquipBetterLoot());
				chest.loot = null;
				chest.Close();
			}
		}
		else if (target.GetComponent<PixelKittenBasket>())
		{
			target.GetComponent<PixelKittenBasket>().SacrificeKitten(this);
		}
		else if (waypoint != null)
		{
			// Every hero swirls out; the level creator brings them in at the other end.
			levelCreator.state = LevelCreatorState.CreatingLevel;
			levelCreator.containerToEnable = (atA ? ui.waypointManager.roomB : ui.waypointManager.roomA).gameObject;
			levelCreator.waypointHeroIsEntering = otherEnd;
			levelCreator.passageHeroIsEntering = null;
			ui.vm.PlaySoundEffect(waypoint.departureSound);
			foreach (Hero hero in ui.gameInfo.heroes)
			{
				hero.GetComponent<HeroIsWaypointing>().isDeparting = true;
				hero.GetComponent<HeroIsWaypointing>().enabled = true;
			}
			levelCreator.Invoke("SwitchLevel", Waypoint.swirlDuration);
		}
		else
		{
			// Reviving lasts while Interact is held (RevivingAHero).
			GetComponent<RevivingAHero>().BeginRevivingHero(target.GetComponentInParent<Hero>());
		}
	}

	/// <summary>
	/// Flat resistances from passives and gear (the element's own plus resist-all) come off each
	/// hit, but a hit always does at least 1. A 0 hit (a weapon striking a wall) only makes the
	/// hero flinch. Returns the damage taken.
	/// </summary>
	public int DealDamage(int amount, ElementType elementType)
	{
		int resistance = passives.resistAll + passives.gear_resistAll;
		switch (elementType)
		{
		case ElementType.Fire:
			resistance += passives.fireResistance + passives.gear_fireResistance;
			break;
		case ElementType.Lightning:
			resistance += passives.lightningResistance + passives.gear_lightningResistance;
			break;
		case ElementType.Acid:
			resistance += passives.acidResistance + passives.gear_acidResistance;
			break;
		case ElementType.Physical:
			resistance += passives.physicalResistance + passives.gear_physicalResistance;
			break;
		}
		if (amount > 0)
		{
			amount = Mathf.Max(1, amount - resistance);
			ui.damageIndicator.Indicate();
		}
		health -= amount;
		stats.damageTaken += amount;
		timeLastHit = Time.time;
		GetComponent<HeroIsFlinching>().Flinch();
		if (isAlive && health <= 0)
		{
			Slay();
		}
		else if (HealthIsLow() && !GetComponent<HeroHealthWarning>().IsInvoking("Warn"))
		{
			GetComponent<HeroHealthWarning>().Warn();
		}
		return amount;
	}

	/// <summary>
	/// Rolls the crit chance (percent, passives plus gear): a crit doubles the damage, which is how
	/// callers recognise it.
	/// </summary>
	public int GetAdjustedDamage(int amount)
	{
		if (Random.Range(0, 100) < passives.critChance + passives.gear_critChance)
		{
			return amount * 2;
		}
		return amount;
	}

	public int GetCurrentBaseDamageWithWeapon()
	{
		Weapon2 weapon = inventory.equippedItem.GetComponent<Weapon2>();
		return baseDamage + passives.gear_baseDamage + (weapon != null ? weapon.baseDamage : 0);
	}

	/// <summary>
	/// Sent by DemoManager when the demo's time is up: every hero falls, so the death screen shows.
	/// </summary>
	public void SlayFromDemo()
	{
		foreach (Hero hero in ui.gameInfo.heroes)
		{
			if (hero.isAlive)
			{
				hero.Slay();
			}
		}
	}

	/// <summary>
	/// A fallen co-op hero lies down with its revive trigger on while any other hero lives; the
	/// last to fall brings up the death screen, which reads timeDied.
	/// </summary>
	private void Slay()
	{
		health = 0;
		isAlive = false;
		timeDied = Time.time;
		transform.localEulerAngles = new Vector3(0f, 0f, 90f);
		foreach (Hero hero in ui.gameInfo.heroes)
		{
			if (hero.isAlive)
			{
				reviveTrigger.SetActive(true);
				return;
			}
		}
		ui.vm.PlaySoundEffect(ui.youHaveDiedSound);
		ui.youHaveDied.Show();
	}

	public bool CanTakeDamage()
	{
		return isAlive && !isWaypointing && cutsceneController == null;
	}

	/// <summary>
	/// A living hero's raised shield blocks what comes from the side the hero faces (x scale >= 0
	/// faces right). Shield.Update stops while the hero cannot act, so a dead hero's may stay up.
	/// </summary>
	public bool CanBlockExplosion(Vector3 position)
	{
		return isAlive && shield != null && shield.IsRaised() &&
			((transform.localScale.x >= 0 && position.x >= transform.position.x) || (transform.localScale.x < 0 && position.x < transform.position.x));
	}

	public bool HealthIsLow()
	{
		return health <= maxHealth * healthWarningThreshold;
	}

	/// <summary>
	/// False while dead, stunned, flinching, waypointing, drinking a vial, talking or in a cutscene.
	/// </summary>
	public bool CanDoStuff()
	{
		return isAlive && !isStunned && !isFlinching && !isWaypointing && drinkingVial == null && currentConversation == null && cutsceneController == null;
	}

	/// <summary>
	/// With one hero the keyboard always counts; in co-op only for the keyboard player.
	/// </summary>
	public bool CanUseKeyboard()
	{
		return ui.gameInfo.heroes.Count == 1 || GetPlayerInputType() == LocalCoopSetupInputType.Keyboard;
	}

	public LocalCoopSetupInputType GetPlayerInputType()
	{
		return ui.gameInfo.PlayerInputTypes[PlayerIndex];
	}

	/// <summary>
	/// Seen unless stealthed or a Default-layer collider stands between the position and the hero.
	/// </summary>
	public bool IsInViewFromPosition(Vector3 position)
	{
		if (isStealthed)
		{
			return false;
		}
		Physics2D.queriesHitTriggers = false;
		RaycastHit2D hit = Physics2D.Linecast(position, transform.position, 1);
		Physics2D.queriesHitTriggers = true;
		return !hit;
	}

	public void ShakeScreen()
	{
		GetComponent<ScreenIsShaking>().BeginShaking();
	}

	/// <summary>
	/// Dust from the feet, and the jump sound unless the caller plays its own.
	/// </summary>
	public void DoJumpEffects(bool playSound)
	{
		feetDust.Emit(10);
		if (playSound)
		{
			ui.vm.PlaySoundEffect(jumpSound);
		}
	}

	public void GiveCoins(int amount)
	{
		coins += amount;
		stats.coinsEarned += amount;
	}

	public void SpendCoins(int amount)
	{
		coins -= amount;
		stats.coinsSpent += amount;
	}

	public void UpdateCollectablesText()
	{
		ui.collectablesText.smallKeyText.text = NumberHelper.NumberFormat(smallKeys);
	}

	/// <summary>
	/// A visible cheat line or a challenge in play keeps achievements from being sent.
	/// </summary>
	public bool CanSubmitAchievements()
	{
		return !ui.devConsole.cheatLines.gameObject.activeSelf && GameObject.FindWithTag("CHALLENGE_MODE_IS_ACTIVE") == null;
	}

	/// <summary>
	/// Invoked by LevelCreator once the room's intro speech has played over the ducked sound.
	/// </summary>
	public void RestoreAudioListenerVolume()
	{
		AudioListener.volume = 1f;
	}

	/// <summary>
	/// Invoked by Soul after a level-up; Inventory holds back pickup lines while this voice plays.
	/// </summary>
	public void PlaySoulsAreMaxedOutAudio()
	{
		ui.vm.AddVoiceClipToQueue(soulsAreMaxedOutAudio.clip);
	}
}
