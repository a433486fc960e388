using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Fades the hero's sprites out when departing through a waypoint, or in when arriving, then
/// disables itself.
/// </summary>
public class HeroIsWaypointing : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public bool isDeparting;
	public List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();

	public void OnEnable()
	{
		Hero component = base.GetComponent<Hero>();
		if (this.isDeparting)
		{
			// Departing keeps isWaypointing true after the fade; only the arrival path clears it.
			component.isWaypointing = true;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(LanguageManager.GetString("Waypoint_YouUsedAWaypoint"));
			stringBuilder.Replace("%COLOR_ON%", "<color=#64d6ff>");
			stringBuilder.Replace("%COLOR_OFF%", "</color>");
			component.ui.combatLog.AddEntryWithTextures(stringBuilder.ToString(), component.ui.combatLog.waypointTexture, null, null);
		}
		else
		{
			component.isWaypointing = false;
		}
		this.spriteRenderers.Clear();
		if (this.isDeparting)
		{
			this.ssh = SmoothStepHelper.CreateWithDuration(1f);
		}
		else
		{
			this.ssh = SmoothStepHelper.CreateWithDuration(0.5f);
		}
		Component[] componentsInChildren = base.GetComponentsInChildren<SpriteRenderer>();
		foreach (Component component2 in componentsInChildren)
		{
			// These glow and gradient sprites are excluded so their own alpha is left alone by the
			// fade.
			if (component2.gameObject.name != "HeroHeartGradient" && component2.gameObject.name != "HeroSoulGradient" && component2.gameObject.name != "MultiplayerGlow" && component2.gameObject.name != "HeroHealthPotionGlow")
			{
				this.spriteRenderers.Add(component2.gameObject.GetComponent<SpriteRenderer>());
			}
		}
		// Toggling off then on restarts the swirl effect even when it is already active.
		component.waypointSwirls.gameObject.SetActive(false);
		component.waypointSwirls.gameObject.SetActive(true);
	}

	public void Update()
	{
		float num = 0f;
		if (this.isDeparting)
		{
			num = Mathf.SmoothStep(1f, 0f, this.ssh.GetPercentage());
		}
		else
		{
			num = Mathf.SmoothStep(0f, 1f, this.ssh.GetPercentage());
		}
		foreach (SpriteRenderer spriteRenderer in this.spriteRenderers)
		{
			// Renderers destroyed during the fade are skipped.
			if (spriteRenderer != null)
			{
				Color color = spriteRenderer.color;
				color.a = num;
				spriteRenderer.color = color;
			}
		}
		if (this.ssh.IsDone())
		{
			if (!this.isDeparting)
			{
				base.GetComponent<Hero>().isWaypointing = false;
			}
			base.GetComponent<HeroIsWaypointing>().enabled = false;
		}
	}
}
