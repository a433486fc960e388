/*
 * Implements the flag as a carried weapon. Init builds two tilt poses, and Update sways the flag
 * sprite between them in timed, eased swings. EquipInit turns the dropped pickup into a held item
 * on layer 19 with physics off, and the first equip respawns monsters at gib spots. UnequipInit
 * turns it back into a physical pickup tossed into the level. LateUpdate and ResetHeroArmPositions
 * keep the held flag at the local position this class stores and keep the hero's arms posed around
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FlagBanner : Weapon2
{
	/// <summary>
	/// Re-equips the item the hero held before picking up the flag, when that item and its
	/// GameObject still exist.
	/// </summary>
	public void DropFlag(Hero newHero)
	{
		if (newHero.inventoryItemHeldBeforePickingUpFlag != null && newHero.inventoryItemHeldBeforePickingUpFlag.gameObject != null)
		{
			newHero.inventory.Equip(newHero.inventoryItemHeldBeforePickingUpFlag.gameObject, true);
		}
		else
		{
			newHero.inventory.Equip(newHero.inventory.items[0].gameObject, false);
			newHero.inventory.Equip(newHero.inventory.items[newHero.inventory.items.Count - 1].gameObject, false);
		}
	}

	public override void Init(Hero newHero)
	{
		base.gameObject.name = LanguageManager.GetString("Weapon_Flag_10");
		this.hero = newHero;
		// Builds the two sway poses by writing an x tilt of -2.5 and then +2.5 degrees and reading
		// back the quaternion each time. The sprite is left at qB.
		Vector3 localEulerAngles = this.flagSpriteRenderer.transform.localEulerAngles;
		localEulerAngles.x = -2.5f;
		this.flagSpriteRenderer.transform.localEulerAngles = localEulerAngles;
		this.qA = this.flagSpriteRenderer.transform.localRotation;
		Vector3 localEulerAngles2 = this.flagSpriteRenderer.transform.localEulerAngles;
		localEulerAngles2.x = 2.5f;
		this.flagSpriteRenderer.transform.localEulerAngles = localEulerAngles2;
		this.qB = this.flagSpriteRenderer.transform.localRotation;
		this.SetSSH();
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// Eases from qA to qB over the helper's duration. When the time runs out it swaps the two ends
	/// and starts a new timer, so the flag swings back and forth.
	/// </summary>
	public void Update()
	{
		this.flagSpriteRenderer.transform.localRotation = Quaternion.Lerp(this.qA, this.qB, Mathf.SmoothStep(0f, 1f, this.ssh.GetPercentage()));
		if (Time.time >= this.ssh.endTime)
		{
			Quaternion nextStartRotation = this.qB;
			Quaternion nextEndRotation = this.qA;
			this.qA = nextStartRotation;
			this.qB = nextEndRotation;
			this.SetSSH();
		}
	}

	public void LateUpdate()
	{
		// Layer 19 is the layer EquipInit assigns, so the position is pinned only while the flag
		// is carried, and never while time is paused.
		if (base.gameObject.layer == 19 && Time.timeScale > 0f)
		{
			base.transform.localPosition = this.localPosition;
		}
	}

	/// <summary>
	/// Gives each swing a random length between 1.8 and 2.2 seconds, which keeps the sway from
	/// looking mechanical.
	/// </summary>
	public void SetSSH()
	{
		this.ssh = SmoothStepHelper.CreateWithDuration(UnityEngine.Random.Range(1.8f, 2.2f));
	}

	public static GameObject GetRandomMonsterPrefabFromLevelCreator(LevelCreator lc)
	{
		GameObject randomMonsterPrefab = lc.GetRandomMonsterPrefab();
		return randomMonsterPrefab;
	}

	/// <summary>
	/// Spawns a random monster at each gib container in the current level, up to a cap. The
	/// containers are searched by GibContainer or FakeGibContainer type, depending on the blood
	/// setting.
	/// </summary>
	public static void RespawnMobs(Hero hero)
	{
		LevelCreator levelCreator = hero.levelCreator;
		Component[] gibContainers;
		if (SettingsManager.Global.savedSettings.allowBlood)
		{
			gibContainers = levelCreator.currentLevelContainer.transform.GetComponentsInChildren(typeof(GibContainer));
		}
		else
		{
			gibContainers = levelCreator.currentLevelContainer.transform.GetComponentsInChildren(typeof(FakeGibContainer));
		}
		MyUI ui = hero.ui;
		int slotsUsed = 0;
		// A positive dev-console count overrides the cap. Otherwise the cap is rooms created plus
		// rooms cleared in the previous game, minus one: for example 3 + 2 - 1 = 4.
		int spawnCap = (hero.ui.devConsole.monstersToSpawn <= 0) ? (hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 1) : hero.ui.devConsole.monstersToSpawn;
		foreach (Component gibContainer in gibContainers)
		{
			GameObject randomMonsterPrefabFromLevelCreator = FlagBanner.GetRandomMonsterPrefabFromLevelCreator(levelCreator);
			// Pinwheel prefabs are not spawned, but they still use up a slot below.
			if (randomMonsterPrefabFromLevelCreator.GetComponent<Pinwheel>() == null)
			{
				GameObject spawnedMonster = UnityEngine.Object.Instantiate<GameObject>(randomMonsterPrefabFromLevelCreator, gibContainer.transform.position, Quaternion.identity);
				Monster.InitMonster(spawnedMonster.GetComponent<Monster>(), hero, false);
				levelCreator.AddToCurrentLevel(spawnedMonster);
				ui.monsterRespawnSmoke.transform.position = gibContainer.transform.position;
				ui.monsterRespawnSmoke.Emit(UnityEngine.Random.Range(35, 46));
			}
			// The count rises before the check, so a cap of zero or less still processes the first
			// container.
			slotsUsed++;
			if (slotsUsed >= spawnCap)
			{
				break;
			}
		}
	}

	public void EquipInit()
	{
		// Moves every sprite except children named "Shadow" onto the carried sorting layer.
		Component[] spriteRenderers = base.transform.GetComponentsInChildren(typeof(SpriteRenderer));
		foreach (Component spriteRenderer in spriteRenderers)
		{
			if (spriteRenderer.gameObject.name != "Shadow")
			{
				spriteRenderer.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "PathDwellers1";
			}
		}
		base.GetComponent<Rigidbody2D>().isKinematic = true;
		PolygonCollider2D polygonCollider = base.GetComponent<PolygonCollider2D>();
		polygonCollider.enabled = false;
		base.gameObject.layer = 19;
		this.interactionTrigger.enabled = false;
		// The return speech plays once per flag, 0.7 s after the first pickup. It is called by
		// name through Invoke, so renaming the method silently breaks it.
		if (!this.hasBeenPickedUpBefore)
		{
			this.hasBeenPickedUpBefore = true;
			base.Invoke("PlayReturnSpeech", 0.7f);
		}
		// Only the first equip respawns monsters. Later equips only raise the counter.
		if (this.respawnsTriggered == 0)
		{
			this.respawnsTriggered = 1;
			FlagBanner.RespawnMobs(this.hero);
		}
		else
		{
			this.respawnsTriggered++;
		}
		base.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		this.ResetHeroArmPositions();
	}

	public void UnequipInit()
	{
		Inventory inventory = (Inventory)this.hero.GetComponent(typeof(Inventory));
		// Removes the flag from the inventory and hands the object back to the level, before
		// physics is turned back on.
		inventory.items.Remove(base.GetComponent(typeof(FlagBanner)) as InventoryItem);
		this.hero.levelCreator.AddToCurrentLevel(base.gameObject);
		Component[] spriteRenderers = base.transform.GetComponentsInChildren(typeof(SpriteRenderer));
		foreach (Component spriteRenderer in spriteRenderers)
		{
			if (spriteRenderer.gameObject.name != "Shadow")
			{
				spriteRenderer.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "GroundObjects1";
			}
		}
		base.transform.rotation = Quaternion.identity;
		base.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		base.GetComponent<Rigidbody2D>().isKinematic = false;
		PolygonCollider2D polygonCollider = base.GetComponent<PolygonCollider2D>();
		polygonCollider.enabled = true;
		base.gameObject.layer = 12;
		// The pickup trigger comes back only if the flag has not been turned in.
		if (!this.hasBeenTurnedIn)
		{
			this.interactionTrigger.enabled = true;
		}
		// Tosses the flag in the hero's facing direction. A non-negative x scale gives 100 to 200
		// of force to the right, otherwise the same to the left, plus 50 to 150 upward.
		base.GetComponent<Rigidbody2D>().AddForce(new Vector2((!(this.hero.transform.localScale.x >= 0f)) ? UnityEngine.Random.Range(-100f, -200f) : UnityEngine.Random.Range(100f, 200f), UnityEngine.Random.Range(50f, 150f)));
		Vector3 droppedPosition = base.transform.localPosition;
		droppedPosition.z = -1f;
		base.transform.localPosition = droppedPosition;
	}

	public override void ResetHeroArmPositions()
	{
		// Falls back to the global hero when Init has not yet assigned one.
		if (this.hero == null)
		{
			this.hero = Hero.GetHero();
		}
		Vector3 rightArmAngles = this.hero.rightArm.transform.localEulerAngles;
		rightArmAngles.z = 90f;
		this.hero.rightArm.transform.localEulerAngles = rightArmAngles;
		Vector3 leftArmAngles = this.hero.leftArm.transform.localEulerAngles;
		leftArmAngles.z = 150.6191f;
		this.hero.leftArm.transform.localEulerAngles = leftArmAngles;
		Vector3 flagAngles = base.transform.localEulerAngles;
		flagAngles.z = -90f;
		base.transform.localEulerAngles = flagAngles;
		Vector3 leftArmScale = this.hero.leftArm.transform.localScale;
		leftArmScale.y = 1f;
		this.hero.leftArm.transform.localScale = leftArmScale;
		base.transform.localPosition = this.localPosition;
	}

	public void PlayReturnSpeech()
	{
		// Volume is a tenth of the sfx level, so a level of 7 plays at 0.7.
		OneShotAudioPlayer.Global.PlayAudioClip(this.returnSpeech, this.hero.ui.vm.sfxLevel * 0.1f, this.hero);
	}

	public SpriteRenderer flagSpriteRenderer;

	public SmoothStepHelper ssh;

	public Quaternion qA;

	public Quaternion qB;

	public Hero hero;

	public BoxCollider2D interactionTrigger;

	/// <summary>
	/// Guards the one-time return speech in EquipInit.
	/// </summary>
	public bool hasBeenPickedUpBefore;

	public AudioClip returnSpeech;

	/// <summary>
	/// Read only by UnequipInit here, where it keeps the pickup trigger off.
	/// </summary>
	public bool hasBeenTurnedIn;

	/// <summary>
	/// Counts equips. RespawnMobs runs only when this is zero.
	/// </summary>
	public int respawnsTriggered;
}
