/*
 * Hands out prefab assets on demand by loading them from Resources each time a property is read,
 * and spawns decals and souls into the level that the current hero's level creator is building.
 * Awake caches the level creator, the starting hero and three platform marker objects found by
 * tag. Update then reads pause, back and inventory input from every local hero each frame, makes
 * the hero who pressed first the menu's owner, and opens, steps back through or closes the menu.
 * The static PushRigidbodiesFromExplosion takes the colliders an explosion overlapped and, once
 * per distinct GameObject, applies damage, knockback, combat-log entries or chain detonations
 * depending on that object's physics layer.
 */
using System.Collections.Generic;
using UnityEngine;

// Dumb class mainly for holding prefabs, limited things in Resources
public class PrefabMaster: MonoBehaviour{
  /// <summary>
  /// Filled in Awake from LevelCreator.GetLevelCreator(), replacing anything assigned in the
  /// inspector.
  /// </summary>
  public LevelCreator levelCreator;
  public Weapon[] weapons;
  /// <summary>
  /// Pool of sprites that CreateBloodSplat picks from at random. It must hold at least one sprite
  /// while blood is allowed, because an empty array makes the random index 0 fall outside the
  /// array.
  /// </summary>
  public Sprite[] bloodSplats;
  public int gibLayers;

  /// <summary>
  /// Starts as the hero from Hero.GetHero() and is switched by Update to whichever local hero last
  /// opened the menu or inventory. Update drives the menu through this hero's UI, and the decal and
  /// soul spawners put new objects into this hero's current level.
  /// </summary>
  public Hero actualHero;

  /// <summary>
  /// Awake overwrites these three markers with the result of a tag lookup, so a non-null value
  /// means an object with that tag exists in the scene. CreateScorchMark treats a non-null marker
  /// as a platform flag and thins out scorch marks accordingly.
  /// </summary>
  public GameObject IS_AMAZON_FIRE_TV; // set to the right object for special treatment
  public GameObject IS_ANDROID; // set to the right object for special treatment
  public GameObject IS_IOS; // set to the right object for special treatment


  // prefabs
  public GameObject challengeKeeper{
    // Each prefab property calls Resources.Load every time it is read and returns the stored
    // asset, not a scene instance, so callers must Instantiate the result. A path that does not
    // resolve comes back as null.
    get{ return (GameObject)Resources.Load("Prefabs/People/ChallengeKeeper");}
  }
  public GameObject invisibleCoinWall{
    get{ return (GameObject)Resources.Load("Prefabs/InvisibleCoinWall");}
  }
  public GameObject newsParser{
    get{ return (GameObject)Resources.Load("Prefabs/NewsParser");}
  }
  public GameObject guard{
    get{ return (GameObject)Resources.Load("Prefabs/People/Guard");}
  }
  public GameObject playerColumn{
    get{ return (GameObject)Resources.Load("Prefabs/PlayerColumn");}
  }
  public GameObject waypoint{
    get{ return (GameObject)Resources.Load("Prefabs/LevelCreator/Waypoint");}
  }  
  public GameObject vsyncTerminal{
    get{ return (GameObject)Resources.Load("Prefabs/VsyncTerminal");}
  }
  public GameObject versionia{
    get{ return (GameObject)Resources.Load("Prefabs/People/Versionia");}
  }
  public GameObject mrBigguns{
    // Loads the same asset as rhinoCat, which simply forwards to this property.
    get{ return (GameObject)Resources.Load("Prefabs/RhinoCat");}
  }
  public GameObject wanderingMerchant{
    get{ return (GameObject)Resources.Load("Prefabs/People/Merchant");}
  }
  public GameObject lockedBlock{
    get{ return (GameObject)Resources.Load("Prefabs/LevelCreator/LockedBlock");}
  }

  // Monsters
  public GameObject archer{ // use Resources.Load since we only need a few of these at once; pre-instantiating them would not be efficient
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/Archer");}
  } 
  public GameObject conductor{
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/Conductor");}
  }
  public GameObject fireMage{
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/FireMage");}
  }  
  public GameObject leaper{
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/Leaper");}
  } 
  public GameObject ogre{
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/Ogre");}
  }
  public GameObject zaerie{
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/Zaerie");}
  }
  public GameObject flailKnight{
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/FlailKnight");}
  }
  public GameObject feeler{
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/Feeler");}
  }
  public GameObject bloat{
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/Bloat");}
  }
  public GameObject shade{
    get{ return (GameObject)Resources.Load("Prefabs/Monsters/Shade");}
  }

  public GameObject zaerieExplosion{
    get{ return (GameObject)Resources.Load("Prefabs/ZaerieExplosion");}
  }

  // helpers
  public GameObject shieldBlockSpark{
    get{ return (GameObject)Resources.Load("Prefabs/ShieldBlockSpark");}
  }

  public List<GibContainer> commonGibContainers = new List<GibContainer>();

  public GameObject treasureChest{
    get{ return (GameObject)Resources.Load("Prefabs/TreasureChest");}
  }

  public GameObject bloodSplatPrefab{
    get{ return (GameObject)Resources.Load("Prefabs/BloodSplat3");}
  }

  public GameObject scorchMarkPrefab{
    get{ return (GameObject)Resources.Load("Prefabs/BombScorchMark");}
  }

  // weapons
  public GameObject rocketLauncher{
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/RocketLauncher");}
  }
  public GameObject axe{
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/Axe");}
  }
  public GameObject katana{
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/Katana");}
  }
  public GameObject flamethrower{
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/Flamethrower");}
  }
  public GameObject baseballGrenade{
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/BaseballGrenade");}
  }
  public GameObject iceWand{
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/IceWand");}
  }
  public GameObject emeraldDagger{
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/EmeraldDagger");}
  }
  public GameObject mrBiggunsWeapon{
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/MrBiggunsWeapon");}  
  }
  public GameObject flagBanner{
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/FlagBanner");}  
  }

  // UI
  public GameObject soul{
    get{ return (GameObject)Resources.Load("Prefabs/Soul");}
  }

  public GameObject monsterExclamation{
    get{ return (GameObject)Resources.Load("Prefabs/MonsterExclamation");}
  }

