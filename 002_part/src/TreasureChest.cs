using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreasureChest : MonoBehaviour {
    public static String fontColor = "#af6a37";
    public SpriteRenderer lid;
    public ParticleSystem sparkles;
    public SpriteRenderer glow;
    public float glowAlphaMaxPercentage;
    public float lidMaxLocalYPosition;
    public TreasureChestState state;
    public AudioSource openingSound;
    public AudioSource closingSound;
    public SmoothStepHelper ssh; //for animating the chest opening/closing

    public GameObject loot;
    //currently the loot objects are already position so that they look nice when the chest is opening.
    //For animation purposes, I store the loot's original local scale here.
    public float lootOrigScaleX;
    public float lootOrigScaleY;

    public TreasureChestContents contents; //This is the invisible bar behind the lid
    public GameObject sprites; //This is the parent of everything! (Or everything but the light column)
    public bool justHadLoot;
    public List<GameObject> possibleContents = new List<GameObject>();

    public ParticleSystem shine2;

    public Hero hero;

    public bool hasBeenOpened;

    public bool lockedByBoss;
    public ParticleSystem bossParticles;
    public ParticleSystem bossParticlesFinale;
    public AudioSource unbossedSound;
    public SpriteRenderer unbossedGlow;

    public bool lockedByElite;

    /// <summary>
    /// Hands the loot to the hero. When equip is false the item is still equipped, so it is
    /// registered, and then the earlier item is put back, which leaves the new one marked as new.
    /// </summary>
    public static void InitLootForHero(TreasureChest treasureChest, GameObject loot, Hero hero, bool equip) {
        EquipmentAttributes equipmentAttributes = loot.GetComponent<EquipmentAttributes>();
        var inventoryItem = loot.GetComponent<InventoryItem>();
        var garment = loot.GetComponent<Garment>();
        var shield = loot.GetComponent<Shield>();

        if (inventoryItem != null) { //Weapons are InventoryItems, and therefore need to be added to the inventory.
            // AddItemToInventory can return a different object from the one passed in, so loot is
            // replaced here and the chest reference is updated below.
            loot = hero.inventory.AddItemToInventory(inventoryItem);

            if (hero.mobileButtonArea != null && hero.mobileButtonArea.needToShowHowToSwitchItems) {
                hero.mobileButtonArea.needToShowHowToSwitchItems = false;
            }
        } else {
            if (hero.mobileButtonArea != null && hero.mobileButtonArea.needToShowHowToOpenInventory) {
                hero.mobileButtonArea.needToShowHowToOpenInventory = false;
            }
        }

        if (treasureChest != null && loot != treasureChest.loot) { //This is just to change the sprite! Shouldn't generally occur.
            //Though this will happen for weapons (and adding weapons to the inventory actually returns a different object!)
            treasureChest.loot = loot;
        }

        //Make sure the sprite is facing the proper direction
        Vector3 newScale = loot.transform.localScale;
        // The sign is cleared because the chest may have flipped the loot; the facing is decided
        // again from this positive scale.
        newScale.x = Mathf.Abs(loot.transform.localScale.x); //Make sure it's positive x. After that we will decide if it should be negative for our specific case later
        loot.transform.localScale = newScale;

        switch (loot.tag) {
            case "MrBiggunsWeapon":
                loot.name = "Mr Bigguns Weapon";
                loot.GetComponent<MrBiggunsWeapon>().enabled = true;
                break;
            case "Axe":
                loot.name = "Axe";
                loot.GetComponent<Axe>().enabled = true;
                break;
            case "SpikedClub":
                loot.name = "Spiked Club";
                loot.GetComponent<SpikedClub>().enabled = true;
                break;
            case "RocketLauncher":
                loot.name = "Rocket Launcher";
                loot.GetComponent<RocketLauncher>().enabled = true;
                break;
            case "Katana":
                loot.name = "Katana";
                loot.GetComponent<Katana>().enabled = true;
                break;
            case "BaseballGrenade":
                loot.name = "Grenades";
                loot.GetComponent<BaseballGrenade>().enabled = true;
                break;
            case "HealthPotion":
                loot.name = "Health Potion";
                break;
            case "AntiStunPotion":
                loot.name = "Anti-stun Potion";
                break;
            case "EmeraldDagger":
                loot.name = "Emerald Dagger";
                loot.GetComponent<EmeraldDagger>().enabled = true;
                break;
            case "IceWand":
                loot.name = "Ice Wand";
                break;
            case "Flamethrower":
                loot.name = "Flamethrower";
                break;
            case "FriendlyBow":
                loot.name = "Bow & Arrow";
                break;
            default: break;
        }

        var previouslyEquippedItem = hero.inventory.equippedItem;

        if (loot.GetComponent<Weapon2>() != null) {
            FloatingText.CreateFloatingText(hero.transform.position, LanguageManager.GetLocalisedSimpleLootNameFromLootTag(loot.tag) + "!", Color.white, FloatingText.TreasureChestLootFontSize, hero);

            //This happens before we replace the hero's current inventory item. If the hero opted to "not equip" then we add it and then immediately swap it back so nothing really happens.
            if (equip) {
                hero.inventory.Equip(loot, true);
            } else {
                if (equipmentAttributes != null) {
                    equipmentAttributes.isNew = true;
                }

                hero.inventory.Equip(loot);
                // If the hero had an item, we switch back to it, as the consumable path does.
                if (previouslyEquippedItem != null) {
                    hero.inventory.Equip(previouslyEquippedItem.gameObject);
                }
            }
        } else if (loot.GetComponent<Consumable>() != null) {
            if (equip) {
                hero.inventory.Equip(loot, true);
            } else {
                hero.inventory.Equip(loot);
                //If the hero had an item, we switch back to it.
                if (previouslyEquippedItem != null) {
                    // Equip must be called rather than just reactivating the old item, or the
                    // potion stays equipped and gets used along with it.
                    hero.inventory.Equip(previouslyEquippedItem.gameObject); //This line is necessary (as opposed to just setting it to active). Because otherwise they just had the potion equipped and it happens to be used then, too :(
                    if (hero.inventory.equippedItem.GetComponent<Consumable>() == null) { //And if the hero had e.g. a weapon, we hide the equipment text
                        hero.ui.heroEquipmentText.SetActive(false);
                    }
                }
            }

            FloatingText.CreateFloatingText(hero.transform.position, "+1 " + LanguageManager.GetLocalisedSimpleLootNameFromLootTag(loot.tag), Color.white, FloatingText.TreasureChestLootFontSize, hero);
        } else if (garment != null) {
            if (equip) {
                garment.Equip(hero);
            } else {
                //If the hero had an item of the same type, we switch to it.
                Garment heroEquippedGarment = null;

                if (garment.GetComponent<Outfit>() != null) {
                    heroEquippedGarment = hero.outfit;
                } else if (garment.GetComponent<Hat>() != null) {
                    heroEquippedGarment = hero.hat;
                }

                // Equipping and then re-equipping the old garment is how a garment gets registered
                // without being worn; with no old garment of that kind, the new one stays on.
                garment.Equip(hero);

                if (heroEquippedGarment != null) {
                    heroEquippedGarment.Equip(hero);

                    if (equipmentAttributes != null) {
                        equipmentAttributes.isNew = true;
                    }
                } //The else case shouldn't really exist because if the equipment attributes are null then you can't not equip something.
            }
        } else if (shield != null) {
            shield.spriteRenderer.sortingLayerName = "PathDwellers1";
            shield.shadow.sortingLayerName = "PathDwellers1";

            var heroEquippedShield = hero.shield;

            shield.Equip(hero);
            shield.enabled = true;

            if (!equip) {
                if (heroEquippedShield != null) {
                    heroEquippedShield.Equip(hero);
                }

                if (equipmentAttributes != null) {
                    equipmentAttributes.isNew = true;
                }
            }
        }
    }

    public void Init(Hero newHero) {
        if (lockedByBoss || lockedByElite) {
            bossParticles.enableEmission = true;
        }

        //Set some variables
        glowAlphaMaxPercentage = 0.12f;
        lidMaxLocalYPosition = 1.1f;
        sparkles.enableEmission = false;

        //Set the hero
        hero = newHero;

        //Initializing the loot
        Weapon2 weapon = null;
        Shield shield = null;
        var challengeType = ChallengeManager.Get().currentChallenge.type;

        if (hero.ui.devConsole.spawnChestWithShield) {
            // Each debug flag keeps re-rolling uniformly from possibleContents until the wanted
            // component appears, so the loop never ends if no prefab in the list has it.
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                // Rejected rolls are destroyed before retrying, so only the accepted loot survives
                // the loop.
                if (loot.GetComponent<Shield>() == null) { //If we spawned in a chest containing anything other than a shield, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithKatana) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<Katana>() == null) { //If we spawned in a chest containing anything other than a katana, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithIceWand) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<IceWand>() == null) { //If we spawned in a chest containing anything other than an ice wand, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithAxe) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<Axe>() == null) { //If we spawned in a chest containing anything other than an axe, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithEmeraldDagger) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<EmeraldDagger>() == null) { //If we spawned in a chest containing anything other than an emerald dagger, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithFlamethrower) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<Flamethrower>() == null) { //If we spawned in a chest containing anything other than a flamethrower, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithGrenades) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<BaseballGrenade>() == null) { //If we spawned in a chest containing anything other than grenades, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithRocketLauncher) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<RocketLauncher>() == null) { //If we spawned in a chest containing anything other than a rocket launcher, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithClub) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<SpikedClub>() == null) { //If we spawned in a chest containing anything other than a club, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithConsumable) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<Consumable>() == null) { //If we spawned in a chest containing anything other than a consumable, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithHeadgear) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<Hat>() == null) { //If we spawned in a chest containing anything other than headgear, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.ui.devConsole.spawnChestWithOutfit) {
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<Outfit>() == null) { //If we spawned in a chest containing anything other than an outfit, go again
                    Destroy(loot);
                    loot = null;
                }
            }
        } else if (hero.needToSpawnChestWithWeapon && challengeType != ChallengeType.ShieldChallenge) { //This is only true if no room has a chest with a weapon. (Chests without a weapon can still appear)
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);

                if (loot.GetComponent<Weapon2>() == null) { //If we spawned in a chest containing anything other than a weapon, go again
                    Destroy(loot);
                    loot = null;
                } else if (challengeType == ChallengeType.AxeChallenge && loot.GetComponent<Axe>() == null) {
                    Destroy(loot);
                    loot = null;
                } else if (challengeType == ChallengeType.EmeraldDaggerChallenge && loot.GetComponent<EmeraldDagger>() == null) {
                    Destroy(loot);
                    loot = null;
                } else if (challengeType == ChallengeType.FlamethrowerChallenge && loot.GetComponent<Flamethrower>() == null) {
                    Destroy(loot);
                    loot = null;
                } else if (challengeType == ChallengeType.GrenadeChallenge && loot.GetComponent<BaseballGrenade>() == null) {
                    Destroy(loot);
                    loot = null;
                } else if (challengeType == ChallengeType.IceWandChallenge && loot.GetComponent<IceWand>() == null) {
                    Destroy(loot);
                    loot = null;
                } else if (challengeType == ChallengeType.KatanaChallenge && loot.GetComponent<Katana>() == null) {
                    Destroy(loot);
                    loot = null;
                } else if (challengeType == ChallengeType.RocketLauncherChallenge && loot.GetComponent<RocketLauncher>() == null) {
                    Destroy(loot);
                    loot = null;
                } else if (challengeType == ChallengeType.SpikedClubChallenge && loot.GetComponent<SpikedClub>() == null) {
                    Destroy(loot);
                    loot = null;
                }
            }
        } else {
            // General roll: any candidate that breaks a lock, punishment or challenge rule is
            // destroyed and the loop draws again, so at least one allowed prefab must exist or
            // this never ends.
            while (loot == null) {
                loot = Instantiate(possibleContents[UnityEngine.Random.Range(0, possibleContents.Count)], transform.position, Quaternion.identity);
                // This is read before the boss check so the weapon test further down sees the same
                // roll.
                weapon = loot.GetComponent<Weapon2>();

                //Lock conditions (boss); only put weapons, shields or garments in the boss chest.
                if (lockedByBoss || lockedByElite) {
                    if (loot.GetComponent<Weapon2>() == null && loot.GetComponent<Shield>() == null && loot.GetComponent<Garment>() == null) {
                        Destroy(loot);
                        loot = null;
                        // Skipping the rest matters because loot is now null and the later
                        // GetComponent calls would run on a destroyed reference.
                        continue; //So that the next check won't happen
                    }
                }

                //If the box contains an anti-stun potion and those are not allowed, destroy it.
                if (loot.GetComponent<AntiStunPotion>() != null) {
                    if (hero.ui.punisher.finalPunishments.NoAntiStunPotions() || ChallengeManager.Get().currentChallenge.type == ChallengeType.StunnableChallenge) {
                        Destroy(loot);
                        loot = null;
                        continue;
                    }
                }

                //If the box contains a healing potion and those are not allowed, destroy it.
                if (loot.GetComponent<HealthPotion>() != null) {
                    if (hero.ui.punisher.finalPunishments.NoHealingPotions() || ChallengeManager.Get().currentChallenge.type == ChallengeType.OneHundredHealthChallenge) {
                        Destroy(loot);
                        loot = null;
                        continue;
                    }
                }

                //If the box contains a weapon and it's not the kind of weapon we need, go again
                if (weapon != null) {
                    // No continue here, so the else-if chain below still runs on the nulled loot;
                    // in the shield challenge it finds nothing to do, because the challenge is not
                    // a weapon challenge.
                    if (challengeType == ChallengeType.ShieldChallenge) {
                        Destroy(loot);
                        loot = null;
                    }
                    if (challengeType == ChallengeType.AxeChallenge && loot.GetComponent<Axe>() == null) {
                        Destroy(loot);
                        loot = null;
                    } else if (challengeType == ChallengeType.EmeraldDaggerChallenge && loot.GetComponent<EmeraldDagger>() == null) {
                        Destroy(loot);
                        loot = null;
                    } else if (challengeType == ChallengeType.FlamethrowerChallenge && loot.GetComponent<Flamethrower>() == null) {
                        Destroy(loot);
                        loot = null;
                    } else if (challengeType == ChallengeType.GrenadeChallenge && loot.GetComponent<BaseballGrenade>() == null) {
                        Destroy(loot);
                        loot = null;
                    } else if (challengeType == ChallengeType.IceWandChallenge && loot.GetComponent<IceWand>() == null) {
                        Destroy(loot);
                        loot = null;
                    } else if (challengeType == ChallengeType.KatanaChallenge && loot.GetComponent<Katana>() == null) {
                        Destroy(loot);
                        loot = null;
                    } else if (challengeType == ChallengeType.RocketLauncherChallenge && loot.GetComponent<RocketLauncher>() == null) {
                        Destroy(loot);
                        loot = null;
                    } else if (challengeType == ChallengeType.SpikedClubChallenge && loot.GetComponent<SpikedClub>() == null) {
                        Destroy(loot);
                        loot = null;
                    }
                }
            }
        }
        // Cleared after any branch, debug ones included, so the weapon guarantee is spent on the
        // first chest initialised while it was set.
        hero.needToSpawnChestWithWeapon = false;

        // The scale is captured before parenting, and Open then zeroes it, so these values are the
        // full size the opening animation grows back to.
        lootOrigScaleX = loot.transform.localScale.x; //store the original local scale of the loot
        lootOrigScaleY = loot.transform.localScale.y;
        // The loot is parented to contents so it draws behind the lid.
        loot.transform.parent = contents.transform; //We have to put it as a child of the contents so that it displays behind the lid
        loot.transform.localPosition = Vector3.zero; //Position inside the chest
        // The loot stays hidden until Open shows it.
        if (loot.activeSelf) {
            loot.SetActive(false);
        }
        shield = loot.GetComponent<Shield>();
        Outfit outfit = loot.GetComponent<Outfit>();
        Hat headgear = loot.GetComponent<Hat>();
        // Only weapons, shields and garments get rarity attributes; consumables never do.
        if (loot.GetComponent<Weapon2>() != null || shield != null || loot.GetComponent<Garment>() != null) {
            EquipmentAttributes equipmentAttributes = loot.AddComponent<EquipmentAttributes>();

            int rarity = 0;

            // Precedence: the debug rarity wins, then the basic-only punishment, then the boss or
            // elite lock, and otherwise rarity starts at 0 and is limited by rooms created.
            if (hero.ui.devConsole.forceItemRarity > 0) {
                rarity = hero.ui.devConsole.forceItemRarity;
            } else if (hero.ui.punisher.finalPunishments.ItemRaritiesForcedToBasic()) {
                rarity = 1;
            } else if (lockedByBoss || lockedByElite) {
                //We skip the first 3 because those are the basic rarities. But if it's locked by boss then the rarities are ver consistently 13
                if (lockedByBoss) {
                    // Boss chests add 3 to the random rarity number.
                    rarity = hero.passives.GetRandomRarityNumber() + 3;
                } else if (lockedByElite) {
                    equipmentAttributes.restrictRarityByRoomsCreated = true;

                    //50% chance to have a boost in rarity (elites are the only case where a chest/weapon can be basic)
                    if (UnityEngine.Random.Range(0f, 1f) <= 0.5f) {
                        // The current room is not counted, so this is every room created this game
                        // plus the rooms cleared in the previous game, less one.
                        int roomsCreatedIncludingPrevious = hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 1;
                        rarity = hero.passives.GetRandomRarityNumber();
                        // Worked example: with 30 rooms and a divisor of 15, 30/15 = 2, so
                        // minRarity is 3; the same 30 rooms give a minimum from 3 (divisor 20) up
                        // to 4 (divisor 10).
                        int minRarity = 1 + Mathf.CeilToInt(roomsCreatedIncludingPrevious / UnityEngine.Random.Range(10f, 20f)); //Guarantees some form of rarity within the first 20 rooms!

                        //one third chance to instead have a randomly generated higher rarity (not the most common one)
                        if (UnityEngine.Random.Range(0f, 1f) <= 0.333f) {
                            // This path adds minRarity to a fresh random number instead of
                            // clamping to it, so it is always above the minimum unless the random
                            // number is 0 or less.
                            rarity = hero.passives.GetRandomRarityNumber() + minRarity;
                        } else //or take the simple one but make sure it's above the min rarity requirement
                          if (rarity < minRarity) {
                            rarity = minRarity;
                        }
                    } else {
                        // The other half of elite rolls stay at rarity 0, with the restriction by
                        // rooms created still applied.
                        rarity = 0;
                    }
                }

                // The cap applies only to the boss and elite paths; the debug value and the
                // punishment value are not capped here.
                if (rarity > 7) {
                    rarity = 7;
                }
            } else {
                equipmentAttributes.restrictRarityByRoomsCreated = true;
                rarity = 0;
            }

            equipmentAttributes.AssignRandomAttributes(rarity, hero);
        }

        if (shield != null) {
            InitShieldVars(shield);

            //Flip position of contents
            Vector3 newScale = contents.transform.localScale;
            // Shields, outfits and headgear mirror the contents horizontally, and the contents
            // then ride on the lid so they rise as it opens.
            newScale.x = newScale.x * -1;
            contents.transform.localScale = newScale;

            //Set it's position so that it's controlled by the lid
            contents.transform.parent = lid.transform;

            //That contains a shield (for the King Health Bar + making it appear behind)
            contents.containsShield = true;
        } else if (outfit != null) {
            InitOutfitVars(outfit);

            //Flip position of contents
            Vector3 newScale = contents.transform.localScale;
            newScale.x = newScale.x * -1;
            contents.transform.localScale = newScale;

            //Set it's position so that it's controlled by the lid
            contents.transform.parent = lid.transform;

            //That contains an outfit
            contents.containsOutfit = true;
        } else if (headgear != null) {
            InitHeadgearVars(headgear);

            //Flip position of contents
            Vector3 newScale = contents.transform.localScale;
            newScale.x = newScale.x * -1;
            contents.transform.localScale = newScale;

            //Set it's position so that it's controlled by the lid
            contents.transform.parent = lid.transform;

            //That contains headgear
            contents.containsHeadgear = true;
            // Headgear also shifts the contents down by 2.7 units.
            contents.yOffset = -2.7f;
        }

        //The chest's object finder requires this
        LevelCreator lc = hero.levelCreator;
        // The room is marked as holding a chest so its object finder can locate it.
        lc.currentLevelContainer.GetComponent<LevelCreatorRoom>().containsATreasureChest = true;
    }

    public static void InitShieldVars(Shield shield) {
        // The shield script is turned off while it sits in the chest. InitLootForHero turns it
        // back on and moves it to the PathDwellers1 layer when the hero takes it.
        shield.enabled = false;
        shield.spriteRenderer.color = shield.color;

        Vector3 lp = shield.transform.localPosition;
        // The chest offset is added to the current position rather than assigned, so calling this
        // twice shifts the shield twice.
        lp.x = lp.x + shield.chestXOffset;
        shield.transform.localPosition = lp;

        shield.spriteRenderer.sortingLayerName = "Ground";
        shield.shadow.sortingLayerName = "Ground";
    }

    public static void InitHeadgearVars(Hat headgear) {
        headgear.GetComponent<SpriteRenderer>().sortingLayerName = "Ground";
        // Order -1 on the Ground layer draws the garment beneath other Ground sprites, which keeps
        // it behind the chest.
        headgear.GetComponent<SpriteRenderer>().sortingOrder = -1;
    }

    public static void InitOutfitVars(Outfit outfit) {
        outfit.GetComponent<SpriteRenderer>().sortingLayerName = "Ground";
        outfit.GetComponent<SpriteRenderer>().sortingOrder = -1;
    }

    public void Open() {
        // The opened-chests stat counts each chest once, even if it is opened again after being
        // closed.
        if (!hasBeenOpened) {
            hasBeenOpened = true;
            hero.stats.treasureChestsOpened++;
        }

        state = TreasureChestState.Opening;
        var color = glow.color;
        color.a = 0; //Will be animated (lerped) alongside the chest opening
        glow.color = color;
        glow.gameObject.SetActive(true); //Not sure why this needs to be explicitly turned on, but let's do that
        ssh = SmoothStepHelper.CreateWithDuration(1.35f);
        // Update only runs while this component is enabled, and it disables itself once the lid
        // reaches its end position.
        GetComponent<TreasureChest>().enabled = true; //This will be turned of by update when we are done animating
        hero.ui.vm.PlaySoundEffect(openingSound);

        if (loot != null) {
            // Zero scale is the start of the grow-in animation that Update plays; a shield skips
            // it and is set straight to full size.
            loot.transform.localScale = new Vector3(0, 0, 1);
            justHadLoot = true;

            switch (loot.tag) {
                case "Axe":
                    // Each weapon script is disabled while it sits in the chest. InitLootForHero
                    // re-enables the ones it names when the hero takes the loot.
                    loot.GetComponent<Axe>().enabled = false; //Disable the script so it doesn't interfere with our lighting!!! <3
                    Vector3 newAxePosition = loot.transform.localPosition;
                    newAxePosition.x = 0.056f;
                    newAxePosition.y = -0.032f;
                    loot.transform.localPosition = newAxePosition;

                    var newLocalEulerAngles = loot.transform.localEulerAngles;
                    newLocalEulerAngles.z = 295.5174f;
                    loot.transform.localEulerAngles = newLocalEulerAngles;

                    break;
                case "SpikedClub":
                    loot.GetComponent<SpikedClub>().enabled = false; //Disable the script so it doesn't interfere with our lighting!!! <3

                    var newPosition = loot.transform.localPosition;
                    newPosition.x = -0.892f;
                    loot.transform.localPosition = newPosition;

                    var newEulerAngles = loot.transform.localEulerAngles;
                    newEulerAngles.z = 270;
                    loot.transform.localEulerAngles = newEulerAngles;
                    break;
                case "RocketLauncher":
                    loot.GetComponent<RocketLauncher>().enabled = false;

                    var newRocketLauncherEulerAngles = loot.transform.localEulerAngles;
                    newRocketLauncherEulerAngles.z = 0;
                    loot.transform.localEulerAngles = newRocketLauncherEulerAngles;
                    break;
                case "Katana":
                    loot.GetComponent<Katana>().enabled = false;

                    //This is purely for animation
                    loot.transform.localPosition = new Vector3(-0.938407f, 0, 0);

                    //Something happens when the chest gets opened idk this makes it good
                    var newKatanaEulerAngles = loot.transform.localEulerAngles;
                    newKatanaEulerAngles.z = 270;
                    loot.transform.localEulerAngles = newKatanaEulerAngles;
                    break;
                case "BaseballGrenade":
                    loot.GetComponent<BaseballGrenade>().enabled = false;
                    break;
                case "IceWand":
                    loot.GetComponent<IceWand>().enabled = false;
                    loot.transform.localPosition = new Vector3(-0.06694794f, 0.04729586f, 0);

                    var newIceWandEulerAngles = loot.transform.localEulerAngles;
                    newIceWandEulerAngles.z = 270;
                    loot.transform.localEulerAngles = newIceWandEulerAngles;
                    break;
                case "Flamethrower":
                    loot.GetComponent<Flamethrower>().enabled = false;
                    break;
                case "EmeraldDagger":
                    loot.GetComponent<EmeraldDagger>().enabled = false;

                    var newEmeraldDaggerEulerAngles = loot.transform.localEulerAngles;
                    newEmeraldDaggerEulerAngles.z = 289;
                    loot.transform.localEulerAngles = newEmeraldDaggerEulerAngles;
                    break;
                case "HealthPotion":
                    loot.GetComponent<HealthPotion>().enabled = false;
                    loot.GetComponent<SpriteRenderer>().sortingLayerName = "PathDwellers0";
                    loot.gameObject.name = "Health Potion";
                    break;
                case "AntiStunPotion":
                    loot.GetComponent<AntiStunPotion>().enabled = false;
                    loot.GetComponent<SpriteRenderer>().sortingLayerName = "PathDwellers0";
                    loot.gameObject.name = "Anti-stun Potion";
                    break;
                default: break;
            }

            // The loot is shown only now, after the scale and pose are set, so it never appears at
            // full size before the animation starts.
            loot.SetActive(true);

            contents.SetMovement();
        }
    }

    public void Close() {
        state = TreasureChestState.Closing;
        sparkles.enableEmission = false;
        ssh = SmoothStepHelper.CreateWithDuration(1.35f);
        GetComponent<TreasureChest>().enabled = true; //This will be turned of by update when we are done animating
        hero.ui.vm.PlaySoundEffect(closingSound);

        if (loot == null) {
            // The shine is switched off only when the chest is closed empty, so a closed chest
            // that still holds loot keeps it.
            shine2.enableEmission = false;
        }
    }

    public void Update() {
        if (state == TreasureChestState.Opening || state == TreasureChestState.Closing) {
            float percentage = 0f;
            Shield shield = null;

            if (loot != null) {
                shield = loot.GetComponent<Shield>();
            }

            switch (state) {
                case TreasureChestState.Opening:
                    percentage = ssh.GetPercentage();

                    Vector3 pos = lid.transform.localPosition;
                    pos.y = Mathf.SmoothStep(0, lidMaxLocalYPosition, percentage);
                    lid.transform.localPosition = pos;

                    if (loot != null) {
                        Color glowColor = glow.color;
                        glowColor.a = Mathf.SmoothStep(0, glowAlphaMaxPercentage, percentage);
                        glow.color = glowColor;

                        if (shield != null) {
                            // Shields skip the grow-in and jump to full scale, because they are
                            // carried on the lid with the contents.
                            loot.transform.localScale = new Vector3(lootOrigScaleX, lootOrigScaleY, 1);
                        } else {
                            float xScale = Mathf.SmoothStep(0, lootOrigScaleX, percentage);
                            float yScale = Mathf.SmoothStep(0, lootOrigScaleY, percentage);

                            loot.transform.localScale = new Vector3(xScale, yScale, 1);
                        }
                    }

                    // On finishing, the exact end values are written, so the chest does not stop
                    // at the last eased frame.
                    if (ssh.IsDone()) {
                        pos = lid.transform.localPosition;
                        pos.y = lidMaxLocalYPosition;
                        lid.transform.localPosition = pos;

                        if (loot != null) {
                            Color glowColor = glow.color;
                            glowColor.a = glowAlphaMaxPercentage;
                            glow.color = glowColor;
                        }
                        state = TreasureChestState.Open;
                        GetComponent<TreasureChest>().enabled = false;
                    }
                    break;
                case TreasureChestState.Closing:
                    percentage = ssh.GetPercentage();

                    pos = lid.transform.localPosition;
                    pos.y = Mathf.SmoothStep(lidMaxLocalYPosition, 0, percentage);
                    lid.transform.localPosition = pos;

                    // justHadLoot keeps the glow fading out on the first close after the loot was
                    // taken, because by then loot is already null.
                    if (loot != null || justHadLoot) {
                        Color glowColor = glow.color;
                        glowColor.a = Mathf.SmoothStep(glowAlphaMaxPercentage, 0, percentage);
                        glow.color = glowColor;
                    }

                    if (ssh.IsDone()) {
                        pos = lid.transform.localPosition;
                        pos.y = 0;
                        lid.transform.localPosition = pos;

                        Color glowColor = glow.color;
                        glowColor.a = 0;
                        glow.color = glowColor;

                        state = TreasureChestState.Closed;
                        if (loot == null) {
                            // The flag is cleared only once an empty chest has fully closed, so
                            // later closes skip the glow fade.
                            justHadLoot = false;
                        }
                        GetComponent<TreasureChest>().enabled = false;
                    }
                    break;
                default: break;
            }
        }
    }
}
