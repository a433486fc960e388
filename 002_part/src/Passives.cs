/*
 * Keeps a hero's bonuses in two layers. Permanent values are raised one random type at a time by
 * UpgradeRandomPassive, and gear_ values are rebuilt by UpdateGearAmounts from the hero's shield,
 * equipped item, outfit and hat. The readers GetReducedStunDuration, GetExtraHealthDropChance and
 * GiveHealthOnHit add the two layers together, treating the stun and drop values as whole
 * percentages. UpdateGearAmounts also applies the gear share of hero.maxHealth, first removing its
 * previous share so that repeated calls do not stack. UpgradeRandomPassive returns display strings
 * and leaves the size of the gain in purpleSoulsToSpawn.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class Passives {
  /// <summary>
  /// Owner whose maxHealth, health, equipment, effects and mysteryVialMultiplier these methods read
  /// or change. It must be set before any method here is called.
  /// </summary>
  public Hero hero;

  /// <summary>
  /// Each UpgradeRandomPassive case sets this to the size of that upgrade, and nothing in this
  /// class resets it.
  /// </summary>
  public int purpleSoulsToSpawn;
  /// <summary>
  /// Pool that UpgradeRandomPassive draws from with equal odds per entry, so a type listed twice is
  /// twice as likely. If the list is empty, the index is 0 and the lookup throws.
  /// </summary>
  public System.Collections.Generic.List<PassiveType> passiveTypes = new System.Collections.Generic.List<PassiveType>();
  /// <summary>
  /// Permanent values raised by UpgradeRandomPassive. critChance, extraHealthDropChance and
  /// reducedStunDuration are capped at 100 there; the resistances and flat amounts have no cap.
  /// </summary>
  public int critChance;
  public int extraCoins;
  public int extraHealthDropChance;
  public int extraSouls;
  public int reducedStunDuration;
  public int acidResistance;
  public int fireResistance;
  public int lightningResistance;
  public int physicalResistance;
  public int resistAll;
  public int healthOnHit;
  public int healthRegen;
  public int healthOnKill;

  /// <summary>
  /// Chance, from 0 to 1, that GetRandomRarityNumber takes each step after the first.
  /// </summary>
  public float rarityChance;
  
  /// <summary>
  /// Returns a count from 1 to 7. The first step always counts, and each later step counts only if
  /// a roll of 0 to 1 is at or below rarityChance; the first failed roll stops the loop. With
  /// rarityChance 0.5, 1 comes up about half the time and 2 about a quarter. A rarityChance of 1 or
  /// more always gives 7.
  /// </summary>
  public int GetRandomRarityNumber(){
    int amountOfRarityToSpawn = 0;
    for(int i = 0; i < 7; i++){
      if(i == 0 || Random.Range(0f, 1f) <= rarityChance){
        amountOfRarityToSpawn++;
      }else{
        break;
      }
    }

    return amountOfRarityToSpawn;
  }


  /// <summary>
  /// Totals from equipped items. Each UpdateGearAmounts call rebuilds them from zero, and the
  /// readers add them to the matching permanent value.
  /// </summary>
  public int gear_baseDamage;
  public int gear_maxHealth;
  public int gear_movementSpeed;
  public int gear_explosionDamage;
  public int gear_meleeDamage;
  public int gear_axeDamage;
  public int gear_emeraldDaggerDamage;
  public int gear_flamethrowerDamage;
  public int gear_grenadeDamage;
  public int gear_iceWandDamage;
  public int gear_katanaDamage;
  public int gear_rocketLauncherDamage;
  public int gear_spikedClubDamage;
  public int gear_bowDamage;
  public int gear_critChance;
  public int gear_extraCoins;
  public int gear_extraHealthDropChance;
  public int gear_extraSouls;
  public int gear_reducedStunDuration;
  public int gear_acidResistance;
  public int gear_fireResistance;
  public int gear_lightningResistance;
  public int gear_physicalResistance;
  public int gear_resistAll;
  public int gear_healthOnHit;
  public int gear_healthRegen;
  public int gear_healthOnKill;

  /// <summary>
  /// The maxHealth steps must wrap the rebuild in this order: take off the old gear_maxHealth
  /// before it is zeroed, then add the new total at the end. With a base of 100 and an old gear
  /// bonus of 20, maxHealth 120 first drops to 100; if the new gear totals 30, it ends at 130.
  /// hero.health is not clamped here, so it can stay above a lowered maximum.
  /// </summary>
  public void UpdateGearAmounts(){
    //Remove bonus maxHealth in case we calculate the bonus twice
    this.hero.maxHealth -= gear_maxHealth;
    //Set default values
    gear_baseDamage = 0;
    gear_maxHealth = 0;
    gear_movementSpeed = 0;
    gear_explosionDamage = 0;
    gear_meleeDamage = 0;
    gear_axeDamage = 0;
    gear_emeraldDaggerDamage = 0;
    gear_flamethrowerDamage = 0;
    gear_grenadeDamage = 0;
    gear_iceWandDamage = 0;
    gear_katanaDamage = 0;
    gear_rocketLauncherDamage = 0;
    gear_spikedClubDamage = 0;
    gear_bowDamage = 0;
    gear_critChance = 0;
    gear_extraCoins = 0;
    gear_extraHealthDropChance = 0;
    gear_extraSouls = 0;
    gear_reducedStunDuration = 0;
    gear_acidResistance = 0;
    gear_fireResistance = 0;
    gear_lightningResistance = 0;
    gear_physicalResistance = 0;
    gear_resistAll = 0;
    gear_healthOnHit = 0;
    gear_healthRegen = 0;
    gear_healthOnKill = 0;

    //Create a list of equipped equipment
    List<EquipmentAttributes> equipmentList = new List<EquipmentAttributes>();

    //Shield
    EquipmentAttributes shieldAttributes = null;
    // Each slot is optional. Only an item that exists and carries an EquipmentAttributes component
    // joins the list, so an empty slot or a plain item adds nothing.
    if(this.hero.shield != null){
      shieldAttributes = this.hero.shield.GetComponent<EquipmentAttributes>();
      if(shieldAttributes != null){
        equipmentList.Add(shieldAttributes);
      }
    }

    //Weapon
    EquipmentAttributes weaponAttributes;
    // Unlike the other slots, hero.inventory itself is read without a null check, so it must be
    // set.
    if(this.hero.inventory.equippedItem != null){
      weaponAttributes = this.hero.inventory.equippedItem.GetComponent<EquipmentAttributes>();
      if(weaponAttributes != null){
        equipmentList.Add(weaponAttributes);
      }
    }

    //Outfit
    EquipmentAttributes outfitAttributes = null;
    if(this.hero.outfit != null){
      outfitAttributes = this.hero.outfit.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
      if(outfitAttributes != null){
        equipmentList.Add(outfitAttributes);
      }
    }

    //Hat
    EquipmentAttributes hatAttributes = null;
    if(this.hero.hat != null){
      hatAttributes = this.hero.hat.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
      if(hatAttributes != null){
        equipmentList.Add(hatAttributes);
      }
    }

    // Amounts add across items and across repeated attributes, so two items with +5 CritChance
    // give gear_critChance 10. A negative amount subtracts.
    foreach(EquipmentAttributes playerEquipment in equipmentList){
      foreach(EquipmentAttribute equipmentAttribute in playerEquipment.attributes){
        // The cases are spread over three nested switches. Each default hands the type on to the
        // next switch, and a type none of them match is ignored.
        switch (equipmentAttribute.attributeType) {
          //Damage Per Attack Type
          case EquipmentAttributeType.ExplosionDamage:
            gear_explosionDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.MeleeDamage:
            gear_meleeDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.HealthRegen:
            gear_healthRegen += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.ExtraCoins:
            gear_extraCoins += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.ExtraHealthDropChance:
            gear_extraHealthDropChance += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.ExtraSouls:
            gear_extraSouls += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.ReducedStunDuration:
            gear_reducedStunDuration += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.HealthOnHit:
            gear_healthOnHit += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.HealthOnKill:
            gear_healthOnKill += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.AxeDamage:
            gear_axeDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.EmeraldDaggerDamage:
            gear_emeraldDaggerDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.FlamethrowerDamage:
            gear_flamethrowerDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.GrenadeDamage:
            gear_grenadeDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.IceWandDamage:
            gear_iceWandDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.KatanaDamage:
            gear_katanaDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.RocketLauncherDamage:
            gear_rocketLauncherDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.SpikedClubDamage:
            gear_spikedClubDamage += equipmentAttribute.amount;
            break;
          case EquipmentAttributeType.BowDamage:
            gear_bowDamage += equipmentAttribute.amount;
            break;
          default:
            //Resistances
            switch (equipmentAttribute.attributeType) {
              case EquipmentAttributeType.AllResistances:
                gear_resistAll += equipmentAttribute.amount;
                break;
              case EquipmentAttributeType.AcidResistance:
                gear_acidResistance += equipmentAttribute.amount;
                break;
              case EquipmentAttributeType.FireResistance:
                gear_fireResistance += equipmentAttribute.amount;
                break;
              case EquipmentAttributeType.LightningResistance:
                gear_lightningResistance += equipmentAttribute.amount;
                break;
              case EquipmentAttributeType.PhysicalResistance:
                gear_physicalResistance += equipmentAttribute.amount;
                break;
              default:
                switch (equipmentAttribute.attributeType) {
                  case EquipmentAttributeType.BaseDamage:
                    gear_baseDamage += equipmentAttribute.amount;
                    break;
                  case EquipmentAttributeType.CritChance:
                    gear_critChance += equipmentAttribute.amount;
                    break;
                  case EquipmentAttributeType.MaxHealth:
                    this.gear_maxHealth += equipmentAttribute.amount;
                    break;
                  case EquipmentAttributeType.MovementSpeed:
                    this.gear_movementSpeed += equipmentAttribute.amount;
                    break;
                }
              break;
            }
          break;
        }
      }
    }

    //Adjust bonus maxHealth
    this.hero.maxHealth += this.gear_maxHealth;
  }

  /// <summary>
  /// Scales a duration down by the combined percentage; multiplying by 1f makes the division
  /// floating-point, so a sum below 100 does not truncate to 0. With 20 from passives and 10 from
  /// gear, a 2-second stun becomes 2 × (1 − 0.3) = 1.4 seconds.
  /// </summary>
  public float GetReducedStunDuration(float duration){
    return (duration * (1-((this.reducedStunDuration + this.gear_reducedStunDuration) * 1f/100f)));
  }

  /// <summary>
  /// Returns the combined percentage as a fraction, so 15 from passives plus 5 from gear gives 0.2.
  /// </summary>
  public float GetExtraHealthDropChance(){
    return ((this.extraHealthDropChance + this.gear_extraHealthDropChance) * 1f/100f);
  }

  /// <summary>
  /// Heals by passive plus gear health-on-hit and shows the effects. Nothing happens when the sum
  /// is zero or negative.
  /// </summary>
  public void GiveHealthOnHit(){
    int healthToIncreaseBy = healthOnHit + gear_healthOnHit;

    if(healthToIncreaseBy > 0){
      // The stats record the whole amount, even when the clamp below lets through less, such as
      // healing 5 at 98 of 100.
      this.hero.stats.healthRecovered += healthToIncreaseBy;
      this.hero.health = Mathf.Min(this.hero.health + healthToIncreaseBy, this.hero.maxHealth);
      this.hero.heartSparkles.Emit(20);
      // Disabling and then re-enabling the gradient object makes Unity run its OnDisable and
      // OnEnable again, so its effect restarts on each hit.
      this.hero.heartGradient.gameObject.SetActive(false);
      this.hero.heartGradient.gameObject.SetActive(true);
      FloatingText.CreateFloatingText(this.hero.floatingTextSpawnPoint.transform.position, "+" + healthToIncreaseBy + " Health", FloatingText.HeartColor, FloatingText.HealthReceivedFontSize-2, this.hero);
      this.hero.ui.combatLog.AddEntryWithTextures("You recovered <color=" + Heart.healingFontColor + ">" + healthToIncreaseBy + " health</color> for hitting an enemy.", this.hero.ui.combatLog.heartTexture, null, null);
    }
  }

  /// <summary>
  /// Picks one passive type, raises the matching permanent value and returns four strings. Index 0
  /// holds the headline gain, index 1 a sentence about the new total, and index 2 a per-unit label.
  /// Index 3 is never assigned, and a type with no case here leaves every entry null and
  /// purpleSoulsToSpawn unchanged. Most gains scale with hero.mysteryVialMultiplier.
  /// </summary>
  public string[] UpgradeRandomPassive(){
    string[] passiveInformation = new string[4];

    // Random.Range with int arguments excludes the upper bound, so every index in the list can be
    // drawn.
    PassiveType randomPassive = passiveTypes[Random.Range(0, passiveTypes.Count)];
    switch (randomPassive) {
      case PassiveType.CritChance:
        int prevCritChance = this.critChance;
        // Random.Range(1,6) gives 1 to 5, which is then multiplied; a roll of 3 with multiplier 2
        // adds 6. This local has the same name as the field, so the field is set through this.
        // below.
        int purpleSoulsToSpawn = Random.Range(1,6) * hero.mysteryVialMultiplier;
        this.critChance += purpleSoulsToSpawn;
        // The headline in index 0 shows the uncapped roll. From 97, a roll of +6 reports +6 while
        // the text in index 1 reads 97% to 100%.
        if(this.critChance > 100){
          this.critChance = 100;
        }
        passiveInformation[0] = "+" + purpleSoulsToSpawn + "% " + LanguageManager.GetString("MassiveGui_CritChance_Caps");
        StringBuilder critChanceString = new StringBuilder();
        critChanceString.Append(LanguageManager.GetString("Passive_CritChanceIncreasedFromAToB"));
        critChanceString.Replace("%PERCENTAGE_A%", prevCritChance + "%");
        critChanceString.Replace("%PERCENTAGE_B%", this.critChance + "%");
        passiveInformation[1] = critChanceString.ToString();
        passiveInformation[2] = "+1% " + LanguageManager.GetString("MassiveGui_CritChance_Caps");
        this.purpleSoulsToSpawn = purpleSoulsToSpawn;
        break;
      case PassiveType.ExtraCoins:
        // Adds one coin per multiplier step. A total of exactly 1 uses the singular sentence; any
        // other total fills %NUMBER% with the count.
        this.extraCoins += this.hero.mysteryVialMultiplier;
        passiveInformation[0] = "+" + hero.mysteryVialMultiplier + " " + LanguageManager.GetString("MassiveGui_CoinFind_Caps");
        if(this.extraCoins == 1){
          passiveInformation[1] = LanguageManager.GetString("Passive_EnemiesWillNowDropAnExtraCoin");
        }else{
          passiveInformation[1] = LanguageManager.GetString("Passive_EnemiesNowDropXExtraCoins").Replace("%NUMBER%", this.extraCoins.ToString());

          //Special Russian Coin Logic
          if(LanguageManager.Global.currentLanguage == Language.Russian){
            StringBuilder enemiesNowDropRussianCoinsString = new StringBuilder();
            enemiesNowDropRussianCoinsString.Append(passiveInformation[1]);
            enemiesNowDropRussianCoinsString.Replace("%RUSSIAN_COIN%", LanguageManager.GetRussianCoinStringFromCoins(this.extraCoins));
            passiveInformation[1] = enemiesNowDropRussianCoinsString.ToString();
          }
        }
        passiveInformation[2] = "+1 " + LanguageManager.GetString("MassiveGui_CoinFind_Caps");
        this.purpleSoulsToSpawn = this.hero.mysteryVialMultiplier;
        break;
      case PassiveType.ExtraHealthDropChance:
        // Adds 5 percentage points per multiplier step, capped at 100; purpleSoulsToSpawn gets the
        // uncapped increase.
        int purpleSoulIncrease = 5 * this.hero.mysteryVialMultiplier;
        this.extraHealthDropChance += purpleSoulIncrease;
        if(this.extraHealthDropChance > 100){
          this.extraHealthDropChance = 100;
        }
        passiveInformation[0] = "+" + purpleSoulIncrease + "% " + LanguageManager.GetString("MassiveGui_HealthFind_Caps");
        passiveInformation[1] = LanguageManager.GetString("Passive_EnemiesNowHaveExtraHealthDropChance").Replace("%PERCENTAGE%", this.extraHealthDropChance.ToString() + "%");
        passiveInformation[2] = "+1% " + LanguageManager.GetString("MassiveGui_HealthFind_Caps");
        this.purpleSoulsToSpawn = purpleSoulIncrease;
        break;
      case PassiveType.ExtraSouls:
        // Works like the coin case, but its text is literal English rather than a LanguageManager
        // lookup.
        this.extraSouls += this.hero.mysteryVialMultiplier;
        passiveInformation[0] = "+" + this.hero.mysteryVialMultiplier + " Soul Find";
        if(this.extraSouls == 1){
          passiveInformation[1] = "Enemies now possess an extra soul!";
        }else{
          passiveInformation[1] = "Enemies now possess " + this.extraSouls + " extra souls!";
        }
        passiveInformation[2] = "+1 Soul Find";
        this.purpleSoulsToSpawn = this.hero.mysteryVialMultiplier;
        break;
      case PassiveType.ReducedStunDuration:
        // Adds 5 percentage points per multiplier step and caps at 100, which makes
        // GetReducedStunDuration's passive share at most a full reduction. The headline is shown
        // with a minus sign.
        int purpleSoulIncrease4 = 5 * this.hero.mysteryVialMultiplier;
        this.reducedStunDuration += purpleSoulIncrease4;
        if(this.reducedStunDuration > 100){
          this.reducedStunDuration = 100;
        }
        passiveInformation[0] = "-" + purpleSoulIncrease4 + "% " + LanguageManager.GetString("Passive_StunDuration");
        passiveInformation[1] = LanguageManager.GetString("Passive_StunAndFlinchDurationsNowXShorter").Replace("%PERCENTAGE%", this.reducedStunDuration.ToString() + "%");
        passiveInformation[2] = "+1% " + LanguageManager.GetString("MassiveGui_ReducedStunDuration_Caps");
        this.purpleSoulsToSpawn = purpleSoulIncrease4;
        break;
      case PassiveType.FireResistance:
        // Each resistance gains 1 to 5 times the multiplier with no cap, and index 1 reports the
        // increase rather than the new total.
        int purpleSoulIncrease7 = Random.Range(1,6) * this.hero.mysteryVialMultiplier;
        this.fireResistance += purpleSoulIncrease7;
        passiveInformation[0] = "+" + purpleSoulIncrease7 + " " + LanguageManager.GetString("MassiveGui_FireResistance_Caps");
        passiveInformation[1] = LanguageManager.GetString("Passive_YourFireResistanceIncreasedByX").Replace("%NUMBER%", purpleSoulIncrease7.ToString());
        passiveInformation[2] = "+1 " + LanguageManager.GetString("MassiveGui_FireResistance_Caps");
        this.purpleSoulsToSpawn = purpleSoulIncrease7;
        break;
      case PassiveType.LightningResistance:
        int purpleSoulIncrease8 = Random.Range(1, 6) * this.hero.mysteryVialMultiplier;
        this.lightningResistance += purpleSoulIncrease8;
        passiveInformation[0] = "+" + purpleSoulIncrease8 + " " + LanguageManager.GetString("MassiveGui_LightningResistance_Caps");
        passiveInformation[1] = LanguageManager.GetString("Passive_YourLightningResistanceIncreasedByX").Replace("%NUMBER%", purpleSoulIncrease8.ToString());
        passiveInformation[2] = "+1 " + LanguageManager.GetString("MassiveGui_LightningResistance_Caps");
        this.purpleSoulsToSpawn = purpleSoulIncrease8;
        break;
      case PassiveType.PhysicalResistance:
        int purpleSoulIncrease9 = Random.Range(1, 6) * this.hero.mysteryVialMultiplier;
        this.physicalResistance += purpleSoulIncrease9;
        passiveInformation[0] = "+" + purpleSoulIncrease9 + " " + LanguageManager.GetString("MassiveGui_PhysicalResistance_Caps");
        passiveInformation[1] = LanguageManager.GetString("Passive_YourPhysicalResistanceIncreasedByX").Replace("%NUMBER%", purpleSoulIncrease9.ToString());
        passiveInformation[2] = "+1 " + LanguageManager.GetString("MassiveGui_PhysicalResistance_Caps");
        this.purpleSoulsToSpawn = purpleSoulIncrease9;
        break;
      case PassiveType.HealthOnHit:
        // The flat health passives gain exactly the multiplier. Index 1 shows the new total, which
        // GiveHealthOnHit adds to the gear amount on every hit.
        int purpleSoulIncrease11 = 1 * this.hero.mysteryVialMultiplier;
        this.healthOnHit += this.hero.mysteryVialMultiplier;
        passiveInformation[0] = "+" + this.hero.mysteryVialMultiplier + " Health Steal";
        passiveInformation[1] = "Hitting an enemy now gives you +" + this.healthOnHit + " health!";
        passiveInformation[2] = "+1 Health Steal";
        this.purpleSoulsToSpawn = purpleSoulIncrease11;
        break;
      case PassiveType.HealthRegen:
        int purpleSoulIncrease12 = 1 * this.hero.mysteryVialMultiplier;
        this.healthRegen += this.hero.mysteryVialMultiplier;
        passiveInformation[0] = "+" + this.hero.mysteryVialMultiplier + " " + LanguageManager.GetString("MassiveGui_HealthRegen_Caps");
        passiveInformation[1] = LanguageManager.GetString("Passive_YourHealthRegenIsNowX").Replace("%NUMBER%", this.healthRegen.ToString());
        passiveInformation[2] = "+1 " + LanguageManager.GetString("MassiveGui_HealthRegen_Caps");
        this.purpleSoulsToSpawn = purpleSoulIncrease12;
        break;
      case PassiveType.HealthOnKill:
        int purpleSoulIncrease13 = 1 * this.hero.mysteryVialMultiplier;
        this.healthOnKill += this.hero.mysteryVialMultiplier;
        passiveInformation[0] = "+" + this.hero.mysteryVialMultiplier + " " + LanguageManager.GetString("MassiveGui_HealthOnKill_Caps");
        passiveInformation[1] = LanguageManager.GetString("Passive_YourHealthOnKillIsNowX").Replace("%NUMBER%", this.healthOnKill.ToString());
        passiveInformation[2] = "+1 " + LanguageManager.GetString("MassiveGui_HealthOnKill_Caps");
        this.purpleSoulsToSpawn = purpleSoulIncrease13;
        break;
      case PassiveType.ResistAll:
        // resistAll is kept apart from the single-type resistances and is raised by 1 to 5 times
        // the multiplier, with no cap.
        int purpleSoulIncrease14 = Random.Range(1, 6) * this.hero.mysteryVialMultiplier;
        this.resistAll += purpleSoulIncrease14;
        passiveInformation[0] = "+" + purpleSoulIncrease14 + " " + LanguageManager.GetString("Passive_ResistAll");
        passiveInformation[1] = LanguageManager.GetString("Passive_AllYourResistancesIncreasedByX").Replace("%NUMBER%", purpleSoulIncrease14.ToString());
        passiveInformation[2] = "+1 " + LanguageManager.GetString("Passive_ResistAll");
        this.purpleSoulsToSpawn = purpleSoulIncrease14;
        break;
      case PassiveType.AcidResistance:
        int purpleSoulIncrease15 = Random.Range(1, 6) * this.hero.mysteryVialMultiplier;
        this.acidResistance += purpleSoulIncrease15;
        passiveInformation[0] = "+" + purpleSoulIncrease15 + " " + LanguageManager.GetString("MassiveGui_AcidResistance_Caps");
        passiveInformation[1] = LanguageManager.GetString("Passive_YourAcidResistanceIncreasedByX").Replace("%NUMBER%", purpleSoulIncrease15.ToString());
        passiveInformation[2] = "+1 " + LanguageManager.GetString("MassiveGui_AcidResistance_Caps");
        this.purpleSoulsToSpawn = purpleSoulIncrease15;
                                 break;
                               }

    // The caller gets a new array on each call; index 3 is always null.
    return passiveInformation;
  }
}
