/*
 * Pops a set of button sprites out of a controller object when the hero comes within 1 unit, and
 * pulls them back in when the hero leaves. Init records each button's world position and scale and
 * collapses it onto the controller. Update then picks a direction and eases every button between
 * the controller and its recorded place, using a fresh SmoothStepHelper for each change.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControllerButtons : MonoBehaviour 
{
	public List<SpriteRenderer> buttons = new List<SpriteRenderer>();

	public List<Vector3> originalScales = new List<Vector3>();
	public List<Vector3> originalPositions = new List<Vector3>();

	public GameObject controller;

	public SmoothStepHelper ssh;

	public bool enlarging;
	public bool shrinking;

	public Hero hero;

	public void Init(Hero newHero)
	{
		// store original positions and scales, then collapse buttons into the controller
		for(int index = 0; index < buttons.Count; ++index)
		{
			// Entries are appended, so index i in both lists matches buttons[i] only if the lists
			// start empty and Init runs once.
			SpriteRenderer sr = buttons[index];
			originalPositions.Add(sr.transform.position);
			originalScales.Add(sr.transform.localScale);

			sr.transform.position = controller.transform.position;
			sr.transform.localScale = Vector3.zero;
		}

		this.hero = newHero;
		this.GetComponent<ControllerButtons>().enabled = true;
	}

	public void Update()
	{
		float distance = Vector3.Distance(this.controller.transform.position, this.hero.transform.position);
		bool close = distance <= 1 ? true : false;

		bool nearEnoughAndInView = false;
		if(distance <= 9f)
		{
			if(this.hero.IsInViewFromPosition(this.transform.position))
			{
				nearEnoughAndInView = true;
			}
		}

		// Beyond 9 units or out of view, a change takes 0.01 instead of 0.35 and plays no sound,
		// so the buttons snap rather than animate unseen.
		float time = nearEnoughAndInView ? 0.35f : 0.01f;

		if(!enlarging && close == true)
		{
			ssh = SmoothStepHelper.CreateWithDuration(time);
			enlarging = true;
			shrinking = false;

			if(nearEnoughAndInView == true)
			{
				this.GetComponent<AudioSource>().pitch = 1.0f;
				this.hero.ui.vm.PlaySoundEffect(this.GetComponent<AudioSource>());
			}
		}
		else if(!close && !shrinking)
		{
			ssh = SmoothStepHelper.CreateWithDuration(time);
			enlarging = false;
			shrinking = true;

			if(nearEnoughAndInView == true)
			{
				this.GetComponent<AudioSource>().pitch = 0.9f;
				this.hero.ui.vm.PlaySoundEffect(this.GetComponent<AudioSource>());
			}
		}

		if(shrinking || enlarging)
		{
			SpriteRenderer sr = null;
			// Mathf.SmoothStep clamps to 0..1, so if the helper's percentage goes past 1 the
			// buttons rest at their target.
			float percent = Mathf.SmoothStep(0, 1, this.ssh.GetPercentage());

			int count = 0;
			for(count = 0; count < buttons.Count; ++count)
			{
				sr = buttons[count];

				if(enlarging)
				{
					sr.transform.localScale = Vector3.Lerp(Vector3.zero, originalScales[count], percent);
					sr.transform.position = Vector3.Lerp(controller.transform.position, originalPositions[count], percent);
				}
				else if(shrinking)
				{
					sr.transform.localScale 	= Vector3.Lerp(originalScales[count], Vector3.zero, percent);
					sr.transform.position = Vector3.Lerp(originalPositions[count], controller.transform.position, percent);
				}
			}
		}
	}
}
