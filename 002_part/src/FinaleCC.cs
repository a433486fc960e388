/*
 * Scripts a fourteen-step exchange between ladyT, oldMan and the hero. Each step moves the shared
 * anchor or keeps its last position, pans and zooms toward it, and may switch speaker and facing.
 * It then hands the speaker's Rigidbody2D to rigidbodyJumper and types a subtitle. Stepping past
 * the last index calls EndScene. After the fade, Cutscene.EndCutscenePart2 calls Finish, which
 * clears the hero's conversation and spawns the next wave.
 */
using System;
using UnityEngine;

[Serializable]
public class FinaleCC : CutsceneController
{
	public QuestGiver ladyT;

	public OldMan1 oldMan;

	public override int GetTotalSequences()
	{
		return 14;
	}

	public override void BeginNextSequence()
	{
		sequence++;
		// With 14 steps, indices 0 to 13 play, and when sequence becomes 14 the scene ends.
		if (sequence > totalSequences - 1)
		{
			EndScene();
			return;
		}
		switch (sequence)
		{
		case 0:
			anchor.transform.position = oldMan.transform.position;
			// Zooms to size 7 over 1.5 s; later steps mostly use 1 s, and 0.5 s for sharp cuts.
			cutscene.PanToTarget(anchor, 7f, 1.5f);
			cutscene.SetTalkingPoint(oldMan.talkingPoint);
			subtitle = "Lady Tallowmere, you must reconsider...";
			oldMan.GetComponent<ObjectIsFlipping>().FlipTowardsX(ladyT.transform.position.x);
			cutscene.rigidbodyJumper.SetRigidbody(oldMan.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 1:
			anchor.transform.position = ladyT.transform.position;
			cutscene.PanToTarget(anchor, 5f, 0.5f);
			subtitle = "Silence, fool. It's over.";
			cutscene.SetTalkingPoint(ladyT.talkingPoint);
			ladyT.GetComponent<ObjectIsFlipping>().FlipTowardsX(oldMan.transform.position.x);
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 2:
			// The anchor is not moved in steps 2 to 4, so the camera stays on ladyT while the size
			// widens from 5.5 to 6 to 7.
			cutscene.PanToTarget(anchor, 5.5f, 1f);
			subtitle = "My hydra is dead, Mr Bigguns is gone...";
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 3:
			cutscene.PanToTarget(anchor, 6f, 1f);
			subtitle = "Jazza is no more, my flag is worthless...";
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 4:
			cutscene.PanToTarget(anchor, 7f, 1f);
			subtitle = "At this rate, Room 1,000 isn't far off.";
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 5:
			// Only the anchor and ladyT's facing move to the hero; the speaker stays ladyT.
			anchor.transform.position = hero.transform.position;
			cutscene.PanToTarget(anchor, 5f, 1f);
			subtitle = "The hero must be stopped.";
			ladyT.GetComponent<ObjectIsFlipping>().FlipTowardsX(hero.transform.position.x);
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 6:
			// Switches back to oldMan and tightens to size 4 over 0.5 s.
			anchor.transform.position = oldMan.transform.position;
			cutscene.PanToTarget(anchor, 4f, 0.5f);
			subtitle = "No!";
			cutscene.SetTalkingPoint(oldMan.talkingPoint);
			cutscene.rigidbodyJumper.SetRigidbody(oldMan.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 7:
			cutscene.PanToTarget(anchor, 7f, 1f);
			subtitle = "You must not interfere with the original dungeon design...";
			cutscene.rigidbodyJumper.SetRigidbody(oldMan.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 8:
			anchor.transform.position = ladyT.transform.position;
			cutscene.PanToTarget(anchor, 4f, 0.5f);
			subtitle = "ENOUGH!";
			cutscene.SetTalkingPoint(ladyT.talkingPoint);
			ladyT.GetComponent<ObjectIsFlipping>().FlipTowardsX(oldMan.transform.position.x);
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 9:
			cutscene.PanToTarget(anchor, 6f, 1f);
			subtitle = "I will do as I please.";
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 10:
			cutscene.PanToTarget(anchor, 6f, 1f);
			subtitle = "Away with you!";
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 11:
			// A midpoint frames both characters, e.g. ladyT at x=0 and the hero at x=10 give an
			// anchor at x=5.
			anchor.transform.position = (ladyT.transform.position + hero.transform.position) / 2f;
			cutscene.PanToTarget(anchor, 5.5f, 1f);
			subtitle = "This is it, hero; the final stand.";
			ladyT.GetComponent<ObjectIsFlipping>().FlipTowardsX(hero.transform.position.x);
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 12:
			// Steps 12 and 13 keep the midpoint and only zoom in, to 5 and then 4.5.
			cutscene.PanToTarget(anchor, 5f, 1f);
			subtitle = "Your run ends here.";
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		case 13:
			cutscene.PanToTarget(anchor, 4.5f, 1f);
			subtitle = "Enjoy your last breath.";
			cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
			UpdateCutscene();
			break;
		}
	}

	public override void Finish()
	{
		hero.currentConversation = null;
		// The manager is looked up by tag each time Finish runs.
		GameObject.FindWithTag("FinaleManager").GetComponent<FinaleManager>().SpawnNextWave();
	}
}
