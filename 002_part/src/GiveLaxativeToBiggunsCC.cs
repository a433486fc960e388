/*
 * Plays a nine-step scene in which the hero gives a laxative to mrBigguns, which ends with the cat
 * replaced by a boss. Most steps wait for a button press. Steps 3 and 5 set isPlayingEvent and
 * advance themselves from a 1 s Invoke callback, DestroyLaxative or HeroHasLanded, so a press
 * cannot skip the throw or the jump. Subtitles are looked up through LanguageManager keys. Finish
 * replaces the cat with a rhinoCatBoss prefab at the same spot, adds it to the level and gives it
 * ladyT. Unless finalPunishments.NoTreasureChests() is true, it also gets every object tagged
 * TreasureChest. Finish then clears homeTownManager's laxative flags.
 */
using System;
using UnityEngine;

[Serializable]
public class GiveLaxativeToBiggunsCC : CutsceneController
{
	public QuestGiver ladyT;

	public GameObject humanCage;

	public RhinoCat mrBigguns;

	public Laxative laxative;

	public AudioSource enlargeSound;

	public AudioSource rhinoCatDrinkSound;

	public override int GetTotalSequences()
	{
		return 9;
	}

	public void PlayDrinkSound()
	{
		hero.ui.vm.PlaySoundEffect(rhinoCatDrinkSound);
		cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.GetComponent<Rigidbody2D>());
	}

	public override void BeginNextSequence()
	{
		sequence++;
		if (sequence > totalSequences - 1)
		{
			EndScene();
			return;
		}
		switch (sequence)
		{
		case 0:
		{
			anchor.transform.position = mrBigguns.transform.position;
			cutscene.PanToTarget(anchor, 7f, 1f);
			cutscene.SetTalkingPoint(mrBigguns.talkingPoint);
			subtitle = LanguageManager.GetString("Cutscene_MrBigguns_Meow");
			ObjectIsFlipping catFlipper = mrBigguns.GetComponent<ObjectIsFlipping>();
			catFlipper.FlipTowardsX(hero.transform.position.x);
			FadeOutTextAndBackground.ApplyToGameObject(hero.ui.collectablesText.instructionsText.gameObject, base.gameObject);
			cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.GetComponent<Rigidbody2D>());
			ObjectIsFlipping heroFlipper = (ObjectIsFlipping)hero.GetComponent(typeof(ObjectIsFlipping));
			heroFlipper.FlipTowardsX(mrBigguns.transform.position.x);
			UpdateCutscene();
			break;
		}
		case 1:
		{
			cutscene.SetTalkingPoint(ladyT.talkingPoint);
			subtitle = LanguageManager.GetString("Cutscene_Tallowmere_DidYouGetTheLaxative");
			cutscene.rigidbodyJumper.SetRigidbody(null);
			// Turned off here before the manual flip, and turned back on in Finish.
			ObjectAlwaysFacesHero ladyFacing = ladyT.GetComponent<ObjectAlwaysFacesHero>();
			ladyFacing.enabled = false;
			ObjectIsFlipping ladyFlipper = ladyT.GetComponent<ObjectIsFlipping>();
			// A point 10 units to the right makes her face the positive x side.
			ladyFlipper.FlipTowardsX(ladyT.transform.position.x + 10f);
			// The camera is aimed 4.5 units below the cage.
			anchor.transform.position = humanCage.transform.position + new Vector3(0f, -4.5f, 0f);
			cutscene.PanToTarget(anchor, 7f, 1f);
			UpdateCutscene();
			break;
		}
		case 2:
		{
			subtitle = LanguageManager.GetString("Cutscene_Tallowmere_GoAheadAndGiveItToHim");
			ObjectIsFlipping heroFlipper = (ObjectIsFlipping)hero.GetComponent(typeof(ObjectIsFlipping));
			heroFlipper.FlipTowardsX(mrBigguns.transform.position.x);
			anchor.transform.position = mrBigguns.transform.position;
			cutscene.PanToTarget(anchor, 6.5f, 1f);
			UpdateCutscene();
			break;
		}
		case 3:
			laxative = ((GameObject)UnityEngine.Object.Instantiate(hero.ui.prefabMaster.laxative.gameObject, hero.transform.position, Quaternion.identity)).GetComponent<Laxative>();
			// The laxative spawns at the hero and is launched at the cat's head with a velocity
			// from BaseballGrenade.GetDesiredVelocity.
			laxative.GetComponent<Rigidbody2D>().velocity = BaseballGrenade.GetDesiredVelocity(hero.transform.position, mrBigguns.head.transform.position, 1f);
			cutscene.rigidbodyJumper.SetRigidbody(hero.GetComponent<Rigidbody2D>());
			hero.ui.vm.PlaySoundEffect(rhinoCatDrinkSound);
			// Blocks button advancing until DestroyLaxative clears this flag.
			cutscene.isPlayingEvent = true;
			// DestroyLaxative clears the flag and calls BeginNextSequence itself, so step 4
			// follows without a press.
			Invoke("DestroyLaxative", 1f);
			// An empty subtitle ends typing at once; the flag above keeps a button press from
			// advancing during this 1 s wait.
			subtitle = string.Empty;
			cutscene.SetTalkingPoint(null);
			UpdateCutscene();
			break;
		case 4:
		{
			subtitle = LanguageManager.GetString("Cutscene_Tallowmere_MazzarLaxativesCanBeFastActing");
			ObjectIsFlipping catFlipper = mrBigguns.GetComponent<ObjectIsFlipping>();
			catFlipper.FlipTowardsX(hero.transform.position.x);
			cutscene.SetTalkingPoint(ladyT.talkingPoint);
			UpdateCutscene();
			break;
		}
		case 5:
		{
			// This step uses the same pattern as step 3, and HeroHasLanded continues to step 6.
			cutscene.isPlayingEvent = true;
			subtitle = string.Empty;
			cutscene.SetTalkingPoint(null);
			ObjectIsFlipping heroFlipper = (ObjectIsFlipping)hero.GetComponent(typeof(ObjectIsFlipping));
			// The hero faces left and jumps toward a point 12 units left of the cat.
			heroFlipper.FlipTowardsX(hero.transform.position.x - 10f);
			hero.GetComponent<Rigidbody2D>().velocity = BaseballGrenade.GetDesiredVelocity(hero.transform.position, mrBigguns.transform.position + new Vector3(-12f, 0f, 0f), 1f);
			hero.DoJumpEffects(true);
			// HeroHasLanded puts the hero exactly at that point after 1 s, whatever the arc did.
			Invoke("HeroHasLanded", 1f);
			ObjectIsFlipping catFlipper = mrBigguns.GetComponent<ObjectIsFlipping>();
			catFlipper.FlipTowardsX(hero.transform.position.x);
			// The empty subtitle ends typing at once.
			UpdateCutscene();
			break;
		}
		case 6:
			subtitle = LanguageManager.GetString("Cutscene_MrBigguns_Meow_DotsBoth");
			cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.GetComponent<Rigidbody2D>());
			cutscene.SetTalkingPoint(mrBigguns.talkingPoint);
			// The anchor still holds the cat's position set in step 2.
			cutscene.PanToTarget(anchor, 6f, 1f);
			UpdateCutscene();
			break;
		case 7:
			cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.GetComponent<Rigidbody2D>());
			subtitle = LanguageManager.GetString("Cutscene_MrBigguns_Meow_Surprised");
			// The scale is set outright to x = -1, not toggled.
			mrBigguns.transform.localScale = new Vector3(-1f, 1f, 1f);
			hero.ui.vm.PlaySoundEffect(enlargeSound);
			UpdateCutscene();
			break;
		case 8:
			cutscene.rigidbodyJumper.SetRigidbody(null);
			cutscene.SetTalkingPoint(ladyT.talkingPoint);
			subtitle = LanguageManager.GetString("Cutscene_Tallowmere_OhNoNotAgain");
			UpdateCutscene();
			break;
		}
	}

	public void DestroyLaxative()
	{
		UnityEngine.Object.Destroy(laxative.gameObject);
		cutscene.isPlayingEvent = false;
		// Advances straight to step 4.
		BeginNextSequence();
	}

	public void HeroHasLanded()
	{
		hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		// Uses the same offset as the jump target in step 5.
		hero.transform.position = mrBigguns.transform.position + new Vector3(-12f, 0f, 0f);
		ObjectIsFlipping heroFlipper = (ObjectIsFlipping)hero.GetComponent(typeof(ObjectIsFlipping));
		heroFlipper.FlipTowardsX(mrBigguns.transform.position.x);
		UpdateCutscene();
		// Cleared before advancing, so presses are accepted again during step 6.
		cutscene.isPlayingEvent = false;
		BeginNextSequence();
	}

	public override void Finish()
	{
		hero.currentConversation = null;
		Vector3 position = mrBigguns.transform.position;
		UnityEngine.Object.Destroy(mrBigguns.gameObject);
		// The new boss takes the old cat's position, then its x scale is flipped relative to the
		// prefab.
		mrBigguns = ((GameObject)UnityEngine.Object.Instantiate(hero.ui.prefabMaster.rhinoCatBoss, position, Quaternion.identity)).GetComponent<RhinoCat>();
		hero.levelCreator.AddToCurrentLevel(mrBigguns.gameObject);
		Vector3 localScale = mrBigguns.transform.localScale;
		localScale.x *= -1f;
		mrBigguns.transform.localScale = localScale;
		ObjectAlwaysFacesHero ladyFacing = ladyT.GetComponent<ObjectAlwaysFacesHero>();
		ladyFacing.enabled = true;
		RhinoCatBoss boss = mrBigguns.GetComponent<RhinoCatBoss>();
		boss.ladyT = ladyT;
		// Chests are collected only when the punishment setting allows them; otherwise
		// boss.treasureChests gets none from here.
		if (!hero.ui.punisher.finalPunishments.NoTreasureChests())
		{
			GameObject[] chests = GameObject.FindGameObjectsWithTag("TreasureChest");
			foreach (GameObject chestObject in chests)
			{
				TreasureChest chest = chestObject.GetComponent<TreasureChest>();
				boss.treasureChests.Add(chest);
			}
		}
		// Both flags are reset so the home town no longer treats the laxative errand as open.
		hero.ui.homeTownManager.biggunsNeedsLaxative = false;
		hero.ui.homeTownManager.heroHasLaxativeForBigguns = false;
		ladyT.PrepForBiggunsBeatdown();
	}
}
