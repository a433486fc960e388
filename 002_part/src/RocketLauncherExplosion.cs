/*
 * Short-lived blast visual: Init adds it to the current level, plays its sound at a random pitch
 * and starts the 1.1 second span over which Update fades the gradient out.
 */
using UnityEngine;

public class RocketLauncherExplosion : MonoBehaviour
{
	public SpriteRenderer circleGradient;

	public float startTime;

	public float endTime;

	public float duration;

	public RocketLauncherExplosion()
	{
	}

	public void Init(Hero newHero)
	{
		newHero.levelCreator.AddToCurrentLevel(base.gameObject);
		this.duration = 1.1f;
		this.startTime = Time.time;
		this.endTime = this.startTime + this.duration;
		base.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1f);
		newHero.ui.vm.PlaySoundEffect(base.GetComponent<AudioSource>());
	}

	public void Update()
	{
		float fadeProgress = (Time.time - this.startTime) / this.duration;
		Color color = this.circleGradient.color;
		// SmoothStep clamps the progress, so alpha eases from its start value to 0 by 1.1 s and
		// stays there, e.g. at 0.55 s it is half the start value.
		color.a = Mathf.SmoothStep(0.5608f, 0f, fadeProgress);
		this.circleGradient.color = color;
	}
}
