/*
 * Fades the explosion circle's alpha from 0.502 to 0 with smoothstep over 0.9 seconds and destroys
 * the object after 1 second. Init must run before the first Update, because it creates the timer
 * that Update reads.
 */
using UnityEngine;

public class FireMageFlameBallExplosion : MonoBehaviour
{
	public SpriteRenderer circle;
	public SmoothStepHelper smoothStepHelper;

	public void Init (Hero newHero)
	{
		newHero.levelCreator.AddToCurrentLevel (gameObject);
		smoothStepHelper = SmoothStepHelper.CreateWithDuration (0.9f);
		Invoke ("DestroyGameObject", 1);
		newHero.ui.vm.PlaySoundEffect (GetComponent <AudioSource> ());
	}

	public void DestroyGameObject ()
	{
		Destroy (gameObject);
	}

	public void Update ()
	{
		Color circleColor = circle.color;
		circleColor.a = Mathf.SmoothStep (0.502f, 0, smoothStepHelper.GetPercentage ());
		circle.color = circleColor;
	}
}
