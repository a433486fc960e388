/*
 * Keeps a hero's shield in either a raised or a lowered pose and moves it between them as the
 * block input is held or released. Awake creates a separate collider object for the shield and
 * then lowers the shield. Update reads the block action each frame and refuses to raise the shield
 * while a hero feeler lies on the side the hero faces. RaiseShield and LowerShield each set the
 * state, sprite colour and sorting, transform pose, collider activity, sound and touchscreen hint
 * together. Equip parents the shield under the hero, lists it once in the gear panel and makes it
 * the hero's only active shield.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
	/// <summary>
	/// Reapplied at the end of Equip after reparenting under the hero; Awake logs an error when it
	/// is left at zero.
	/// </summary>
	public Vector3 prefabLocalScale;
	public string textID;
	public Color color;
	public Color darkColor;
	public AudioSource raiseAudioSource;
	public AudioSource lowerAudioSource;
	public AudioSource blockAudioSource;
	public Vector3 loweredLocalPosition;
	public Vector3 loweredLocalEulers;
	public Vector3 raisedLocalPosition;
	public Vector3 raisedLocalEulers;
	public SpriteRenderer spriteRenderer;

	public GameObject shieldColliderPrefab;
	public ShieldCollider shieldCollider;

	public ShieldState state;
	public Hero hero;
	public SpriteRenderer shadow;
	public float chestXOffset;
	public static string fontColor = "#a18000";

	public void Vibrate ()
	{
		hero.vibrator.AddVibration( 0.35f, 0.15f );
	}
	
	public void OnDestroy ()
	{
		if( shieldCollider != null )
		{
			Destroy( shieldCollider.gameObject );
		}
	}

	public void Equip (Hero newHero)
	{
		hero = newHero;

		EquipmentAttributes attributes = GetComponent<EquipmentAttributes>();
		
		// The panel item is created only the first time the shield is parented to this hero, so
		// equipping it again adds no duplicate entry.
		if(transform.parent != hero.transform)
		{
			transform.parent = hero.transform;
			string description;
			if( attributes != null )
			{
				description = attributes.detailedDescription;
			}
			else
			{	//	HACK for not being a unique shield
				description = "It's a shield.";
			}
			// Shields without EquipmentAttributes fall back to the GameObject name.
			string itemName = ( attributes != null ) ? attributes.GetFinalName() : gameObject.name;
			MassiveGuiPanelItem item = hero.ui.massiveGui.leftPanel.CreateItem(itemName, "#ffffff", description, gameObject , hero.ui.massiveGui.shieldsCat, hero);
			
			// resize description because equipped item
			item.ResizeForEquipment();
		}
		
		Shield myShield = GetComponent<Shield>();
		// The previously held shield is deactivated, so only one shield per hero stays active.
		if( hero.shield != null )
		{
			hero.shield.gameObject.SetActive(false);
		}
		hero.shield = myShield;
		if( myShield.gameObject.activeSelf == false )
		{
			myShield.gameObject.SetActive(true);
		}
		
		// update item damage or defense numbers in playerHeroInfoGuiPanel
		hero.passives.UpdateGearAmounts();
		// Equipping always starts lowered and silent.
		LowerShield( false );
		
		if( !(hero.em.shields.Contains(myShield)) )
		{
			hero.em.AcquireEquipment(gameObject);		
		}
		
		transform.localScale = prefabLocalScale;

		// Only rarities 5, 6 and 7 send an achievement message; any other rarity sends nothing.
		if( attributes != null && hero.CanSubmitAchievements() )
		{
			if( attributes.rarity == 5 )
				hero.ui.achievementHelper.SendMessage("LegendaryShield");
			else if( attributes.rarity == 6 )
				hero.ui.achievementHelper.SendMessage("MythicalShield");
			else if( attributes.rarity == 7 )
				hero.ui.achievementHelper.SendMessage("OtherworldlyShield");
		}
	}
	
	public bool IsRaised ()
	{
		return state == ShieldState.Raised;
	}
	
	public void HitShield (Vector3 impactPoint)
	{
		blockAudioSource.enabled = true;
		hero.ui.vm.PlaySoundEffect(blockAudioSource);
		Instantiate(hero.shieldBlockSparkPrefab, impactPoint, Quaternion.identity);
		hero.ShakeScreen();
	}
	
	public void Awake ()
	{
		if( prefabLocalScale == Vector3.zero )
		{
			Debug.LogError("WARNING: Shield " + gameObject.name + " has no prefabLocalScale set.");
		}
		
		hero = Hero.GetHero();

		spriteRenderer = GetComponent<SpriteRenderer>();

		// The collider lives outside this object's hierarchy, because ShieldCollider.Awake
		// reparents it, so OnDestroy has to destroy it explicitly.
		if( shieldCollider == null )
		{
			GameObject colliderObject = Instantiate( shieldColliderPrefab ) as GameObject;
			shieldCollider = colliderObject.GetComponent<ShieldCollider>();
			shieldCollider.shield = GetComponent<Shield>();
		}

		// Must run after spriteRenderer, hero and shieldCollider are set, because LowerShield uses
		// all three.
		LowerShield(false);
	}

	public void Update ()
	{
		// if the hero is dead or frozen in some other way then don't use shield
		if( ! hero.CanDoStuff() )
		{
			return;
		}

		if( ControllerWasConnectedThisFrame.Global.isTrue )
		{
			return;
		}

		if( HeroInput.GetAction(MimAction.ShieldBlock, hero) && !hero.ui.weaponWheel.IsActive() )
		{
			if( state == ShieldState.Lowered )
			{		
				bool canCastBlock = false;
				// A feeler counts as in front when the hero faces right (x scale 0 or more) and
				// the feeler's x is at or right of the hero, or faces left and the feeler is
				// strictly left; for example a hero at x 5 with scale -1 and a feeler at x 4
				// cannot block.
				if( hero.feelers.Count > 0 )
				{
					for( int i = 0; i < hero.feelers.Count; i++ )
					{
						Feeler feeler = hero.feelers[i];

						if(((hero.transform.localScale.x >= 0) && (feeler.transform.position.x >= hero.transform.position.x)) ||
						   ((hero.transform.localScale.x <  0) && (feeler.transform.position.x <  hero.transform.position.x)))
						{
							canCastBlock = true;
							break;
						}
					}
				}
				
				if( canCastBlock )
				{
					// A blocked attempt plays the key-required sound and shakes the screen only on
					// the press frame, not while the action is held.
					if( HeroInput.GetActionDown(MimAction.ShieldBlock, hero) )
					{
						hero.ui.vm.PlaySoundEffect( hero.keyRequiredSound );
						hero.ShakeScreen();
					}
				}
				else
				{
					RaiseShield();
				}
			}
		}
		else
		{
			if( state == ShieldState.Raised )
			{		
				LowerShield(true);
			}
		}
	}
	
	public void RaiseShield ()
	{
		hero.stealthComponent.Unstealth();
		state = ShieldState.Raised;
		
		// Raised gives feet dust 10 per emission rate and lowered gives 20.
		hero.feetDust.emissionRate = 10;
		
		spriteRenderer.color = color;
		// Orders 6 and 5 draw the shield and its shadow in front of the hero; LowerShield's -2 and
		// -3 put them behind.
		spriteRenderer.sortingOrder = 6;
		shadow.sortingOrder = 5;
		transform.localPosition = raisedLocalPosition;
		transform.localEulerAngles = raisedLocalEulers;
		
		shieldCollider.gameObject.SetActive(true);
		
		raiseAudioSource.pitch = Random.Range(0.8f,1.0f);
		hero.ui.vm.PlaySoundEffect(raiseAudioSource);

		// Raising drops a carried flag when the equipped item has a FlagBanner.
		FlagBanner flag = ((EquipmentItem)hero.inventory.equippedItem).GetComponent<FlagBanner>();
		if( flag )
		{
			flag.DropFlag( hero );
		}
		
		//tips
		if( hero.mobileButtonArea != null )
		{
			hero.mobileButtonArea.shieldText.text = LanguageManager.GetString("Touchscreen_LowerShield");
		}
	}
	
	public void LowerShield (bool playSound)
	{
		state = ShieldState.Lowered;
		
		hero.feetDust.emissionRate = 20;
		
		spriteRenderer.color = darkColor;
		spriteRenderer.sortingOrder = -2;
		shadow.sortingOrder = -3;
		transform.localPosition = loweredLocalPosition;
		transform.localEulerAngles = loweredLocalEulers;
		
		shieldCollider.gameObject.SetActive(false);
		
		if( playSound )
		{
			lowerAudioSource.pitch = Random.Range(0.8f,1.0f);
			hero.ui.vm.PlaySoundEffect( lowerAudioSource );
		}
		
		//tips
		if( hero.mobileButtonArea != null )
		{
			hero.mobileButtonArea.shieldText.text = LanguageManager.GetString("Touchscreen_RaiseShield");
		}
	}
	
	public void OnDisable ()
	{
		// Hides the collider so a disabled shield cannot keep blocking.
		if (shieldCollider != null && shieldCollider.gameObject!=null)
		{
			shieldCollider.gameObject.SetActive(false);
		}
	}
}