  public GameObject hero{
    get{ return (GameObject)Resources.Load("Prefabs/Hero");}
  }

  public GameObject exclamationMark{
    get{ return (GameObject)Resources.Load("Prefabs/ExclamationMark");}
  }

  public GameObject creatureOnFire{
    get{ return (GameObject)Resources.Load("Prefabs/CreatureOnFire");}
  }


  // rooms
  public GameObject encampmentRoom{
    get{ return (GameObject)Resources.Load("Prefabs/LevelCreator/Encampment/LevelCreatorRoom Encampment");}
  }
  public GameObject forestRoom{
    get{ return (GameObject)Resources.Load("Prefabs/LevelCreator/Forest/LevelCreatorRoom Forest");}
  }
  public GameObject hydraLairRoom{
    get{ return (GameObject)Resources.Load("Prefabs/LevelCreator/HydraLair/LevelCreatorRoom HydraLair");}
  }
  public GameObject ctfRoom{
    get{ return (GameObject)Resources.Load("Prefabs/LevelCreator/CTF/LevelCreatorRoom CTF");}
  }
  public GameObject jazzaRoom{
    get{ return (GameObject)Resources.Load("Prefabs/LevelCreator/JazzaLair/LevelCreatorRoom Jazza");}
  }
  public LevelCreatorRoom kidnappingRoom{
    get{ 
      // Properties that return a component call GetComponent on the loaded asset, so a path that
      // does not resolve throws here instead of returning null. The returned component belongs to
      // the prefab asset, so instantiate it before changing it.
      GameObject levelCreatorRoomPrefab = (GameObject)Resources.Load("Prefabs/LevelCreator/KidnappingRoom/LevelCreatorRoom Kidnapping"); 
      return levelCreatorRoomPrefab.GetComponent<LevelCreatorRoom>();
    }
  }
  public LevelCreatorRoom kidnappingBossRoom{
    get{ 
      GameObject levelCreatorRoomPrefab = (GameObject)Resources.Load("Prefabs/LevelCreator/KidnappingBossRoom/LevelCreatorRoom KidnappingBoss"); 
      return levelCreatorRoomPrefab.GetComponent<LevelCreatorRoom>();
    }
  }
  public LevelCreatorRoom screenShotSaturdayRoom{
    get{ 
      GameObject levelCreatorRoomPrefab = (GameObject)Resources.Load("Prefabs/LevelCreator/ScreenShotSaturday/LevelCreatorRoom SSS"); 
      return levelCreatorRoomPrefab.GetComponent<LevelCreatorRoom>();
    }
  }
  public LevelCreatorRoom attackOfTheZaeriesRoom{
    get{ 
      GameObject levelCreatorRoomPrefab = (GameObject)Resources.Load("Prefabs/LevelCreator/Attack of the Zaeries/LevelCreatorRoom Zaeries"); 
      return levelCreatorRoomPrefab.GetComponent<LevelCreatorRoom>();
    }
  }
  public LevelCreatorRoom timeFluxRoom{
    get{ 
      GameObject levelCreatorRoomPrefab = (GameObject)Resources.Load("Prefabs/LevelCreator/TimeFlux/LevelCreatorRoom TimeFlux"); 
      return levelCreatorRoomPrefab.GetComponent<LevelCreatorRoom>();
    }
  }
  public LevelCreatorRoom vialsRoom{
    get{ 
      GameObject levelCreatorRoomPrefab = (GameObject)Resources.Load("Prefabs/LevelCreator/MysteriousVials/LevelCreatorRoom Vials"); 
      return levelCreatorRoomPrefab.GetComponent<LevelCreatorRoom>();
    }
  }

  // rhinocat stuff
  public GameObject rhinoCat{ // just a synonym for mr biggun's because it's used so often
    // Forwards to mrBigguns, so both names load Prefabs/RhinoCat and stay in step if that path
    // changes.
    get{ return mrBigguns;}
  }
  public GameObject humanCage{
    get{ return (GameObject)Resources.Load("Prefabs/HumanCage");}
  }
  public GameObject rhinoCatBoss{
    get{ return (GameObject)Resources.Load("Prefabs/RhinoCatBoss");}
  }
  public GameObject jazzaWaypoint{
    get{ return (GameObject)Resources.Load("Prefabs/JazzaWaypoint");}
  }
  public GameObject jazzaLairBackground{
    get{ return(GameObject)Resources.Load("Prefabs/JazzaLairBackground");}
  }
  public GameObject jazzaLairLights{
    get{ return(GameObject)Resources.Load("Prefabs/JazzaLairLights");}
  }

  // Encampment stuff
  public GameObject encampmentElevatorPlatform{
    get{ return (GameObject)Resources.Load("Prefabs/LevelCreator/Encampment/ElevatorPlatform");}
  }

  // "Go Get Elevator" stuff
  public GameObject elevatorButtonPanel{
    get{ return (GameObject)Resources.Load("Prefabs/ElevatorButtonPanel");}
  }
  public GameObject elevator{
    get{ return (GameObject)Resources.Load("Prefabs/Elevator");}
  }
  public GameObject elevatorDoor{
    get{ return (GameObject)Resources.Load("Prefabs/ElevatorDoor");}
  }

  public GameObject questGiver{
    get{ return (GameObject)Resources.Load("Prefabs/People/QuestGiver");}
  }

  public GameObject kidnappingCutsceneController{
    get{ return (GameObject)Resources.Load("Prefabs/KidnappingCutsceneController");}
  }

  public CutsceneController goGetLaxativeFromTownCC{
    get{ 
      // Returns the CutsceneController on the prefab asset, not on a spawned instance.
      GameObject cutscenePrefab = (GameObject)Resources.Load("Prefabs/GoGetLaxativeFromTownCC");
      return cutscenePrefab.GetComponent<CutsceneController>();
    }
  }

  // items
  public GameObject healthGlobe{
    get{ return (GameObject)Resources.Load("Prefabs/HealthGlobe");}
  }

  public GameObject coin{
    get{ return (GameObject)Resources.Load("Prefabs/Coin");}
  }

