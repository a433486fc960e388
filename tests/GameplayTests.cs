/*
 * xUnit tests that run the game's components through scripted scenes. Each test builds a dungeon
 * around a hero with Dungeon or LootDungeon and adds the monsters, bosses, pickups or furniture it
 * needs through the static builders below. It then feeds input with Press, Swing or
 * EngineHost.SetKey, advances time with EngineHost.Frame and RunFor, and asserts on health, stats
 * and object state. Builders that depend on start-up order create objects inactive, fill their
 * fields, then activate them. Wire fills every still-empty engine-typed public field with a blank
 * child object or component, or with a game part from the makers table, and Prefab and Child call
 * it on everything they create.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
	[Fact]
	public void J30_AxeSwingHurtsWhatIsInReachResistanceShieldAndDeathScreen()
	{
		Hero hero = Dungeon();
		AxeWithHitCircle(hero);
		Monster monster = MakeMonster(hero, 30);
		monster.transform.position = hero.transform.position + new Vector3(0.8f, 0f, 0f);
		Monster farAway = MakeMonster(hero, 30);
		farAway.transform.position = hero.transform.position + new Vector3(3f, 0f, 0f);

		// Starting at 95 with 10 health on kill means the kill would reach 105, so the later check
		// for 100 shows the cap.
		hero.health = 95;
		hero.passives.healthOnKill = 10;
		// The axe's base damage is 8 (set in AxeWithHitCircle), so the monster 0.8 units away
		// drops from 30 to 22, while the one 3 units away is out of reach and keeps 30.
		Swing();
		Assert.Equal(22, monster.health);
		Assert.Equal(8, hero.stats.damageDealt);
		Assert.Equal(30, farAway.health);
		// Three more swings bring the damage to 32, at least the monster's 30.
		for (int i = 0; i < 3; i++)
			Swing();
		Assert.False(monster.isAlive);
		// Health on kill heals up to the maximum, not past it.
		Assert.Equal(100, hero.health);
		Assert.Equal(30, farAway.health);

		// The expected 7 is the 10 damage less the resistance of 3, which takes the hero from 100
		// to 93.
		hero.passives.fireResistance = 3;
		Assert.Equal(7, hero.DealDamage(10, ElementType.Fire));
		Assert.Equal(93, hero.health);

		// Spikes on the side the hero faces, shield raised: half the damage.
		hero.shield = Child<Shield>(hero);
		hero.shield.state = ShieldState.Raised;
		Spikes spikes = new GameObject("Spikes").AddComponent<Spikes>();
		spikes.transform.position = hero.transform.position + new Vector3(1f, 0f, 0f);
		spikes.damage = 10;
		Wire(spikes);
		spikes.OnCollisionEnter2D(Collision(hero.gameObject));
		// Half of the spikes' 10 is 5, so 93 becomes 88.
		Assert.Equal(88, hero.health);

		// 500 is far above the hero's maximum of 100, so this is the killing blow that should
		// bring up the death screen.
		hero.DealDamage(500, ElementType.Physical);
		Assert.False(hero.isAlive);
		Assert.True(hero.ui.youHaveDied.gameObject.activeSelf);
		Assert.Equal(LanguageManager.GetString("YouHaveDied_YouHaveDied"), hero.ui.youHaveDied.youHaveDiedTextComponent.text);
	}

	[Fact]
	public void J30_AFlamingAxeSetsTheMonsterAlightUntilTheFireBurnsOut()
	{
		Hero hero = Dungeon();
		// Enabling the fire effect is the one change from the plain-axe setup; the monster's 500
		// health stays far above what one swing of 8 takes.
		AxeWithHitCircle(hero).fireEffect.SetActive(true);
		// Registered at its Resources path so game code that loads the flames by that path finds
		// this prefab.
		Prefab<CreatureOnFire>("Prefabs/CreatureOnFire");
		Monster monster = MakeMonster(hero, 500);
		monster.transform.position = hero.transform.position + new Vector3(0.8f, 0f, 0f);

		Swing();
		Assert.NotNull(monster.onFire);
		// The flames burn 3 to 5 s, fade for 0.5 s and are gone 0.7 s later.
		EngineHost.RunFor(7f);
		Assert.Null(monster.onFire);
		// Health is sampled once the fire is gone, and two more seconds without change show that
		// no burn damage keeps ticking.
		int health = monster.health;
		EngineHost.RunFor(2f);
		Assert.Equal(health, monster.health);
	}

	[Fact]
	public void J30_AThrownGrenadeGoesOffAndHurtsTheMonsterInItsBlast()
	{
		Hero hero = Dungeon();
		hero.ui.redArrows.Add(new GameObject("RedArrow").AddComponent<SpriteRenderer>());
		PlayerPrefs.SetInt("AllowScorchMarks", 0);
		// The hero holds one grenade, built as a child, and a prefab copy serves as the thrown
		// one; both share one explosion prefab.
		BaseballGrenade grenade = Grenade(Child<BaseballGrenade>(hero).gameObject);
		BaseballGrenade thrown = Grenade(Prefab<BaseballGrenade>().gameObject);
		grenade.baseballGrenadePrefab = thrown.gameObject;
		thrown.explosionPrefab = grenade.explosionPrefab = Prefab<BaseballGrenadeExplosion>().gameObject;
		grenade.explosionPrefab.AddComponent<AudioSource>();
		grenade.baseDamage = 10;
		// The starting axe is switched off and the grenade becomes the equipped item before Init,
		// so the attack key reaches the grenade.
		hero.inventory.equippedItem.gameObject.SetActive(false);
		hero.inventory.equippedItem = grenade;
		grenade.Init(hero);
		Monster monster = MakeMonster(hero, 100);
		monster.gameObject.layer = 8;
		monster.transform.position = hero.transform.position + new Vector3(1f, 0f, 0f);

		// Attack throws a copy; its fuse sets it off 1.5 to 1.75 s later.
		Press(KeyCode.LeftArrow);
		// Two seconds covers the latest fuse of 1.75 s with 0.25 s to spare.
		EngineHost.RunFor(2f);
		Assert.True(monster.health < 100);
	}

	[Fact]
	public void J31_EliteMonsterSlainDropsLootSpikesFinaleWaveAndBoss()
	{
		Hero hero = Dungeon();
		// forceElites is on only around this MakeMonster call, so the finale wave later in the
		// test has to turn out elite without it.
		hero.ui.devConsole.forceElites = true;
		Monster monster = MakeMonster(hero, 30);
		hero.ui.devConsole.forceElites = false;
		Assert.True(monster.isElite);
		// 270 and 10 are checked against the 30 health given here and the 5 base damage that
		// MakeMonster sets.
		Assert.Equal(270, monster.maxHealth);
		Assert.Equal(10, monster.baseDamage);
		GameObject key = new GameObject("Loot");
		// Loot handed to a monster is expected to stay hidden while it lives and to show after the
		// kill, which is checked below.
		monster.AddLoot(key);
		Assert.False(key.activeSelf);

		// Spikes hit a monster once a second.
		EngineHost.RunFor(1.1f);
		// The 1.1 s run above lets the spikes' one-second interval pass, so this collision counts.
		Spikes spikes = new GameObject("Spikes").AddComponent<Spikes>();
		spikes.damage = 135;
		Wire(spikes);
		spikes.OnCollisionEnter2D(Collision(monster.gameObject));
		Assert.False(monster.isAlive);
		Assert.Equal(1, hero.stats.enemiesSlain);
		// "Bat" is both the object name and the monsterType set in MakeMonster.
		Assert.Contains(">Bat</color>", hero.ui.combatLog.GetLastEntry());
		Assert.True(key.activeSelf);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<Coin>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Soul>());

		FinaleManager finale = new GameObject("FinaleManager").AddComponent<FinaleManager>();
		finale.hero = hero;
		Wire(finale);
		// Six prefabs and six spawn points along y = 2, one for each monster in the wave.
		for (int i = 0; i < 6; i++)
		{
			finale.monsterPrefabs.Add(MonsterPrefab(20).gameObject);
			finale.monsterSpawnPoints.Add(new Vector2(i, 2f));
		}
		finale.SpawnNextWave();
		EngineHost.RunFor(2f);
		Monster[] wave = UnityEngine.Object.FindObjectsOfType<Monster>();
		// Exactly six Monster objects are expected, so the slain elite must no longer be among
		// those found.
		Assert.Equal(6, wave.Length);
		Assert.All(wave, m => Assert.True(m.isForFinale && m.isElite && m.isAlive));

		AxeWithHitCircle(hero);
		RhinoCatBossBody body = RhinoCatBoss(hero);
		// Souls dropped: those on the floor and those the hero has already taken.
		int souls = UnityEngine.Object.FindObjectsOfType<Soul>().Length + hero.stats.soulsEarned;
		for (int i = 0; i < 3; i++)
			Swing();
		// 16 matches the 40 passed to MonsterStats.Set in RhinoCatBoss, less three swings of 8.
		Assert.Equal(16, body.boss.health);
		SwingUntilSlain(body.boss);
		Assert.False(body.boss.isAlive);
		Assert.Equal(1, hero.eventsCompleted);
		// Killing the boss is expected to add six souls, counted whether they lie on the floor or
		// the hero has already taken them.
		Assert.Equal(souls + 6, UnityEngine.Object.FindObjectsOfType<Soul>().Length + hero.stats.soulsEarned);

		// Jazza as its lair holds it, beside the hero: the axe hits its body until it dies.
		Jazza jazza = Jazza(hero);
		SwingUntilSlain(jazza);
		Assert.False(jazza.isAlive);
		// Health is expected to stop at 0 rather than go below it.
		Assert.Equal(0, jazza.health);
		// Its death unlocks the boss-locked chest built in Jazza and counts as the second
		// completed event, after the rhino-cat boss.
		Assert.False(jazza.treasureChests[0].lockedByBoss);
		Assert.Equal(2, hero.eventsCompleted);
	}

	[Fact]
	public void J31_AHydraHeadHitByTheAxeFlinchesAndThenSpitsInOneLoop()
	{
		Hero hero = Dungeon();
		AxeWithHitCircle(hero);
		HydraHead head = Hydra(hero);
		// A hit is expected to hand control to HydraHeadFlinch, enabling it while the head is
		// disabled; within two seconds the head is back and the hydra no longer flinches.
		Swing();
		Assert.True(head.GetComponent<HydraHeadFlinch>().enabled);
		Assert.False(head.enabled);
		EngineHost.RunFor(2f);
		Assert.True(head.enabled);
		Assert.False(head.hydra.isFlinching);

		// One spit every 2.3 to 3.3 seconds: five to nine in twenty seconds, not two loops' worth.
		HashSet<HydraVomit> spat = new HashSet<HydraVomit>(UnityEngine.Object.FindObjectsOfType<HydraVomit>());
		int before = spat.Count;
		// 400 frames of 0.05 s make 20 s; at one spit every 2.3 to 3.3 s that is about 6.1 to 8.7
		// spits, and the range 5 to 9 allows one either side.
		for (int i = 0; i < 400; i++)
		{
			EngineHost.Frame(0.05f);
			spat.UnionWith(UnityEngine.Object.FindObjectsOfType<HydraVomit>());
		}
		Assert.InRange(spat.Count - before, 5, 9);
	}

	/// <summary>
	/// One hydra of its lair beside the hero, as RoomCreator numbers it: its head is the "BossBody" part that spits.
	/// </summary>
	static HydraHead Hydra(Hero hero)
	{
		// Tagged so that a lookup by the "HydraManager" tag finds it.
		new GameObject("HydraManager").AddComponent<HydraManager>().gameObject.tag = "HydraManager";
		GameObject go = new GameObject("Hydra");
		// Built inactive so none of its components start before every field below is set; the
		// SetActive(true) and the engine frame at the end start them.
		go.SetActive(false);
		go.AddComponent<SpriteHitFlasher>();
		Hydra hydra = go.AddComponent<Hydra>();
		Wire(hydra);
		hydra.hero = hero;
		hydra.number = 1;
		// 1000 health keeps the hydra alive through the single axe hit the test makes.
		hydra.maxHealth = hydra.health = 1000;
		hydra.isAlive = true;
		hydra.bodySprites = hydra.headSprites = new Sprite[4];
		hydra.bodySpriteRenderers = new SpriteRenderer[0];
		HydraHead head = Child<HydraHead>(hydra);
		head.gameObject.tag = "BossBody";
		head.gameObject.AddComponent<SpriteRenderer>();
		head.gameObject.AddComponent<BoxCollider2D>();
		head.hydra = hydra;
		head.canVomit = true;
		head.headMovers = new HydraHeadMover[0];
		head.jaw = Child<HydraJaw>(head);
		head.jaw.enabled = false;
		head.vomitPrefab = Prefab<HydraVomit>().gameObject;
		hydra.head = head;
		HydraBody body = head.gameObject.AddComponent<HydraBody>();
		body.boss = hydra;
		// The head is its own bodyAbove, the top of a chain that has only one part.
		body.bodyAbove = body;
		body.part = HydraBodyPart.Head;
		HydraHeadFlinch flinch = head.gameObject.AddComponent<HydraHeadFlinch>();
		flinch.head = head;
		// The flinch starts disabled, and the test expects the axe hit to enable it.
		flinch.enabled = false;
		go.SetActive(true);
		EngineHost.Frame();
		return head;
	}

	[Fact]
	public void J34_SoulFillsTheBarIntoASoulGroupTheStatueSpendsItOldManRaisesTheCap()
	{
		Hero hero = Dungeon();
		Prefab<SoulGroup>("Prefabs/SoulGroup");
		SoulGroupPoint soulGroupPoint = hero.soulGroupPoint.AddComponent<SoulGroupPoint>();
		soulGroupPoint.hero = hero;
		Wire(soulGroupPoint);
		Soul soul = Pooled<Soul>(hero.ui.poolManager, PooledObjectType.Soul);
		soul.levelUpExplosionPrefab = Prefab<SoulLevelUpExplosion>().gameObject;
		soul.levelUpExplosionPrefab.AddComponent<AudioSource>();
		// With maxSouls at 10 from Dungeon, 9 souls plus the one collected here fill the bar. The
		// level-up is expected to give level 1, reset souls to 0, raise the cap to 20 and restore
		// health from 40 to the full 100.
		hero.souls = 9;
		hero.health = 40;
		// PutSoulAtPosition takes the pooled soul out at the hero's feet, and calling its
		// FixedUpdate directly runs the step in which the hero collects it.
		hero.ui.poolManager.PutSoulAtPosition(hero.transform.position, hero).FixedUpdate();
		Assert.Equal(1, hero.level);
		Assert.Equal(0, hero.souls);
		Assert.Equal(20, hero.maxSouls);
		Assert.Equal(100, hero.health);
		SoulGroup group = Assert.Single(hero.soulGroups);
		Assert.Same(hero, group.hero);
		Assert.Equal(1, hero.healthVialMultiplier);
		// The collected soul is expected back at the front of the soul pool.
		Assert.Same(soul, hero.ui.poolManager.souls[0]);

		LevelUpStatue statue = Statue(hero);
		int baseDamage = hero.baseDamage;
		Interact(hero, statue.GetComponent<Collider2D>());
		Assert.True(statue.isBusy);
		Assert.Equal(1, hero.soulGroupsTurnedIn);
		// Waits at most 600 frames of 0.1 s, 60 s in all, and stops as soon as the statue is idle.
		for (int i = 0; i < 600 && statue.isBusy; i++)
			EngineHost.Frame(0.1f);
		Assert.False(statue.isBusy);
		Assert.Empty(hero.soulGroups);
		// The statue's rewards: max health up by 3 to 10 from 100, base damage up by 3 to 6, and
		// the vial multiplier down from 1 to 0.
		Assert.InRange(hero.maxHealth, 103, 110);
		Assert.InRange(hero.baseDamage - baseDamage, 3, 6);
		Assert.Equal(0, hero.healthVialMultiplier);

		OldMan1 oldMan = new GameObject("OldMan").AddComponent<OldMan1>();
		oldMan.gameObject.SetActive(false);
		Wire(oldMan);
		IncreaseMaxSouls increase = oldMan.gameObject.AddComponent<IncreaseMaxSouls>();
		increase.oldMan = oldMan;
		// ExecuteEvent is called directly with the hero and raises the cap from 20 to 30.
		increase.ExecuteEvent(hero);
		Assert.Equal(30, hero.maxSouls);
	}

	[Fact]
	public void J35_ShrineStartsAnEffectASecondExtendsItAndItEnds()
	{
		Hero hero = Dungeon();
		Shrine first = HasteShrine();
		Interact(hero, first.boxCollider2D);
		// A second press of the interact key follows the one Interact already made.
		Press(hero.input.interact.keyboardKeyCode);
		ShrineEffectsManager effects = ShrineEffectsManager.Global;
		Assert.True(effects.hasteEffectIsActive);
		Assert.True(hero.hasteEffect.activeSelf);
		// A shrine that has been used is expected to switch off its trigger.
		Assert.False(first.boxCollider2D.enabled);
		ShrineEffect effect = Assert.Single(effects.effects);
		Assert.Equal(ShrineStoneType.Haste, effect.stoneType);

		EngineHost.RunFor(30f, 0.5f);
		// Thirty seconds in, a second haste shrine is used; it is expected to extend the running
		// effect rather than add another.
		Interact(hero, HasteShrine().boxCollider2D);
		Assert.Single(effects.effects);
		// The effect is still on at 90 s and off at 121 s, when the effect list is also empty.
		EngineHost.RunFor(60f, 0.5f);
		Assert.True(effects.hasteEffectIsActive);
		EngineHost.RunFor(31f, 0.5f);
		Assert.False(effects.hasteEffectIsActive);
		Assert.False(hero.hasteEffect.activeSelf);
		Assert.Empty(effects.effects);
		// Written with == rather than Assert.Null, so an overloaded equality such as
		// UnityEngine.Object's, which treats a destroyed object as null, decides the result.
		Assert.True(effect == null);
	}

	[Fact]
	public void J36_PoolReusesPickupsCoinsPayEveryLivingHeroHeartsAndGlobesHeal()
	{
		Hero hero = Dungeon();
		// A second hero, copied from the first, for the shared coin payout and the health globe.
		Hero hero2 = CoopHero(hero);
		PoolManager pool = hero.ui.poolManager;

		Coin coin = Pooled<Coin>(pool, PooledObjectType.Coin);
		Assert.False(coin.gameObject.activeSelf);
		// The pool is expected to hand back the same coin, now active, and to leave its list empty
		// while the coin is out.
		Assert.Same(coin, pool.PutCoinAtPosition(new Vector3(3f, 1f, 0f), 10));
		Assert.True(coin.gameObject.activeSelf);
		Assert.Empty(pool.coins);
		// A pickup by the first hero pays 10 to both heroes, and the coin then returns to the pool
		// inactive.
		coin.GetComponent<CoinTriggerHandler>().OnTriggerEnter2D(hero.GetComponent<Collider2D>());
		Assert.Equal(10, hero.coins);
		Assert.Equal(10, hero2.coins);
		Assert.Same(coin, pool.coins[0]);
		Assert.False(coin.gameObject.activeSelf);

		Heart heart = Pooled<Heart>(pool, PooledObjectType.Heart);
		HealthGlobe globe = Pooled<HealthGlobe>(pool, PooledObjectType.HealthGlobe);
		Soul soul = Pooled<Soul>(pool, PooledObjectType.Soul);
		// A soul is taken out for hero2 so the check covers the soul pool as well, and the soul
		// records which hero it is for.
		Assert.Same(soul, pool.PutSoulAtPosition(Vector3.zero, hero2));
		Assert.Same(hero2, soul.hero);
		hero.health = 50;
		hero2.health = 95;
		// The heart raises the hero from 50 to 70; the globe adds 10 more and also brings hero2
		// from 95 to its cap of 100.
		Assert.Same(heart, pool.PutHeartAtPosition(Vector3.zero));
		heart.OnTriggerEnter2D(hero.GetComponent<Collider2D>());
		Assert.Equal(70, hero.health);
		Assert.Same(globe, pool.PutHealthGlobeAtPosition(Vector3.zero));
		globe.OnTriggerEnter2D(hero.GetComponent<Collider2D>());
		Assert.Equal(80, hero.health);
		Assert.Equal(100, hero2.health);
		Assert.Same(heart, pool.hearts[0]);
		Assert.Same(globe, pool.healthGlobes[0]);
	}

	[Fact]
	public void J32_ChestLootRolledNamedAddedEquippedAndOnTheWheel()
	{
		Hero hero = LootDungeon();
		GameObject go = new GameObject("TreasureChest");
		go.SetActive(false);
		TreasureChest chest = Rig.Add<TreasureChest>(go.transform);
		chest.contents = Rig.Add<TreasureChestContents>(chest.lid);
		chest.possibleContents.Add(AxePrefab().gameObject);
		// loot is cleared so that Init has to roll it from possibleContents, which holds only the
		// axe prefab.
		chest.loot = null;
		chest.lockedByBoss = true;
		chest.gameObject.SetActive(true);
		chest.Init(hero);
		EquipmentAttributes loot = chest.loot.GetComponent<EquipmentAttributes>();
		// The roll is expected to give rarity 3 to 7 with one attribute for each point of rarity.
		// The name comes from the prefab's RarityNames, whose only entry is Rarity_Fabled.
		Assert.InRange(loot.rarity, 3, 7);
		Assert.Equal(loot.rarity, loot.attributes.Count);
		Assert.Equal(LanguageManager.GetString("Rarity_Fabled"), loot.GetFinalName());

		// The boss's chest stays shut until the boss is slain.
		Interact(hero, go.AddComponent<BoxCollider2D>());
		// With the boss alive, the chest stays Closed and the screen shakes instead.
		Assert.Equal(TreasureChestState.Closed, chest.state);
		Assert.True(hero.GetComponent<ScreenIsShaking>().enabled);
		AxeWithHitCircle(hero);
		RhinoCatBossBody body = RhinoCatBoss(hero);
		body.boss.treasureChests.Add(chest);
		SwingUntilSlain(body.boss);
		// One press opens the chest; after two seconds a second press takes the loot.
		Press(hero.input.interact.keyboardKeyCode);
		Assert.Equal(1, hero.stats.treasureChestsOpened);
		EngineHost.RunFor(2f);
		GameObject taken = chest.loot;
		Press(hero.input.interact.keyboardKeyCode);
		Assert.Null(chest.loot);
		Axe axe = taken.GetComponent<Axe>();
		Assert.Same(axe, hero.inventory.equippedItem);
		// Two items are expected: the new axe at index 0 and the starting axe.
		Assert.Equal(2, hero.inventory.items.Count);
		Assert.Same(axe, hero.inventory.items[0]);
		Assert.Same(axe, hero.ui.weaponWheel.slots[0].correspondingInventoryItem);
		// The hero's gear base damage must equal the sum of the loot's BaseDamage attributes,
		// which is 0 if none were rolled.
		int baseDamage = 0;
		foreach (EquipmentAttribute a in loot.attributes)
			if (a.attributeType == EquipmentAttributeType.BaseDamage) baseDamage += a.amount;
		Assert.Equal(baseDamage, hero.passives.gear_baseDamage);
		Assert.Contains(hero.ui.massiveGui.weaponsCat.items, i => i.correspondingGameObject == axe.gameObject);
	}

	[Fact]
	public void J33_MerchantSellsAtPricePlusSurchargeBuysAtFortyPercentKeepsTheLastWeapon()
	{
		Hero hero = LootDungeon();
		// The starting axe from LootDungeon, at rarity 1, kept here to be sold later.
		Axe oldAxe = hero.inventory.items[0] as Axe;
		Merchant merchant = hero.homeTownMerchant;
		Axe stock = AxePrefab();
		stock.gameObject.AddComponent<EquipmentAttributes>();
		merchant.stockPrefabs.Add(stock.gameObject);
		merchant.InitWithType(MerchantType.Home, hero);
		// Runs the ending that opens the merchant's menu, and the half second that follows lets
		// the GUI come up.
		new ShowMerchantInventory { merchant = merchant }.DoEnding();
		EngineHost.RunFor(0.5f);
		MassiveGui gui = hero.ui.massiveGui;
		Assert.True(gui.IsVisible);
		Assert.Same(merchant.mainCat, gui.currentCategory);
		GameObject forSale = Assert.Single(merchant.itemsForSale);
		EquipmentAttributes attributes = forSale.GetComponent<EquipmentAttributes>();
		// The price is 100 for each point of rarity plus the surcharge, and the hero is given
		// exactly 5 coins more than that.
		int price = attributes.rarity * 100 + MassiveGui.GetExtraCoinCostWhenBuyingSomething(attributes);
		hero.coins = price + 5;

		// Buying is expected to take the price, equip the new axe, empty the stock and list two
		// items on the hero's page.
		Choose(gui, merchant.merchantItemsCat, forSale);
		Assert.Equal(5, hero.coins);
		Assert.Same(forSale.GetComponent<Axe>(), hero.inventory.equippedItem);
		Assert.Empty(merchant.itemsForSale);
		Assert.Equal(2, merchant.heroItemsCat.items.Count);

		// The rarity-1 axe sells for 40, which is 40 percent of its 1 × 100 base.
		Choose(gui, merchant.heroItemsCat, oldAxe.gameObject);
		Assert.Equal(5 + 40, hero.coins);
		// Selling the last weapon is refused: the coins stay at 45 and one item remains.
		Choose(gui, merchant.heroItemsCat, forSale);
		Assert.Equal(5 + 40, hero.coins);
		Assert.Single(hero.inventory.items);
	}

	[Fact]
	public void J30_J34_PotionsHealAndGuardFromStunsAVialRaisesMaxHealth()
	{
		Hero hero = LootDungeon();
		// Starting at 40 of 100 leaves room to measure both the potion's heal and the vial's rise.
		hero.maxHealth = 100;
		hero.health = 40;
		hero.neck.AddComponent<CreatureNeck>();
		hero.buffs = Rig.Add<HeroBuffs>(hero);
		hero.heartGradient = Rig.Add<HeroHeartGradient>(new GameObject("HeartGradient").transform);
		HealthPotion health = Potion<HealthPotion>(hero);
		health.healthPotionEffectPrefab = Rig.Prefab<HealthPotionEffect>("HealthPotionEffect").gameObject;
		health.gameObject.SetActive(true);
		// With the potion active, the attack key drinks it; 3 s later health is 90 (40 + 50) and
		// no potions are left.
		Press(hero.input.attack.keyboardKeyCode);
		EngineHost.RunFor(3f);
		Assert.Equal(90, hero.health);
		Assert.Equal(0, health.quantity);

		health.gameObject.SetActive(false);
		AntiStunPotion antiStun = Potion<AntiStunPotion>(hero);
		antiStun.gameObject.SetActive(true);
		Press(hero.input.attack.keyboardKeyCode);
		Assert.True(hero.buffs.antiStunPotionEnabled);
		// The buff is expected to end 300 s from now, within 0.1 s.
		Assert.Equal(Time.time + 300f, hero.buffs.antiStunPotionEndTime, 0.1f);

		GameObject go = new GameObject("LevelUpVial");
		go.SetActive(false);
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<Rigidbody2D>();
		LevelUpVial vial = Rig.Add<LevelUpVial>(go.transform);
		vial.vialType = LevelUpVialType.MaxHealth;
		vial.strawTop.AddComponent<SpriteRenderer>();
		vial.cork.AddComponent<SpriteRenderer>();
		Rig.Add<LevelUpVialCork>(vial.cork.transform);
		vial.enabled = false;
		go.SetActive(true);
		Interact(hero, go.GetComponent<Collider2D>());
		// After 10 s, max health is up by 1 to 5, health is refilled to match it, and the hero no
		// longer holds a vial.
		EngineHost.RunFor(10f);
		Assert.InRange(hero.maxHealth, 101, 105);
		Assert.Equal(hero.maxHealth, hero.health);
		Assert.Null(hero.drinkingVial);
	}

	[Fact]
	public void J49_MoveKeyWalksAndTurnsTheHeroJumpSendsItUp()
	{
		Hero hero = Dungeon();
		hero.shield = Child<Shield>(hero);
		// Holding moveLeft for one frame should give a velocity of -moveSpeed on x and none on y,
		// copied to fakeVelocity. A negative x scale should face the hero left, and HeroIsWalking
		// should turn on.
		EngineHost.SetKey(hero.input.moveLeft.keyboardKeyCode, true);
		EngineHost.Frame();
		Assert.Equal(new Vector2(-hero.moveSpeed, 0f), hero.thisRigidbody2D.velocity);
		Assert.Equal(hero.thisRigidbody2D.velocity, hero.fakeVelocity);
		Assert.True(hero.transform.localScale.x < 0f);
		Assert.True(hero.GetComponent<HeroIsWalking>().enabled);

		EngineHost.SetKey(hero.input.moveLeft.keyboardKeyCode, false);
		// With the key released and jump pressed, only the jump's upward speed remains, the hero
		// still faces left, and walking stops.
		Press(hero.input.jump.keyboardKeyCode);
		Assert.Equal(new Vector2(0f, hero.jumpStrength), hero.fakeVelocity);
		Assert.True(hero.transform.localScale.x < 0f);
		Assert.False(hero.GetComponent<HeroIsWalking>().enabled);
	}

	// ---------------------------------------------------------------- wiring a scene would hold

	/// <summary>
	/// The dungeon from the rig, plus what these jobs reach that it leaves empty: sounds and particles, the combat log's rows and the line a room
	/// opens it with, the current room, and the pickup prefabs.
	/// </summary>
	internal static Hero Dungeon()
	{
		Hero hero = Rig.BuildDungeon();
		hero.maxHealth = 100;
		hero.health = 100;
		// The soul test's level-up (9 + 1 souls) is worked from this cap of 10.
		hero.maxSouls = 10;
		// Adds the named children HEART, SWORD and HeroAttackPowerText under the health text, and
		// a GUIText on the text object itself.
		HudPart<GUITexture>(hero.ui.heroHealthText, "HEART");
		HudPart<GUITexture>(hero.ui.heroHealthText, "SWORD");
		HudPart<GUIText>(hero.ui.heroHealthText, "HeroAttackPowerText");
		hero.ui.heroHealthText.AddComponent<GUIText>();
		new GameObject("AboveTheGUICamera").AddComponent<Camera>().gameObject.tag = "AboveTheGUICamera";
		// Every PassiveType is listed, so passives the tests set, such as healthOnKill or
		// fireResistance, are among the hero's types.
		hero.passives.passiveTypes.AddRange((PassiveType[])Enum.GetValues(typeof(PassiveType)));
		// Wire fills only fields that are still empty, so anything assigned before it is kept.
		Wire(hero);
		Wire(hero.ui);
		CombatLogController logController = new GameObject("CombatLogController").AddComponent<CombatLogController>();
		logController.combatLog = hero.ui.combatLog;
		hero.ui.combatLog.iconGroupPrefab = Prefab<CombatLogIconGroup>().gameObject;
		// The icon-group prefab is set before Start runs, and Start runs before the first
		// AddEntry.
		logController.Start();
		hero.ui.combatLog.AddEntry(string.Empty);
		new GameObject("ShrineEffectsManager").AddComponent<ShrineEffectsManager>().hero = hero;
		Wire(new GameObject("ParticleManager").AddComponent<ParticleManager>());
		// One blank sprite for blood splats, and a BloodSplat3 decal prefab whose thisDecal points
		// at itself.
		hero.ui.prefabMaster.bloodSplats = new Sprite[1];
		Decal bloodSplat = Prefab<Decal>("Prefabs/BloodSplat3");
		bloodSplat.thisDecal = bloodSplat;
		bloodSplat.gameObject.AddComponent<SpriteRenderer>();
		Rig.WithoutRoom(hero);
		Pickup<Coin>("Prefabs/Coin");
		Pickup<Heart>("Prefabs/Heart");
		Pickup<HealthGlobe>("Prefabs/HealthGlobe");
		Pickup<Soul>("Prefabs/Soul");
		// The floating-text prefab's rigidbodyPrefab object also gets a Rigidbody2D.
		Pickup<FloatingText>("Prefabs/FloatingText").rigidbodyPrefab.AddComponent<Rigidbody2D>();
		return hero;
	}

	/// <summary>
	/// A plain monster as a room spawns it, given to the hero by InitMonster.
	/// </summary>
	static Monster MakeMonster(Hero hero, int health)
	{
		GameObject go = new GameObject("Bat");
		go.tag = "Monster";
		// Kept inactive until its fields are set and Wire has run; InitMonster follows the
		// activation.
		go.SetActive(false);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>();
		Monster monster = go.AddComponent<Monster>();
		monster.monsterType = MonsterType.Bat;
		monster.health = health;
		monster.maxHealth = health;
		// Base damage 5; the elite test expects 10 when forceElites is on.
		monster.baseDamage = 5;
		Wire(monster);
		// Clears whatever Wire put into gibs and spawnedGibContainer.
		monster.gibs = null;
		monster.spawnedGibContainer = null;
		go.SetActive(true);
		Monster.InitMonster(monster, hero, false);
		return monster;
	}

	/// <summary>
	/// A monster prefab as the finale lists them.
	/// </summary>
	static Monster MonsterPrefab(int health)
	{
		Monster monster = Prefab<Monster>();
		monster.gameObject.name = "Bat";
		monster.gameObject.tag = "Monster";
		monster.gameObject.AddComponent<Rigidbody2D>();
		monster.monsterType = MonsterType.Bat;
		monster.health = health;
		monster.maxHealth = health;
		// The gib fields are cleared here too, after the Wire inside Prefab.
		monster.gibs = null;
		monster.spawnedGibContainer = null;
		return monster;
	}

	/// <summary>
	/// The rhino-cat boss as its lair holds it, beside the hero: its "BossBody" body, bobbing head and tail, started by the engine.
	/// </summary>
	internal static RhinoCatBossBody RhinoCatBoss(Hero hero)
	{
		// Set on the level creator before the boss is activated, so the values are in place when
		// it starts.
		hero.levelCreator.biggunsStats = MonsterStats.Set(40, 12);
		GameObject go = new GameObject("RhinoCatBoss");
		// Kept inactive while its parts are attached; the SetActive and the engine frame at the
		// end start it.
		go.SetActive(false);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<SpriteHitFlasher>();
		RhinoCatBoss boss = go.AddComponent<RhinoCatBoss>();
		Wire(boss);
		boss.bodySprites = new Sprite[4];
		boss.headSprites = new Sprite[4];
		boss.head.AddComponent<SpriteRenderer>();
		boss.head.AddComponent<RhinoCatHead>();
		boss.body.AddComponent<SpriteRenderer>();
		boss.body.AddComponent<BoxCollider2D>();
		boss.body.tag = "BossBody";
		GameObject tail = new GameObject("Tail");
		// The tail hangs under the body, not under the boss root.
		tail.transform.parent = boss.body.transform;
		tail.AddComponent<SpriteRenderer>();
		tail.AddComponent<RhinoCatTail>();
		RhinoCatBossBody body = boss.body.AddComponent<RhinoCatBossBody>();
		body.boss = boss;
		go.SetActive(true);
		EngineHost.Frame();
		return body;
	}

	/// <summary>
	/// Jazza as RoomCreator makes it: its "Jazza" marker, its "BossBody" body with no script, a waypoint,
	/// one boss-locked chest; then Init.
	/// </summary>
	static Jazza Jazza(Hero hero)
	{
		GameObject go = new GameObject("Jazza");
		// Kept inactive while the marker, body, waypoint and chest are attached; Init runs after
		// activation.
		go.SetActive(false);
		Jazza jazza = go.AddComponent<Jazza>();
		Wire(jazza);
		GameObject marker = new GameObject("Marker");
		marker.tag = "Jazza";
		marker.transform.parent = go.transform;
		GameObject body = new GameObject("Body");
		body.tag = "BossBody";
		body.AddComponent<BoxCollider2D>();
		body.transform.parent = go.transform;
		jazza.waypoints.Add(new GameObject("JazzaWaypoint"));
		TreasureChest chest = Rig.Add<TreasureChest>(new GameObject("TreasureChest").transform);
		chest.lockedByBoss = true;
		jazza.treasureChests.Add(chest);
		// 30 health is reached in four swings of 8 (32), well within SwingUntilSlain's ten.
		jazza.maxHealth = 30;
		jazza.health = 30;
		go.SetActive(true);
		jazza.Init(hero);
		return jazza;
	}

	/// <summary>
	/// A level-up statue where the hero stands, its wings and its three kinds of soul.
	/// </summary>
	static LevelUpStatue Statue(Hero hero)
	{
		GameObject go = new GameObject("LevelUpStatue");
		go.AddComponent<BoxCollider2D>();
		LevelUpStatue statue = go.AddComponent<LevelUpStatue>();
		Wire(statue);
		statue.transform.position = hero.transform.position;
		statue.leftWing = Child<LevelUpStatueWing>(statue);
		statue.leftWing.statue = statue;
		statue.rightWing = Child<LevelUpStatueWing>(statue);
		statue.rightWing.statue = statue;
		// spawnRate of 0.2 for the statue.
		statue.spawnRate = 0.2f;
		GameObject[] souls = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			LevelUpStatueSoul soul = Prefab<LevelUpStatueSoul>();
			soul.gameObject.AddComponent<Rigidbody2D>();
			// soulType 1, 2 and 3 go to the red, green and purple prefabs in that order.
			soul.soulType = i + 1;
			souls[i] = soul.gameObject;
		}
		statue.redSoulPrefab = souls[0];
		statue.greenSoulPrefab = souls[1];
		statue.purpleSoulPrefab = souls[2];
		return statue;
	}

	/// <summary>
	/// A shrine set with its haste stone, as a room places it.
	/// </summary>
	static Shrine HasteShrine()
	{
		Shrine shrine = new GameObject("Shrine").AddComponent<Shrine>();
		shrine.boxCollider2D = shrine.gameObject.AddComponent<BoxCollider2D>();
		Wire(shrine);
		ShrineStone stone = Child<ShrineStone>(shrine);
		stone.type = ShrineStoneType.Haste;
		shrine.shrineStones.Add(stone);
		// The only stone listed is the haste stone, so the random pick is expected to choose it.
		shrine.InitWithRandomStone();
		return shrine;
	}

	/// <summary>
	/// The hero steps into the object's trigger and presses Interact.
	/// </summary>
	static void Interact(Hero hero, Collider2D trigger)
	{
		// OnTriggerEnter2D is called directly, before the key press, as the engine would call it
		// on overlap.
		hero.OnTriggerEnter2D(trigger);
		Press(hero.input.interact.keyboardKeyCode);
	}

	/// <summary>
	/// What the engine hands a collision message: the other body.
	/// </summary>
	static Collision2D Collision(GameObject other)
	{
		Collision2D coll = new Collision2D();
		// Only collider is set, so a handler that reads any other member of the collision gets its
		// default.
		coll.collider = other.GetComponent<Collider2D>();
		return coll;
	}

	/// <summary>
	/// A second player as GameModeInitialiser makes one: a copy of the first hero.
	/// </summary>
	static Hero CoopHero(Hero hero)
	{
		// Instantiate copies the hero with its components, and only the player number is changed.
		// The shared gameInfo gains one keyboard input type and counts two players.
		Hero hero2 = UnityEngine.Object.Instantiate(hero.gameObject).GetComponent<Hero>();
		hero2.player.number = 2;
		hero.ui.gameInfo.PlayerInputTypes.Add(LocalCoopSetupInputType.Keyboard);
		hero.ui.gameInfo.totalPlayers = 2;
		return hero2;
	}

	/// <summary>
	/// A pooled pickup: built as its prefab is, then returned to its pool by its own PooledObject.
	/// </summary>
	static T Pooled<T>(PoolManager pool, PooledObjectType type) where T : Component
	{
		T t = Pickup<T>(null);
		// Detached from the inactive prefab root so the object sits in the scene; AddToPool then
		// files it, and the tests find it inactive.
		t.transform.parent = null;
		PooledObject pooled = t.gameObject.AddComponent<PooledObject>();
		pooled.type = type;
		pooled.poolManager = pool;
		pooled.AddToPool();
		return t;
	}

	/// <summary>
	/// A pickup's prefab (at its Resources path when given): the body, the game's component and its parts.
	/// </summary>
	static T Pickup<T>(string resourcePath) where T : Component
	{
		T t = Prefab<T>(resourcePath);
		t.gameObject.AddComponent<Rigidbody2D>();
		t.gameObject.AddComponent<CircleCollider2D>();
		if (t is Coin)
		{
			// A coin also gets the trigger handler that points back to it, its rigidbody reference
			// and a sparkles prefab.
			t.gameObject.AddComponent<CoinTriggerHandler>().coin = t as Coin;
			(t as Coin).thisRigidbody2D = t.GetComponent<Rigidbody2D>();
			(t as Coin).pickupSparklesPrefab = Prefab<CoinPickupSparkles>().gameObject;
		}
		if (t is FloatingText)
			(t as FloatingText).anchor = null;
		return t;
	}

	/// <summary>
	/// A prefab outside the scene (an active object under an inactive root, so it never wakes),
	/// kept at a Resources path when given, as the game loads it.
	/// </summary>
	static T Prefab<T>(string resourcePath = null) where T : Component
	{
		// The object is named after the type, and its empty engine fields are filled before it is
		// registered at resourcePath.
		T t = Rig.Prefab<T>(typeof(T).Name);
		Wire(t);
		if (resourcePath != null)
			Resources.AddAsset(resourcePath, t.gameObject);
		return t;
	}

	/// <summary>
	/// Game-typed fields that Wire cannot build from the engine type alone; each maker builds the
	/// part as a wired child of the owner. HeroIsStealthed gets the owner as its hero, which is
	/// null when the owner is not a Hero, and LevelUpSoulExplosion also gets a circle collider.
	/// </summary>
	static readonly Dictionary<Type, Func<Component, object>> makers = new Dictionary<Type, Func<Component, object>>
	{
		{ typeof(SoundHelper), c => Child<SoundHelper>(c) },
		{ typeof(HeroHeartGradient), c => Child<HeroHeartGradient>(c) },
		{ typeof(HeroSoulGradient), c => Child<HeroSoulGradient>(c) },
		{ typeof(HeroBuffs), c => Child<HeroBuffs>(c) },
		{ typeof(HeroIsStealthed), c => { HeroIsStealthed h = Child<HeroIsStealthed>(c); h.hero = c as Hero; return h; } },
		{ typeof(CreatureHealthBar), c => Child<CreatureHealthBar>(c) },
		{ typeof(LevelUpSoulExplosion), c => { LevelUpSoulExplosion e = Child<LevelUpSoulExplosion>(c); e.gameObject.AddComponent<CircleCollider2D>(); return e; } },
	};

	/// <summary>
	/// Blank art, text and sound for every empty engine-typed field, and the few game parts above.
	/// </summary>
	static void Wire(Component owner)
	{
		// Only public instance fields are visited, and Wire does not descend into what it creates;
		// recursion happens only through Child, which wires each part it makes.
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = f.GetValue(owner);
			// A field is kept if it holds a value; a UnityEngine.Object that the engine's ==
			// reports as null, such as a destroyed one, counts as empty and is replaced.
			if (value != null && (!(value is UnityEngine.Object) || (UnityEngine.Object)value != null)) continue;
			Type t = f.FieldType;
			Func<Component, object> make;
			// makers is checked before the namespace rule, so the game types listed there are
			// built.
			if (makers.TryGetValue(t, out make))
			{
				f.SetValue(owner, make(owner));
				continue;
			}
			// Past makers, only concrete types from UnityEngine namespaces qualify.
			if (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine") || t.IsAbstract) continue;
			// Of those, GameObject and engine components are built, but MonoBehaviours only from
			// UnityEngine.UI. For example, a SpriteRenderer field gets a new child named after the
			// field with a SpriteRenderer on it, and a GameObject field gets the child itself.
			if (t != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(t) && (!typeof(MonoBehaviour).IsAssignableFrom(t) || t.Namespace == "UnityEngine.UI"))) continue;
			GameObject go = new GameObject(f.Name);
			go.transform.parent = owner.transform;
			f.SetValue(owner, t == typeof(GameObject) ? (object)go : go.AddComponent(t));
		}
	}

	static void HudPart<T>(GameObject hud, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		// The component is added before the child is placed under hud.
		go.AddComponent<T>();
		go.transform.parent = hud.transform;
	}

	/// <summary>
	/// The starting axe with its hit circle at its point and its gear effects off, as the hero prefab holds them.
	/// </summary>
	internal static Axe AxeWithHitCircle(Hero hero)
	{
		Axe axe = (Axe)hero.inventory.equippedItem;
		// Base damage 8 is the figure the J30 and boss health numbers are worked from.
		axe.baseDamage = 8;
		axe.gameObject.AddComponent<AudioSource>();
		axe.fireEffect.SetActive(false);
		axe.coldEffect.SetActive(false);
		// A single hit circle at the axe's origin serves as its circles entry, its smallCircle and
		// its point.
		CircleCollider2D circle = new GameObject("HitCircle").AddComponent<CircleCollider2D>();
		circle.transform.parent = axe.transform;
		circle.transform.localPosition = Vector3.zero;
		axe.circles.Add(circle);
		axe.smallCircle = circle;
		axe.point = circle.gameObject;
		return axe;
	}

	/// <summary>
	/// The Attack key pressed and let go, then time for the next swing.
	/// </summary>
	static void Swing()
	{
		Press(KeyCode.LeftArrow);
		EngineHost.RunFor(1f);
	}

	/// <summary>
	/// Swings at the boss beside the hero until it falls (ten at most).
	/// </summary>
	internal static void SwingUntilSlain(Boss boss)
	{
		// Stops at death or after ten swings, whichever comes first; a boss still alive after ten
		// is left for the caller's isAlive assertion to report.
		for (int i = 0; i < 10 && boss.isAlive; i++)
			Swing();
	}

	/// <summary>
	/// A grenade's body as its prefab holds it: sprite, rigidbody, both colliders and the spinner,
	/// gear effects off.
	/// </summary>
	static BaseballGrenade Grenade(GameObject go)
	{
		go.tag = "BaseballGrenade";
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Rigidbody2D>();
		// Both colliders start disabled.
		go.AddComponent<CircleCollider2D>().enabled = false;
		go.AddComponent<PolygonCollider2D>().enabled = false;
		// The BaseballGrenade is already on go, from Prefab or Child; this only fetches it.
		BaseballGrenade grenade = go.GetComponent<BaseballGrenade>();
		grenade.rotator = go.AddComponent<BaseballGrenadeRotator>();
		grenade.spriteRenderer = go.GetComponent<SpriteRenderer>();
		grenade.fireEffect.SetActive(false);
		grenade.coldEffect.SetActive(false);
		grenade.doubleDamageEffect.SetActive(false);
		return grenade;
	}

	static T Child<T>(Component owner) where T : Component
	{
		// The child is named after the type, and the new component is wired.
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = owner.transform;
		T t = go.AddComponent<T>();
		Wire(t);
		return t;
	}


	/// <summary>
	/// The dungeon above with its menu built, the starting axe as a saved game holds it
	/// (rarity 1, on the wheel), the gear kit and the attribute types the equipment manager lists.
	/// </summary>
	static Hero LootDungeon()
	{
		Hero hero = Dungeon();
		// One frame after Dungeon lets the menu build before the axe is fitted out.
		EngineHost.Frame();
		Axe axe = hero.inventory.items[0] as Axe;
		axe.gameObject.tag = "Axe";
		// Rarity 1 gives the starting axe a 100-coin base by the merchant test's price formula,
		// and that test sells it for 40.
		axe.gameObject.AddComponent<EquipmentAttributes>().rarity = 1;
		axe.weaponWheelSlotItemPrefab = Rig.Prefab<WeaponWheelSlotItem>("AxeSlotItem").gameObject;
		hero.em = Rig.Add<EquipmentManager>(hero);
		hero.em.hero = hero;
		// Eight wheel slots are added before the axe goes onto the wheel; the chest test later
		// expects the new axe in slot 0.
		for (int i = 0; i < 8; i++)
			hero.ui.weaponWheel.slots.Add(Rig.Add<WeaponWheelSlot>(new GameObject("Slot" + i).transform));
		hero.em.equipmentAttributeTypes.AddRange((EquipmentAttributeType[])Enum.GetValues(typeof(EquipmentAttributeType)));
		hero.ui.weaponWheel.AddInventoryItemToWheel(axe, null);
		return hero;
	}

	/// <summary>
	/// A potion the hero holds, not yet active.
	/// </summary>
	static T Potion<T>(Hero hero) where T : Consumable
	{
		GameObject go = new GameObject(typeof(T).Name);
		// Kept inactive so the potion does nothing until a test activates it.
		go.SetActive(false);
		go.transform.parent = hero.transform;
		go.AddComponent<SpriteRenderer>();
		T potion = Rig.Add<T>(go.transform);
		potion.hero = hero;
		potion.quantity = 1;
		return potion;
	}

	/// <summary>
	/// The player picks the item's row on that page of the menu and confirms it.
	/// </summary>
	static void Choose(MassiveGui gui, MassiveGuiCategory cat, GameObject item)
	{
		cat.SetAsCurrentCategory();
		// The row is matched by its correspondingGameObject, and Return confirms it.
		cat.SetSelectedItem(cat.items.Find(i => i.correspondingGameObject == item));
		Press(KeyCode.Return);
	}

	static Axe AxePrefab()
	{
		Axe axe = Rig.Prefab<Axe>("Axe");
		axe.gameObject.tag = "Axe";
		axe.weaponWheelSlotItemPrefab = Rig.Prefab<WeaponWheelSlotItem>("AxeSlotItem").gameObject;
		// RarityNames holds the single name Rarity_Fabled, which is why the chest test expects it
		// as the loot's final name.
		Rig.Add<RarityNames>(axe).stringIDsForName.Add("Rarity_Fabled");
		return axe;
	}
}
