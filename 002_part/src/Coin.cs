/*
 * A collectible coin that comes from a pool. Init sets its value, size and spin and registers it
 * with the current level, and Update spins the sprite while it is visible. Bumps against blocks
 * play a throttled sound. OnDisable sleeps the rigidbody and mutes the coin when it leaves play. A
 * single CoinCollisionHandler, added once, plays the coin's own hit sound.
 */
using System;
using UnityEngine;

public class Coin : MonoBehaviour
{
	public AudioSource spawnSound;

	public AudioClip pickupSound;

	public float spinSpeed;

	public SpriteRenderer spriteRenderer;

    public GameObject pickupSparklesPrefab;

    public bool hasBeenPickedUp;

    public static string fontColor = "#fbd85a";

    public AudioSource hitBlockSound;
    public float timeLastPlayedHitBlockSound;

    public bool canPlaySound;

    public Hero hero;

    public int value;

    public Rigidbody2D thisRigidbody2D;

    public AudioSource thisAudioSource;

	/// <summary>
	/// Sums both bonuses over every hero in the game; the hero passed in only gives access to that
	/// list. Heroes with bonuses of 1 and 2 give 3.
	/// </summary>
	public static int GetExtraCoinsFromAllHeroPassives(Hero hero)
	{
		int totalBonus = 0;
		for(int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
		{
			Hero currentHero = hero.ui.gameInfo.heroes[i];
			
			totalBonus += (currentHero.passives.extraCoins + currentHero.passives.gear_extraCoins);
		}
		
		return totalBonus;
	}

    public void Init(Hero newHero, int newValue)
    {
        this.hero = newHero;
        this.value = newValue;
        
        // Any value other than 1 doubles the size: the scale 0.5, 0.6, 1 becomes 1, 1.2, 2.
        transform.localScale = (newValue != 1 ? (new Vector3(0.5f, 0.6f, 1.0f)*2) : (new Vector3(0.5f, 0.6f, 1.0f)));
        
        canPlaySound = true;
        this.hero.levelCreator.AddToCurrentLevel(gameObject);
        hasBeenPickedUp = false;
        
        // Degrees per second around the Y axis.
        spinSpeed = UnityEngine.Random.Range(180f, 270f);

        // Don't allow the hit block sound to play immediately.
        timeLastPlayedHitBlockSound = -2f;

        AddCollisionHandler();

        gameObject.SetActive(true);
    }

    public void Update()
    {
        if(spriteRenderer.isVisible)
        {
            spriteRenderer.transform.Rotate(0f, this.spinSpeed * Time.deltaTime, 0f);
        }
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        // Plays at most one bump sound per 0.3 seconds, and only for blocks, while the coin is
        // visible and not yet picked up.
        if((Time.time >= (timeLastPlayedHitBlockSound + 0.3f)) && canPlaySound)
        {
            if (coll.gameObject.CompareTag("Block"))
            {
                if(spriteRenderer.isVisible && !this.hasBeenPickedUp)
                {
                    this.hero.ui.vm.PlaySoundEffect(this.hero.ui.soundHelper.coinHitBlockSound);

                    timeLastPlayedHitBlockSound = Time.time;
                }
            }
        }
    }

    public void OnEnable()
    {
        // If OnDisable muted the coin, sound comes back one second after it is enabled again.
        if(!canPlaySound)
            Invoke("EnableSound", 1f);
    }

    public void EnableSound()
    {
        this.canPlaySound = true;
    }

    public void OnDisable()
    {
        this.thisRigidbody2D.Sleep();
        this.canPlaySound = false;
        this.thisAudioSource.playOnAwake = false;
    }

    /// <summary>
    /// Adds a handler only when none is attached, so repeated Init calls and the handler's delayed
    /// re-add never stack two handlers.
    /// </summary>
    public void AddCollisionHandler()
    {
        if (GetComponent<CoinCollisionHandler>() == null)
        {
            CoinCollisionHandler coinCollisionHandler = gameObject.AddComponent<CoinCollisionHandler>();
            coinCollisionHandler.coin = this;
        }
    }
}
