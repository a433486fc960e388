using UnityEngine;

/// <summary>
/// Glow over a HUD counter icon (coins, keys, souls). Execute flashes it at full strength and fades
/// it out over duration, restarting if it is still fading.
/// </summary>
public class GuiIconGlow : MonoBehaviour
{
	public GUITexture glow;
	public float maxAlpha = 1f;
	public float duration = 0.5f;
	public bool isGlowing;
	public SmoothStepHelper ssh;

	public void Execute()
	{
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		SetAlpha(maxAlpha);
		glow.gameObject.SetActive(true);
		isGlowing = true;
	}

	public void Update()
	{
		if (!isGlowing)
		{
			return;
		}
		SetAlpha(Mathf.SmoothStep(maxAlpha, 0f, ssh.GetPercentage()));
		if (ssh.IsDone())
		{
			glow.gameObject.SetActive(false);
			isGlowing = false;
		}
	}

	public void SetAlpha(float alpha)
	{
		Color color = glow.color;
		color.a = alpha;
		glow.color = color;
	}
}