  public GameObject heart{
    get{ return (GameObject)Resources.Load("Prefabs/Heart");}
  }

  public GameObject levelUpVial{
    get{ return (GameObject)Resources.Load("Prefabs/LevelUpVial");}
  }
  public GameObject levelUpStatue{
    get{ return (GameObject)Resources.Load("Prefabs/LevelUpStatue");}
  }

  public GameObject floatingText{
    get{ return (GameObject)Resources.Load("Prefabs/FloatingText");}
  }

  public GameObject jazza{
    get{ return (GameObject)Resources.Load("Prefabs/Jazza");}
  }

  public GameObject versionChecker{
    get{ return (GameObject)Resources.Load("Prefabs/VersionChecker");}
  }

  // Give Biggun's laxative stuff
  public GameObject laxative{
    get{ return (GameObject)Resources.Load("Prefabs/Laxative");}
  }
  public HeroGotLaxativeCC heroGotLaxativeCC{
    get{
      GameObject cutscenePrefab = (GameObject)Resources.Load("Prefabs/HeroGotLaxativeCC");
      return cutscenePrefab.GetComponent<HeroGotLaxativeCC>();
    }
  }
  public GiveLaxativeToBiggunsCC giveLaxativeToBiggunsCC{
    get{
      GameObject cutscenePrefab = (GameObject)Resources.Load("Prefabs/GiveLaxativeToBiggunsCC");
      return cutscenePrefab.GetComponent<GiveLaxativeToBiggunsCC>();
    }
  }

  public GameObject creatureHealthBarGuiTexture{
    get{ return (GameObject)Resources.Load("Prefabs/CreatureHealthBarGuiTexture");}
  }

  public GameObject smallKey{
    get{ return (GameObject)Resources.Load("Prefabs/SmallKey");}
  }

  // Helpful potions
  public GameObject antiStunPotion{
    get{ return (GameObject)Resources.Load("Prefabs/Consumables/AntiStunPotion");}
  }
  public GameObject healthPotion{
    get{ return (GameObject)Resources.Load("Prefabs/Consumables/HealthPotion");}
  }

  // collectibles
  public GameObject pixelKittenBasket{
    get{ return (GameObject)Resources.Load("Prefabs/PixelKittenBasket");}
  }

  public GameObject catLady{
    get{ return (GameObject)Resources.Load("Prefabs/People/CatLady");}
  }

  // Soul stuff
  public GameObject soulGroup{
    get{ return (GameObject)Resources.Load("Prefabs/SoulGroup");}
  }

  // Equipment
  public GameObject defaultShield{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/DefaultShield");}
  }
  public GameObject defaultHair{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/DefaultHair");}
  }
  public GameObject adventureHat{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/AdventurerHat");}
  }
  public GameObject treasureHunterOutfit{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/TreasureHunterOutfit");}
  }  
  public GameObject adventurerOutfit{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/AdventurerOutfit");}
  }
  public GameObject darsonsArmour{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/DarsonsArmour");}
  }
  public GameObject darsonsHelm{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/DarsonsHelm");}
  }
  public GameObject darsonsShield{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/DarsonsShield");}
  }
  public GameObject punisher{
    get{ return (GameObject)Resources.Load("Prefabs/People/Punisher");}
  }
  public GameObject ghoulhideArmour{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/Ghoulhide");}
  }
  public GameObject ghoulhideHelm{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/GhoulhideMask");}
  }
  public GameObject ghoulhideShield{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/GhoulhideShield");}
  }
  public GameObject mercenaryHelm{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/MercenaryHelm");}
  }
  public GameObject mercenarySuit{
    get{ return (GameObject)Resources.Load("Prefabs/Equipment/MercenarySuit");}
  }

  // Finale
  public GameObject finaleCutsceneController{
    get{ return (GameObject)Resources.Load("Prefabs/FinaleCC");}
  }
  public GameObject finaleManager{
    get{ return (GameObject)Resources.Load("Prefabs/FinaleManager");}
  }


  public GameObject spikedClub{ // for usage with armour/hat headgear appearance selection
    get{ return (GameObject)Resources.Load("Prefabs/Weapons/SpikedClub");}
  }

  // Methods
  public void Awake(){
    // cache
    this.levelCreator = LevelCreator.GetLevelCreator();
    // Hero.GetHero() only supplies the starting owner. Update later points actualHero at whichever
    // local hero opens the menu.
    this.actualHero = Hero.GetHero();
    this.IS_AMAZON_FIRE_TV = GameObject.FindWithTag("IS_AMAZON_FIRE_TV");
    this.IS_ANDROID = GameObject.FindWithTag("IS_ANDROID");
    this.IS_IOS = GameObject.FindWithTag("IS_IOS");
  }

