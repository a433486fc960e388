using UnityEngine;

/// <summary>
/// Full-screen black used between rooms, scene loads and cutscenes. The object stays active while
/// any black shows: ShowOverlay fades to black, HideOverlay fades back and then switches the object
/// off. Until the first fade it holds the alpha the scene gave it. Callers wait duration (or
/// quickCutsceneDuration) with Invoke before acting behind it.
/// </summary>
public class BigBlackScreenOverlay : MonoBehaviour
{
	public static float duration = 0.5f;
	public static float quickCutsceneDuration = 0.25f;

	public Hero hero;
	public GUITexture overlay;
	public bool useCutsceneDuration;
	public bool isFading;
	public float startAlpha;
	public float targetAlpha;
	public float fadeStartTime;
	public float fadeDuration;

	public void ShowOverlay()
	{
		FadeTo(1f);
		gameObject.SetActive(true);
	}

	public void HideOverlay(Hero newHero)
	{
		hero = newHero;
		FadeTo(0f);
	}

	/// <summary>
	/// Fades from the current alpha, so a fade that is cut short turns back without a jump.
	/// </summary>
	public void FadeTo(float alpha)
	{
		startAlpha = overlay.color.a;
		targetAlpha = alpha;
		fadeStartTime = Time.time;
		fadeDuration = useCutsceneDuration ? quickCutsceneDuration : duration;
		isFading = true;
	}

	public void Update()
	{
		if (!isFading)
		{
			return;
		}
		float per = Mathf.InverseLerp(fadeStartTime, fadeStartTime + fadeDuration, Time.time);
		Color color = overlay.color;
		color.a = Mathf.Lerp(startAlpha, targetAlpha, Mathf.SmoothStep(0f, 1f, per));
		overlay.color = color;
		if (Time.time >= fadeStartTime + fadeDuration)
		{
			isFading = false;
			if (targetAlpha == 0f)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
