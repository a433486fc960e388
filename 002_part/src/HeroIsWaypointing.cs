/*
 * Fades the hero's sprites during waypoint travel: out over 1 s when departing, or in over 0.5 s
 * when arriving. OnEnable sets hero.isWaypointing, writes a combat-log entry on departure,
 * collects the child SpriteRenderers except four named glow and gradient objects, and restarts the
 * swirl effect. Update applies a smoothstepped alpha each frame and disables the component once
 * the helper is done. isDeparting must be set before the component is enabled, because OnEnable
 * reads it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class HeroIsWaypointing : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public bool isDeparting;
	public List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();

	public void OnEnable()
	{
		Hero hero = base.GetComponent<Hero>();
		if (this.isDeparting)
		{
			hero.isWaypointing = true;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(LanguageManager.GetString("Waypoint_YouUsedAWaypoint"));
			// The localized text carries placeholder tokens that become rich-text color tags.
			stringBuilder.Replace("%COLOR_ON%", "<color=#64d6ff>");
			stringBuilder.Replace("%COLOR_OFF%", "</color>");
			hero.ui.combatLog.AddEntryWithTextures(stringBuilder.ToString(), hero.ui.combatLog.waypointTexture, null, null);
		}
		else
		{
			hero.isWaypointing = false;
		}
		// Clearing first keeps repeated enables from piling up duplicate renderers.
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
		foreach (Component childSprite in componentsInChildren)
		{
			if (childSprite.gameObject.name != "HeroHeartGradient" && childSprite.gameObject.name != "HeroSoulGradient" && childSprite.gameObject.name != "MultiplayerGlow" && childSprite.gameObject.name != "HeroHealthPotionGlow")
			{
				this.spriteRenderers.Add(childSprite.gameObject.GetComponent<SpriteRenderer>());
			}
		}
		// Turning the swirls off and back on restarts them even if they were already active.
		hero.waypointSwirls.gameObject.SetActive(false);
		hero.waypointSwirls.gameObject.SetActive(true);
	}

	public void Update()
	{
		float alpha = 0f;
		if (this.isDeparting)
		{
			alpha = Mathf.SmoothStep(1f, 0f, this.ssh.GetPercentage());
		}
		else
		{
			alpha = Mathf.SmoothStep(0f, 1f, this.ssh.GetPercentage());
		}
		foreach (SpriteRenderer spriteRenderer in this.spriteRenderers)
		{
			// Renderers destroyed since OnEnable are skipped.
			if (spriteRenderer != null)
			{
				Color color = spriteRenderer.color;
				color.a = alpha;
				spriteRenderer.color = color;
			}
		}
		if (this.ssh.IsDone())
		{
			// A departure leaves isWaypointing true, so only the arrival fade clears it.
			if (!this.isDeparting)
			{
				base.GetComponent<Hero>().isWaypointing = false;
			}
			base.GetComponent<HeroIsWaypointing>().enabled = false;
		}
	}
}