  /// <summary>
  /// Runs once per frame. It processes input only when the current owner's menu is not animating,
  /// no conversation or cutscene is running, the black overlay is hidden and the dev console is
  /// closed. All of these checks read actualHero's UI, not the UI of the hero who pressed.
  /// </summary>
  public void Update(){
    if(!actualHero.ui.massiveGui.slidingUp && 
      !actualHero.ui.massiveGui.slidingDown && 
      actualHero.currentConversation == null && 
      actualHero.cutsceneController == null && 
      !actualHero.ui.bigBlackScreenOverlay.gameObject.activeSelf && 
      !actualHero.ui.devConsole.IsOpen()
    ){
      // The loop below rewrites these flags for every hero it checks. After the loop they hold the
      // presses of the hero who triggered detection, or of the last hero checked when nobody
      // pressed.
      bool wantsToPauseOrUnpauseKeyboard = false;
      bool wantsToPauseOrUnpauseMimLib = false;
      bool wantsToBackOutOfMenuMimLib = false;

      // Pausing / unpausing / going back are quite special since they are usually bound to the same key.
      // The escape key only counts for the hero who plays with the keyboard (or for any hero if nobody does).
      Hero keyboardHero = null;
      // Finds the first hero whose input type is Keyboard. With two keyboard heroes, only the
      // first one found owns the Escape key.
      for(int i = 0; i < actualHero.ui.gameInfo.heroes.Count; ++i){
        Hero hero = actualHero.ui.gameInfo.heroes[i];
        if(hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard){
          keyboardHero = hero;
          break;
        }
      }

      Hero heroWhoTriggeredDetection = null;
      // Stops at the first hero in list order who pressed Escape, Pause or GoBack. If several
      // heroes press in the same frame, the hero with the lowest index wins.
      for(int heroIndex = 0; heroIndex < actualHero.ui.gameInfo.heroes.Count; ++heroIndex){
        Hero hero = actualHero.ui.gameInfo.heroes[heroIndex];

        // Escape counts for this hero only if nobody plays with the keyboard or this hero is the
        // keyboard player. For example, with heroes [pad, keyboard], Escape is credited to index 1
        // only.
        wantsToPauseOrUnpauseKeyboard = Input.GetKeyDown(KeyCode.Escape) && (keyboardHero == null || keyboardHero == hero);
        wantsToPauseOrUnpauseMimLib = HeroInput.GetActionDown(MimAction.Pause, hero);
        wantsToBackOutOfMenuMimLib = HeroInput.GetActionDown(MimAction.GoBack, hero);

        if(wantsToPauseOrUnpauseKeyboard || wantsToPauseOrUnpauseMimLib || wantsToBackOutOfMenuMimLib){
          heroWhoTriggeredDetection = hero;
          break;
        }
      }
      // Ownership moves only when the pressing hero's menu is not already showing. While a menu is
      // visible, a press acts on the current actualHero's menu instead of taking it over.
      if(heroWhoTriggeredDetection != null && !heroWhoTriggeredDetection.ui.massiveGui.IsVisible){
        actualHero = heroWhoTriggeredDetection;
        actualHero.ui.massiveGui.hero = actualHero;
      }

      // The flags still hold the values of the triggering hero here, so this branch runs only when
      // some hero pressed Pause, GoBack or Escape.
      if(wantsToPauseOrUnpauseKeyboard || wantsToPauseOrUnpauseMimLib || wantsToBackOutOfMenuMimLib){
        // if we are at a page that is a drilldown of another, then go back the level using either esc or b-key (on controller)
        if(actualHero.ui.massiveGui.gameObject.activeSelf){
          // Escape and GoBack step up one level from a drilldown page and play the back sound.
          // Pause, or any of the three keys on a page without a parent, closes the menu and
          // resumes the game.
          if(actualHero.ui.massiveGui.currentCategory.parentCategory != null && (wantsToPauseOrUnpauseKeyboard || wantsToBackOutOfMenuMimLib)){
            actualHero.ui.massiveGui.currentCategory.parentCategory.SetAsCurrentCategory();
            actualHero.ui.vm.PlaySoundEffect(actualHero.ui.massiveGui.leftPanel.backSound);
          }else{
            actualHero.ui.massiveGui.SlideDownAndResumeGame();
          }
        }else if(!actualHero.ui.massiveGui.gameObject.activeSelf){
          // open menu up
          if(wantsToPauseOrUnpauseKeyboard || wantsToPauseOrUnpauseMimLib){
            // Pausing is refused while the player column manager is active, so the menu cannot
            // open on top of it.
            if(!actualHero.ui.playerColumnManager.gameObject.activeSelf){
              actualHero.ui.massiveGui.mainCat.SetAsCurrentCategory();
              // Setting timeScale to zero freezes time-scaled gameplay while the main category is
              // shown. SlideDownAndResumeGame is the path used above to leave this state.
              Time.timeScale = 0.0f;
              actualHero.ui.massiveGui.SlideUp();
              // Hands screen sleep back to the device's own setting while paused.
              Screen.sleepTimeout = SleepTimeout.SystemSetting;
              CursorManager.LockCursorToWindow(false);
            }
          }
        }
      }else{
        // This branch is reached only when no hero pressed a pause or back key, so
        // heroWhoTriggeredDetection is still null here. It is set only if a hero pressed
        // ShowInventory, again with the lowest index winning.
        bool wantsToShowInventoryMimLib = false;
        for(int heroIndex = 0; heroIndex < actualHero.ui.gameInfo.heroes.Count; ++heroIndex){
          Hero hero = actualHero.ui.gameInfo.heroes[heroIndex];
          wantsToShowInventoryMimLib = HeroInput.GetActionDown(MimAction.ShowInventory, hero);
          if(wantsToShowInventoryMimLib){
            heroWhoTriggeredDetection = hero;
            break;
          }
        }
        // Unlike the pause path, inventory ownership moves even when that hero's menu is already
        // visible.
        if(heroWhoTriggeredDetection != null){
          actualHero = heroWhoTriggeredDetection;
          actualHero.ui.massiveGui.hero = actualHero;
        }

        // inventory
        if(wantsToShowInventoryMimLib && !actualHero.ui.devConsole.IsOpen()){
          // Opening the inventory refreshes the weapon, outfit, shield, potion and headgear lists
          // for the new owner before sliding up. This path does not change Time.timeScale, so the
          // game keeps running behind the inventory.
          if(!actualHero.ui.massiveGui.gameObject.activeSelf){
            actualHero.ui.massiveGui.inventoryCat.SetAsCurrentCategory();
            actualHero.ui.massiveGui.hero = actualHero;
            actualHero.ui.massiveGui.UpdateWeaponItems();
            actualHero.ui.massiveGui.UpdateOutfitItems();
            actualHero.ui.massiveGui.UpdateShieldItems();
            actualHero.ui.massiveGui.UpdatePotionItems();
            actualHero.ui.massiveGui.UpdateHeadgearItems();
            // Only heroes with a mobile button area carry the garment hint, so the null check
            // keeps other platforms out of this block.
            if(actualHero.mobileButtonArea != null){
              // Simply SetAsCurrentCategory on the inventory cat will still lead to the 'you acquired a garment' item being there!
              if(actualHero.mobileButtonArea.youAcquiredAGarment.activeSelf){
                actualHero.mobileButtonArea.youAcquiredAGarment.SetActive(false);
                actualHero.mobileButtonArea.needToShowHowToOpenInventory = false;
              }
            }
            // The panel slides up only after the category and all item lists are set, so it shows
            // the current hero's items.
            actualHero.ui.massiveGui.SlideUp();
          }else{
            // Pressing inventory again closes the menu only when the current page lies under the
            // inventory root. If the hero has moved into another branch, such as the pause menu,
            // the press is ignored.
            if(actualHero.ui.massiveGui.currentCategory.GetRootCategory() == actualHero.ui.massiveGui.inventoryCat){
              actualHero.ui.massiveGui.SlideDown();
            }
          }
        }
      }
    }
  }

