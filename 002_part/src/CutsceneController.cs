/*
 * Base class for scripted scenes. StartScene points every hero at this controller, opens the
 * cutscene and runs the first step; subclasses supply the step count, each step and Finish. Each
 * step sets subtitle and calls UpdateCutscene, which resets typing state. Update advances on a
 * press only when typing, events and the pan are all idle; otherwise a press after three
 * characters speeds up typing.
 */
using UnityEngine;

public class CutsceneController : MonoBehaviour
{
	public MyUI ui;

	public Cutscene cutscene;

	public string subtitle;

	public GameObject anchor;

	public bool isRunning;

	public int sequence;

	public int totalSequences;

	public Hero hero;

	public void StartScene(Hero commandingHero)
	{
		hero = commandingHero;
		System.Collections.Generic.List<Hero> heroes = hero.ui.gameInfo.heroes;
		foreach (Hero hero2 in heroes)
		{
			hero2.cutsceneController = GetComponent<CutsceneController>();
		}
		// Starts at -1 so the first BeginNextSequence increments it to 0.
		sequence = -1;
		totalSequences = GetTotalSequences();
		ui = hero.ui;
		cutscene = ui.cutscene;
		cutscene.StartCutscene();
		isRunning = true;
		BeginNextSequence();
		GetComponent<CutsceneController>().enabled = true;
	}

	public virtual int GetTotalSequences()
	{
		return 0;
	}

	public void EndScene()
	{
		cutscene.EndCutscene();
		isRunning = false;
		GetComponent<CutsceneController>().enabled = false;
	}

	public virtual void BeginNextSequence()
	{
	}

	public virtual void Finish()
	{
	}

	public void UpdateCutscene()
	{
		cutscene.hurryUp = false;
		cutscene.isWritingDialogue = true;
		cutscene.substringPosition = 0;
		cutscene.textToDisplay = subtitle;
		cutscene.DisplayNextDialogueCharacter();
	}

	public void Update()
	{
		// The press counts from hero input or, when the hero has a mobile button area, any touch.
		bool flag = HeroInput.AnyActionDown(hero, true) || (hero.mobileButtonArea != null && MobileButtonArea.AnyTouchDown());
		if (flag && !cutscene.isWritingDialogue && !cutscene.isPlayingEvent && !cutscene.enabled)
		{
			BeginNextSequence();
		}
		if (flag && cutscene != null && cutscene.substringPosition > 3)
		{
			cutscene.hurryUp = true;
		}
	}
}
