/*
 * Acts as the scene's central UI hub: it holds inspector references to HUD objects, particle
 * systems and managers, and other code reaches it through GetUI via the "UI" tag. Awake fetches
 * the hero once and hands that same reference to several overlays and managers, so those fields
 * must be wired in the inspector before Awake runs. It also manages the Steam manager object. The
 * manager is kept only when an object tagged IS_STEAM exists, and a connection warning is checked
 * one second later. The emit helpers move shared particle systems to a point and burst them, so
 * successive calls relocate the same emitter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class MyUI : MonoBehaviour {
    public ShrinePopUp shrinePopUp;
    public GameObject playerIndicatorsContainer;
    public ParticleSystem bloatExplosionParticles, feelerMouthParticles;
    [Tooltip("HELLO")] 
    public RoomNumber challengeInfo;
    public GameObject warningNotConnectedToSteam, savedGameLoadedOkay;
    public InputDeviceReassigner inputDeviceReassigner;
    public NewCanvas newCanvas;
    public GameObject warningMessageObject;
    public ParticleSystem spikedClubExplosionParticles;
    public WeaponWheel weaponWheel;
    public GameObject decalCounter, canvasInteractionText, steamManager;
    public FontSizeHelper fontSizeHelper;
    public GameObject achievementHelper;
    public List<PlayerIndicator> playerIndicators = new List<PlayerIndicator>();
    public List<SpriteRenderer> redArrows = new List<SpriteRenderer>();
    public GUIText debugRightTrigger;
    public ParticleSystem archerKnockbackSparks, revivalSplash;
    public PlayerColumnManager playerColumnManager;
    public GameObject singleplayerHUD;
    public PlayerHudManager playerHudManager;
    public GameInfo gameInfo;
    public ParticleSystem bloodSplash;
    public TreasureChestPopUp treasureChestPopUp;
    public ParticleSystem conductorGhost;
    public PoolManager poolManager;
    public ItemNames itemNames;
    public SoundHelper soundHelper;
    public VolumeManager vm;
    public YouHaveDied youHaveDied;
    public GameObject heroEquipmentText;
    public HeroEquipmentTextFadeOut heroEquipmentTextFadeOut;
    public GameObject heroHealthText;
    [Header("Room Name")]
    public GameObject roomName;
    public BigBlackScreenOverlay bigBlackScreenOverlay;
    public HeroCollectablesText collectablesText;
    public InteractionText interactionText;
    public AudioSource youHaveDiedSound;
    public BloodOverlay bloodOverlay;
    public GUITexture stunOverlay;
    public WaypointManager waypointManager;
    public ParticleSystem pinwheelSparks, starSparklesGet, monsterRespawnSmoke;
    public GUITexture levelUp;
    public IntermissionText intermissionText;
    public ParticleSystem maxSoulsIncreasedSparkles, maxHealthIncreasedSparkles;
    public HeroCollectablesInstructions heroCollectablesInstructions;
    public ParticleSystem lightningSparksHit;
    public DamageIndicator damageIndicator;
    public GUIText instructionText;
    public EditControls editControls;
    public AudioSource editControlsCloseSound;
    public Cutscene cutscene;
    public GameObject cutsceneBlackBars;
    public CameraContainer cameraContainer;
    public HomeTownManager homeTownManager;
    public Transform creatureHealthBars;
    public AudioSource newObjectiveSound;
    public ParticleSystem healthPotionEffectForGui;
    public SpriteRenderer heartIconGlow;
    public GuiIconGlow coinIconGlow, keyIconGlow, soulIconGlow;
    public Camera aboveTheGuiCamera;
    public HeroBloodRadiusOverlay heroBloodRadiusOverlay;
    public ParticleSystem iceWandBoltExplosion, icicleShattering;
    public FontManager fontManager;
    public ParticleSystem bloodSplashEffect;
    public PrefabMaster prefabMaster;
    public GameObject cornerGUIs;
    public Tutorial tutorial;
    public HighScoresGUI highScoresGUI;
    public CombatLog combatLog;
    public BigRoomText bigRoomText;
    public LevelUpSoulExplosion levelUpSoulExplosion;
    public DevConsole devConsole;
    public LoadingBar loadingBar;
    public MassiveGui massiveGui;

    public Hero hero;
    public Punisher punisher;

    /// <summary>
    /// Runs through Invoke one second after Awake, and only when IS_STEAM was found. FindWithTag
    /// only returns active objects, so the warning appears when no active SteamManager exists at
    /// that moment.
    /// </summary>
    public void CheckIfConnectedToSteam() {
        if (GameObject.FindWithTag ("SteamManager") == null) {
            warningNotConnectedToSteam.SetActive(true);
        }
    }

    /// <summary>
    /// Uses one shared emitter and moves it to v before each burst. Random.Range with int arguments
    /// excludes the maximum, so 13 to 18 blood particles are emitted. When blood is disabled in the
    /// saved settings, 30 family-friendly sparks from ParticleManager are emitted instead.
    /// </summary>
    public void EmitBloodSplashAtPosition(Vector3 v) {
        if (SettingsManager.Global.savedSettings.allowBlood) {
            bloodSplash.transform.position = v;
            bloodSplash.Emit(UnityEngine.Random.Range(13, 19));
        } else {
            ParticleManager.Global.familyFriendlyHitSparks.transform.position = v;
            ParticleManager.Global.familyFriendlyHitSparks.Emit(30);
        }
    }

    public void ShowCornerGUIs() {
        cornerGUIs.SetActive (true);
    }

    public void HideCornerGUIs() {
        cornerGUIs.SetActive (false);
    }
    
    /// <summary>
    /// The hero is fetched once here and cached, and the assignments below all share that one
    /// reference.
    /// </summary>
    public void Awake () {
        hero = Hero.GetHero();
        if (warningMessageObject.activeSelf == false) {
            warningMessageObject.SetActive (true);
        }
        this.heroBloodRadiusOverlay.hero = hero;
        this.heroCollectablesInstructions.hero = hero;
        this.bigBlackScreenOverlay.hero = hero;
        // The black screen overlay is switched on at start, and it receives the hero reference
        // first.
        this.bigBlackScreenOverlay.gameObject.SetActive(true);

        // Refreshes the soul counter from the hero's current state, which is read through a static
        // method.
        HeroCollectablesText.UpdateSoulText(hero);
        this.heroHealthText.GetComponent<HeroHealthText>().hero = hero;

        highScoresGUI.hero = hero;

        poolManager.hero = hero;

        // Discards any inspector-assigned reference, so only a manager found by tag in a Steam
        // build is kept. Without IS_STEAM it stays null, and the destroy step below is skipped.
        steamManager = null;
        if (GameObject.FindWithTag ("IS_STEAM") != null) {
            steamManager = GameObject.FindWithTag("SteamManager");
            Invoke("CheckIfConnectedToSteam", 1.0f);
        }
        if (steamManager != null && steamManager.activeSelf == false) {
            Debug.Log ("Destroying steamManager");
            GameObject.Destroy(steamManager);
        }
    }

    /// <summary>
    /// Places maxHealthIncreasedSparkles, the same emitter EmitMaxHealthIncreasedSparkles uses,
    /// midway between the right edges of the SWORD icon and the attack text, 25 pixels above the
    /// screen bottom. For example, right edges at 100 and 140 give x = 120. Only x and y come from
    /// the above-GUI camera, and the emitter keeps its own z. It then emits 47 particles.
    /// </summary>
    public void EmitAttackPowerIncreasedSparkles () {
        GUITexture swordGui = this.heroHealthText.transform.Find("SWORD").GetComponent<GUITexture>();
        GUIText attackPowerText = this.heroHealthText.transform.Find("HeroAttackPowerText").GetComponent<GUIText>();
        Rect swordRect = swordGui.GetScreenRect();
        Rect textRect = attackPowerText.GetScreenRect();
        float xValue = (swordRect.xMax + textRect.xMax) * 0.5f;
        Vector3 sparklesTarget = this.aboveTheGuiCamera.ScreenToWorldPoint(new Vector3(xValue, 25f, 0f));
        Vector3 sparklesPosition = this.maxHealthIncreasedSparkles.transform.position;
        sparklesPosition.x = sparklesTarget.x;
        sparklesPosition.y = sparklesTarget.y;
        this.maxHealthIncreasedSparkles.transform.position = sparklesPosition;
        this.maxHealthIncreasedSparkles.Emit (47);
    }

    /// <summary>
    /// Mirrors EmitAttackPowerIncreasedSparkles, but anchors between the HEART icon and the health
    /// text and emits 40 particles. The camera is looked up by the AboveTheGUICamera tag on every
    /// call instead of using the aboveTheGuiCamera field.
    /// </summary>
    public void EmitMaxHealthIncreasedSparkles () {
        GUITexture heartGui = this.heroHealthText.transform.Find("HEART").GetComponent<GUITexture>();
        GUIText healthText = this.heroHealthText.GetComponent<GUIText>();
        Rect heartRect = heartGui.GetScreenRect();
        Rect textRect = healthText.GetScreenRect();
        float xValue = (heartRect.xMax + textRect.xMax) * 0.5f;
        Vector3 sparklesTarget = GameObject.FindGameObjectWithTag("AboveTheGUICamera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(xValue, 25f, 0f));
        Vector3 sparklesPosition = this.maxHealthIncreasedSparkles.transform.position;
        sparklesPosition.x = sparklesTarget.x;
        sparklesPosition.y = sparklesTarget.y;
        this.maxHealthIncreasedSparkles.transform.position = sparklesPosition;
        this.maxHealthIncreasedSparkles.Emit (40);
    }

    /// <summary>
    /// Returns null when no active object is tagged UI, so callers must check the result.
    /// </summary>
    public static MyUI GetUI () {
        GameObject ui = GameObject.FindGameObjectWithTag ("UI");

        if (ui != null)
            return ui.GetComponent<MyUI>();
        else
            return null;
    }
}