  // static on prefabmaster because of bomb and baseballgrenade resemblance
  public static void PushRigidbodiesFromExplosion(Collider2D[] colliders, GameObject explosionProducer, int damage, Hero hero, bool damageIsCrit, bool explosionIsCold, bool explosionCausesFireDots, int totalNonAllocCollidersHit = -1){ // totalNonAllocCollidersHit set to -1 in case you are passing in a collider array that is not of the NonAlloc variety
    // Holds the hero component found on a hero-layer collider. It is separate from the hero
    // parameter, which is the hero credited for the damage and whose UI shows damage text and
    // logs.
    Hero heroRef = null;
    System.Text.StringBuilder sb; // convenience
    // NonAlloc overlap queries fill a reusable buffer and return a count, and entries past that
    // count may be stale. For example, a buffer of 16 with 3 hits is passed with 3, so only
    // indices 0 to 2 are read. With the default of -1, the whole array is used.
    int totalCollidersHit = totalNonAllocCollidersHit < 0 ? colliders.Length : totalNonAllocCollidersHit;
    if(totalCollidersHit > 0){
      // We need just the unique game objects from the array, as multiple colliders on the same monster show up here

      List<GameObject> thingsHitByExplosion = new List<GameObject>();

      // Set only for living monsters hit by grenades or rockets and never cleared inside the loop.
      // Once set, every later monster in the same explosion also grants health-on-hit and adds to
      // damageDealt, even one already at zero health.
      bool healthGainedFromExplosion = false;
      bool bloatExplosion = false;
      // A Bloat is identified by the producer's Monster component. Bloat explosions stun other
      // monsters instead of damaging them, and use Acid damage against heroes.
      if(explosionProducer.CompareTag("Monster")){
        Monster monster = explosionProducer.GetComponent<Monster>();
        if(monster.monsterType == MonsterType.Bloat){
          bloatExplosion = true;
        }
      }

      // Each pass handles one collider, but the work is skipped if its GameObject was already
      // handled earlier in this call.
      for(int i = 0; i < totalCollidersHit; ++i){
        Collider2D col = colliders[i];
        float multiplier = 1.0f;
        // The knockback multiplier is chosen per collider. A grenade rolls a new 1.3 to 1.6 each
        // time, the level-up soul explosion and a bloat use 1.5, and lightning keeps 1 but emits
        // 18 sparks at every collider, including duplicates. A lightning collider's multiplier
        // stays 1.
        if(explosionProducer.CompareTag("BaseballGrenade")){ multiplier *= UnityEngine.Random.Range(1.3f, 1.6f); }
        else if(explosionProducer.CompareTag("LightningBoltGroup")){
          hero.ui.lightningSparksHit.transform.position = col.transform.position;
          hero.ui.lightningSparksHit.Emit(18);
        }else if(explosionProducer.name == "LevelUpSoulExplosion"){ // Vial does not have a right prototype name, hence why we check for an obj name
          multiplier *= 1.5f;
        }else if(bloatExplosion){
          multiplier *= 1.5f;
        }

        // Several colliders on one monster would otherwise deal damage and apply force several
        // times. The list records GameObjects, and a linear Contains is enough for the few objects
        // one blast touches.
        if(!thingsHitByExplosion.Contains(col.gameObject)){
          Vector3 floatingTextPos = Vector3.zero;
          // The cases key off Unity physics layer numbers, so moving an object to another layer
          // changes how explosions treat it. Layers not listed, and layer 21, are only recorded as
          // hit.
          switch(col.gameObject.layer){
            case 8: // monster
              Monster monster = col.gameObject.GetComponent<Monster>();
              if(monster != null){
                // Damage text and combat-log lines appear only for monsters still alive. Damage,
                // burn, icicles and knockback below are still applied to monsters at zero health.
                // A crit scales the font by 1.25.
                if(monster.health > 0){
                  floatingTextPos = monster.floatingTextSpawnPoint == null ? col.transform.position : monster.floatingTextSpawnPoint.transform.position;
                  FloatingText.CreateFloatingText(col.transform.position, FloatingText.FormatDamageForText(damage), Color.white, damageIsCrit ? (int)(FloatingText.DamageDealtFontSize * 1.25f) : FloatingText.DamageDealtFontSize, hero);
                  string monsterNameForCombatLog = CombatLog.FormatStringWithColorTag(monster.LocalisedNameForCombatLog, monster.GetEntityType());
                  // Only grenade, lightning and rocket producers write a monster-hit log line.
                  // Other producers, such as a bloat or a fire mage ball, deal damage without
                  // logging it here.
                  switch(explosionProducer.tag){
                    case "BaseballGrenade":
                      healthGainedFromExplosion = true;
                      sb = new System.Text.StringBuilder();
                      sb.Append(LanguageManager.GetString("Combat_YourGrenadeExplosionShreddedMonsterForXDamage"));
                      sb.Replace("%COLOR_ON%", "<color=" + BaseballGrenade.fontColor + ">");
                      sb.Replace("%COLOR_OFF%", "</color>");
                      sb.Replace("%MONSTER_NAME%", monsterNameForCombatLog);
                      sb.Replace("%NUMBER%", damage.ToString());
                      hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), hero.ui.combatLog.grenadeTexture);
                      break;
                    case "LightningBoltGroup":
                      sb = new System.Text.StringBuilder();
                      sb.Append(LanguageManager.GetString("Combat_ConductorLightningZappedMonsterForXDamage"));
                      sb.Replace("%COLOR_ON%", "<color=" + Conductor.fontColor + ">");
                      sb.Replace("%COLOR_OFF%", "</color>");
                      sb.Replace("%MONSTER_NAME%", monsterNameForCombatLog);
                      sb.Replace("%NUMBER%", damage.ToString());
                      hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), hero.ui.combatLog.conductorTexture);
                      break;
                    case "RocketLauncherRocket":
                      healthGainedFromExplosion = true;
                      sb = new System.Text.StringBuilder();
                      sb.Append(LanguageManager.GetString("Combat_YourRocketLauncherHitMonsterForXDamage"));
                      sb.Replace("%COLOR_ON%", "<color=" + RocketLauncher.fontColor + ">");
                      sb.Replace("%COLOR_OFF%", "</color>");
                      sb.Replace("%MONSTER_STRING%", monsterNameForCombatLog);
                      sb.Replace("%NUMBER%", damage.ToString());
                      hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), hero.ui.combatLog.rocketLauncherTexture);
                      break;
                  }
                }
                // A bloat blast stuns every other monster it reaches. Other bloats are also told
                // to Slay after 0.3 seconds, which can set off a chain of bloat explosions.
                if(bloatExplosion && col.gameObject != explosionProducer){
                  if(monster.monsterIsStunned != null){
                    monster.monsterIsStunned.Stun();
                  }else{
                    Debug.LogError(col.gameObject.name + " does not have a MonsterIsStunned component!");
                  }
                  if(monster.monsterType == MonsterType.Bloat){
                    col.gameObject.GetComponent<Bloat>().Invoke("Slay", 0.3f);
                  }
                }
                // Stats and health-on-hit use the requested damage, not what the monster actually
                // lost.
                if(healthGainedFromExplosion){
                  hero.passives.GiveHealthOnHit();
                  hero.stats.damageDealt += damage;
                }
                // A bloat blast damages only the producing bloat itself. Every other monster was
                // stunned above and takes no damage or status effect.
                if(bloatExplosion && col.gameObject != explosionProducer){
                  // do nothing
                }else{
                  monster.DealDamage(damage, DamageImpactType.Explosion, explosionProducer, damageIsCrit, hero);
                  if(explosionIsCold){
                    monster.ActivateIcicles();
                  }
                  if(explosionCausesFireDots){
                    monster.ApplyFireDot(damage, hero);
                  }
                }
                
                // Knockback pushes away from the producer on x: 80 to 120 to the right if the
                // monster is to the right of it, otherwise to the left. Lift is 110 to 130, and
                // the multiplier scales both, so a grenade at 1.5 turns (100, 120) into (150,
                // 180). This needs a Rigidbody2D on the monster.
                float horizontalForce;
                Vector3 colPos = col.gameObject.transform.position;
                if(colPos.x > explosionProducer.transform.position.x){
                  horizontalForce = UnityEngine.Random.Range(80.0f, 120.0f);
                }else{
                  horizontalForce = -UnityEngine.Random.Range(80.0f, 120.0f);
                }

                col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(horizontalForce, UnityEngine.Random.Range(110.0f, 130.0f)) * multiplier);
              }
            break;
            // Loot is handed to Monster.MakeLootFly with the producer, the same as food on layer
            // 22.
            case 9: // non-monster loots
              Monster.MakeLootFly(col.gameObject, explosionProducer);
            break;
            // A hero-layer object must carry a Hero component, since its combat log is read before
            // any check. Blocking is tested against the producer's position.
            case 13: // hero
              heroRef = col.gameObject.GetComponent<Hero>();
              CombatLog heroCbtLog = heroRef.ui.combatLog;
              // A blocked blast costs no health but still shakes the screen, counts a shield
              // block, vibrates the shield and shows Blocked text. The upward push at the end of
              // this case still applies.
              if(heroRef.CanBlockExplosion(explosionProducer.transform.position)){
                heroRef.ShakeScreen();

                if(explosionProducer.CompareTag("LightningBoltGroup")){
                  heroRef.ui.vm.PlaySoundEffect(heroRef.shieldBlockAudioSource);
                  heroRef.lightningBlockSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                  heroRef.ui.vm.PlaySoundEffect(heroRef.lightningBlockSound);
                }
                heroRef.stats.shieldBlocks += 1; // record a block
                heroRef.shield.Vibrate();

                FloatingText.CreateFloatingText(col.transform.position, LanguageManager.GetString("Combat_Blocked"), Color.white, FloatingText.BlockedFontSize, heroRef);  
                switch(explosionProducer.tag){
                  case "BaseballGrenade":
                    sb = new System.Text.StringBuilder();
                    sb.Append(LanguageManager.GetString("Combat_YourShieldBlockedYourGrenadeExplosion"));
                    sb.Replace("%SHIELD_COLOR%", "<color=" + Shield.fontColor + ">");
                    sb.Replace("%GRENADE_COLOR%", "<color=" + BaseballGrenade.fontColor + ">");
                    sb.Replace("%COLOR_OFF%", "</color>");
                    heroCbtLog.AddEntryWithTextures(sb.ToString(), heroCbtLog.shieldTexture, heroCbtLog.shieldTexture, heroCbtLog.fireMageTextureLeft);
                    break;
                  case "FireMageFlameBall":
                    sb = new System.Text.StringBuilder();
                    sb.Append(LanguageManager.GetString("Combat_YourShieldBlockedFireMageFlameball"));
                    sb.Replace("%SHIELD_COLOR%", "<color=" + Shield.fontColor + ">");
                    sb.Replace("%FIREMAGE_COLOR%", "<color=" + FireMage.fontColor + ">");
                    sb.Replace("%COLOR_OFF%", "</color>");
                    heroCbtLog.AddEntryWithTextures(sb.ToString(), heroCbtLog.shieldTexture, heroCbtLog.shieldTexture, heroCbtLog.fireMageTextureLeft);
                    break;
                  case "LightningBoltGroup":
                    sb = new System.Text.StringBuilder();
                    sb.Append(LanguageManager.GetString("Combat_YourShieldBlockedConductorLightning"));
                    sb.Replace("%SHIELD_COLOR%", "<color=" + Shield.fontColor + ">");
                    sb.Replace("%CONDUCTOR_COLOR%", "<color=" + Conductor.fontColor + ">");
                    sb.Replace("%COLOR_OFF%", "</color>");
                    heroCbtLog.AddEntryWithTextures(sb.ToString(), heroCbtLog.shieldTexture, heroCbtLog.shieldTexture, heroCbtLog.conductorTextureLeft);
                    break;
                }
              }else{
                // A hero who cannot take damage gets neither block nor hit feedback, only the
                // upward push below.
                if(heroRef.CanTakeDamage()){
                  floatingTextPos = heroRef.floatingTextSpawnPoint == null ? col.transform.position : heroRef.floatingTextSpawnPoint.transform.position;
                  heroRef.ui.prefabMaster.CreateBloodSplat(heroRef.transform.position);
                  heroRef.ui.EmitBloodSplashAtPosition(heroRef.transform.position);
                  // Starts at the full damage and Fire element. A rocket is capped at a third of
                  // the hero's max health: with max health 90 and damage 50, RoundToInt(29.97) is
                  // 30, so the hero takes 30.
                  int damageAppliedToHero = damage;
                  ElementType damageElementType = ElementType.Fire;
                  if(explosionProducer.CompareTag("RocketLauncherRocket")){
                    damageAppliedToHero = Mathf.Min(Mathf.RoundToInt(heroRef.maxHealth * 0.333f), damageAppliedToHero);
                  }else if(explosionProducer.CompareTag("BaseballGrenade")){
                    // do nothing extra
                  }else{
                    if(bloatExplosion){
                      damageElementType = ElementType.Acid;
                    }else if(explosionProducer.CompareTag("LightningBoltGroup")){
                      damageElementType = ElementType.Lightning;
                    }
                  }
                  // These flags mark the hero as hit by the player's own grenade or rocket.
                  if(explosionProducer.CompareTag("BaseballGrenade")){
                    heroRef.hitByGrenade = true;
                  }else if(explosionProducer.CompareTag("RocketLauncherRocket")){
                    heroRef.hitByRocketLauncher = true;
                  }
                  // The value DealDamage returns, not the requested damage, is what the log lines
                  // and floating text below report.
                  int damageDealt = heroRef.DealDamage(damageAppliedToHero, damageElementType);
                  // A bloat producer carries the Monster tag, so none of the switch cases below
                  // match it. This block gives it its own log line and stuns the hero.
                  if(bloatExplosion){
                    sb = new System.Text.StringBuilder();
                    sb.Append(LanguageManager.GetString("Combat_BloatExplosionNippedYouForXDamage"));
                    sb.Replace("%COLOR_ON%", "<color=" + Bloat.fontColor + ">");
                    sb.Replace("%COLOR_OFF%", "</color>");
                    sb.Replace("%NUMBER%", damageDealt.ToString());
                    heroCbtLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(sb.ToString()), heroCbtLog.bloatTexture, heroCbtLog.bloatTexture, heroCbtLog.bloatTexture);
                    Bloat.StunHero(heroRef);
                  }
                  // A producer tag not listed here still deals damage but writes no combat-log
                  // line. Floating text appears either way.
                  switch(explosionProducer.tag){
                    case "BaseballGrenade":
                      sb = new System.Text.StringBuilder();
                      sb.Append(LanguageManager.GetString("Combat_YourGrenadeExplosionHitYouForXDamage"));
                      sb.Replace("%COLOR_ON%", "<color=" + BaseballGrenade.fontColor + ">");
                      sb.Replace("%COLOR_OFF%", "</color>");
                      sb.Replace("%NUMBER%", damageDealt.ToString());
                      heroCbtLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(sb.ToString()), heroCbtLog.grenadeTexture, heroCbtLog.shieldTexture, heroCbtLog.fireMageTextureLeft);
                      break;
                    case "FireMageFlameBall":
                      sb = new System.Text.StringBuilder();
                      sb.Append(LanguageManager.GetString("Combat_FireMageFlameballBlazedYouForXDamage"));
                      sb.Replace("%COLOR_ON%", "<color=" + FireMage.fontColor + ">");
                      sb.Replace("%COLOR_OFF%", "</color>");
                      sb.Replace("%NUMBER%", damageDealt.ToString());
                      heroCbtLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(sb.ToString()), heroCbtLog.fireMageTexture, heroCbtLog.fireMageFlameBallTexture, heroCbtLog.heroTextureLeft);
                      break;
                    case "LightningBoltGroup":
                      // The element type was already set to Lightning before DealDamage ran.
                      damageElementType = ElementType.Lightning;
                      sb = new System.Text.StringBuilder();
                      sb.Append(LanguageManager.GetString("Combat_ConductorLightningZappedYouForXDamage"));
                      sb.Replace("%COLOR_ON%", "<color=" + Conductor.fontColor + ">");
                      sb.Replace("%COLOR_OFF%", "</color>");
                      sb.Replace("%NUMBER%", damageDealt.ToString());
                      heroCbtLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(sb.ToString()), heroCbtLog.conductorTexture, heroCbtLog.lightningTexture, heroCbtLog.heroTextureLeft);
                      break;
                    case "RocketLauncherRocket":
                      sb = new System.Text.StringBuilder();
                      sb.Append(LanguageManager.GetString("Combat_YourRocketLauncherHitYouForXDamage"));
                      sb.Replace("%COLOR_ON%", "<color=" + RocketLauncher.fontColor + ">");
                      sb.Replace("%COLOR_OFF%", "</color>");
                      sb.Replace("%NUMBER%", damageDealt.ToString());
                      heroCbtLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(sb.ToString()), heroCbtLog.rocketLauncherTexture);
                      break;
                  }

                  FloatingText.CreateFloatingText(floatingTextPos, FloatingText.FormatDamageForText(damageDealt), Color.white, FloatingText.HeroTookDamageFontSize, heroRef); 
                }
              }

              // The upward push, 100 times the multiplier, is skipped while the hero is
              // waypointing. It otherwise applies whether the blast was blocked, dealt damage or
              // neither.
              if(!heroRef.isWaypointing){
                col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0f, 100.0f) * multiplier);
              }
            break;
            // Any explosion reaching a bomb sets that bomb off, so bombs chain through each other.
            // The object must carry a Bomb component.
            case 17: // bomb
              Bomb bomb = col.gameObject.GetComponent<Bomb>();
              bomb.Explode();
            break;
            case 20: // scenery
              // Falls back to Hero.GetHero() when no hero was passed. Because the parameter itself
              // is reassigned, later colliders in the same call also receive this hero, for
              // example as the credited damage dealer.
              if(hero == null){
                hero = Hero.GetHero();
              }
              hero.ShakeScreen();
            break;
            case 22: // food
              Monster.MakeLootFly(col.gameObject, explosionProducer);
            break;
            case 10: // Baseball Grenade, Rocket Launcher Rocket
              // Only lightning detonates grenades and rockets it touches. Other explosions leave
              // them alone, and an object with neither component is ignored.
              if(explosionProducer.CompareTag("LightningBoltGroup")){ // detonate another maybe
                BaseballGrenade grenade = col.gameObject.GetComponent<BaseballGrenade>();
                if(grenade != null){
                  grenade.Explode();
                }else{
                  RocketLauncherRocket rLauncherRocket = col.gameObject.GetComponent<RocketLauncherRocket>();
                  if(rLauncherRocket != null){
                    rLauncherRocket.Explode();
                  }
                }
              }
            break;
            case 21: // weapon
            break;
          }
          // Recording the object after handling it means any later collider of the same object in
          // this array is skipped.
          thingsHitByExplosion.Add(col.gameObject);
        }
      }
    }
  }

  /// <summary>
  /// Searches the scene by tag on every call instead of caching the result. An object tagged
  /// PrefabMaster must exist, or the GetComponent call on the missing result throws.
  /// </summary>
  public static PrefabMaster GetPrefabMaster(){
    return GameObject.FindGameObjectWithTag("PrefabMaster").GetComponent<PrefabMaster>();
  }

  /// <summary>
  /// Returns null without spawning anything when blood is turned off in settings, so callers must
  /// allow for a null result.
  /// </summary>
  public GameObject CreateBloodSplat(Vector3 position){
    if(SettingsManager.Global.savedSettings.allowBlood){
      // The int overload of Random.Range excludes its upper bound, so every index from 0 to Length
      // - 1 can be picked.
      Sprite randomSprite = bloodSplats[Random.Range(0, bloodSplats.Length)];
      GameObject bloodSplat = (GameObject)Instantiate(bloodSplatPrefab, position, Quaternion.identity);
      // Jitters the spawn point by up to half a unit on x and y so repeated splats at one spot do
      // not stack exactly.
      bloodSplat.transform.position = bloodSplat.transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f));
      bloodSplat.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0.0f, 360.0f));
      bloodSplat.GetComponent<SpriteRenderer>().sprite = randomSprite;

      // Scale is 0.5 to 0.6 on x and y, and the prefab's own z scale is kept.
      float size = Random.Range(0.5f, 0.6f); // from minSize to maxSize
      bloodSplat.transform.localScale = new Vector3(size, size, bloodSplat.transform.localScale.z);

      // Random.Range(0, 2) yields 0 or 1, so half of all splats are mirrored by negating x scale.
      if(Random.Range(0, 2) == 1){
        Vector3 flippedScale = bloodSplat.transform.localScale;
        flippedScale.x *= -1.0f;
        bloodSplat.transform.localScale = flippedScale;
      }
      // Parents the splat into the current level through actualHero's level creator, then passes
      // that level's LevelCreatorRoom to Decal.Init. The container must therefore carry a
      // LevelCreatorRoom.
      this.actualHero.levelCreator.AddToCurrentLevel(bloodSplat);

      bloodSplat.GetComponent<Decal>().Init(actualHero.levelCreator.currentLevelContainer.GetComponent<LevelCreatorRoom>());

      return bloodSplat; 
    }

    return null;
  }

  public void CreateScorchMark(Vector3 position){
    // A missing AllowScorchMarks key counts as allowed. Only a stored 0 turns scorch marks off.
    if(PlayerPrefs.HasKey("AllowScorchMarks") && PlayerPrefs.GetInt("AllowScorchMarks") == 0){
      return; // player doesn't want scorch marks
    }

    // Each platform filter keeps a mark with a fixed chance: about 10% on Fire TV and 20% on iOS
    // or Android. Combined with the final 60% roll, that is about 6% on Fire TV, 12% on mobile and
    // 60% elsewhere, and about 1.2% if both kinds of marker are present.
    if(IS_AMAZON_FIRE_TV != null && Random.Range(0.0f, 1.0f) > 0.1f){
      return; // less likely to show up on amazon fire tv because of its smaller memory budget
    }

    if(IS_IOS != null || IS_ANDROID != null){
      if(Random.Range(0.0f, 1.0f) > 0.2f){
        return; // less likely to show up on mobile because of its smaller memory budget
      }
    }

    // Random.Range with floats can return 1.0, so each roll is slightly off an exact percentage.
    if(Random.Range(0.0f, 1.0f) >= 0.6f){
      // only 60% of the scorch marks spawn ---- looks nicer this way too.
      return;
    }

    // Scorch marks get a random spin but keep the prefab's scale. Like blood splats, they are
    // parented into the current level and given its LevelCreatorRoom.
    GameObject bombScorched = (GameObject)Instantiate(scorchMarkPrefab, position, Quaternion.identity);
    bombScorched.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0.0f, 360.0f));
    this.actualHero.levelCreator.AddToCurrentLevel(bombScorched);

    bombScorched.GetComponent<Decal>().Init(actualHero.levelCreator.currentLevelContainer.GetComponent<LevelCreatorRoom>());
  }

  /// <summary>
  /// Spawns the soul prefab unrotated at the given spot and adds it to actualHero's current level.
  /// It returns nothing, so callers cannot touch the new soul afterwards.
  /// </summary>
  public void CreateSoul(Vector3 position){
    GameObject newSoul = (GameObject)Instantiate(soul, position, Quaternion.identity);
    this.actualHero.levelCreator.AddToCurrentLevel(newSoul);
  }
}
