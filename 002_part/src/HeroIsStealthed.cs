/*
 * Fades the hero into stealth and back out. FadeOut sorts the hero's child sprite renderers,
 * saving the original color of each one outside the skin, skin-shadow, eye and dagger groups, then
 * starts a 0.75-second SmoothStepHelper and enables the component. Update then darkens the skin,
 * fades those other renderers out and fades in the eyes and dagger glow. When the fade ends it
 * posts a combat-log message and disables itself. Unstealth restores the saved colors and hides
 * the stealth effects, so it relies on the lists FadeOut filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroIsStealthed : MonoBehaviour
{
	public Hero hero;
	public SmoothStepHelper ssh;

	public List<SpriteRenderer> skinSpriteRenderers = new List<SpriteRenderer>();
	public List<SpriteRenderer> skinShadowSpriteRenderers = new List<SpriteRenderer>();
	public List<SpriteRenderer> otherSpriteRenderers = new List<SpriteRenderer>();
	/// <summary>
	/// Kept index-aligned with otherSpriteRenderers; colors are looked up through IndexOf on that
	/// list, so both lists must be cleared and filled together.
	/// </summary>
	public List<Color> otherSpriteRendererColors = new List<Color>();
	public Color blackSkinColor;
	public Color emeraldEyeColor;

	public float timeCheck;
	public SpriteRenderer emeraldDagger;
	public Color normalHeroEmeraldDaggerGlow;

	public AudioSource fadeOutSound;
	
	public void FadeOut ()
	{
		hero.isStealthed = true;
		
		otherSpriteRenderers.Clear();
		otherSpriteRendererColors.Clear();
		
		var spriteRenderers = hero.gameObject.GetComponentsInChildren<SpriteRenderer>();
		
		foreach (var spriteRenderer in spriteRenderers)
		{
			var spriteRendererr = spriteRenderer.gameObject.GetComponent<SpriteRenderer>();

			// A renderer with an EmeraldDagger becomes the dagger to half-fade; if there are
			// several, the last one found is kept.
			var dagger = spriteRendererr.gameObject.GetComponent<EmeraldDagger>();
			
			if (dagger != null)
			{
				emeraldDagger = dagger.GetComponent<SpriteRenderer>();
			}
			
			if (!skinSpriteRenderers.Contains(spriteRendererr))
			{
				if (!skinShadowSpriteRenderers.Contains(spriteRendererr))
				{
					if (hero.eyesWhite != spriteRendererr)
					{
						if (dagger == null)
						{
							if (spriteRendererr.gameObject.name != "EmeraldDaggerGlow")
							{
								otherSpriteRenderers.Add(spriteRendererr);
								otherSpriteRendererColors.Add(spriteRendererr.color);
							}
						}
					}
				}
			}
		}
		
		ssh = SmoothStepHelper.CreateWithDuration(0.75f);

		// The eyes take the emerald color but start fully transparent, so Update can fade them in
		// from alpha 0.
		hero.eyesWhite.color = emeraldEyeColor;

		var ec = hero.eyesWhite.color;
		ec.a = 0;
		hero.eyesWhite.color = ec;
		
		hero.eyesWhite.gameObject.SetActive(true);
		
		hero.emeraldStealthSmoke.enableEmission = true;
		hero.emeraldStealthSmoke2.Emit(24);

		var ec2 = hero.emeraldDaggerGlow.color;
		ec2.a = 0;
		hero.emeraldDaggerGlow.color = ec2;

		hero.emeraldDaggerGlow.gameObject.SetActive(true);

		hero.ui.vm.PlaySoundEffect(fadeOutSound);

		// Enabling the component starts Update, which reads ssh every frame, so this must come
		// after ssh is set.
		enabled = true;
	}

	public void Unstealth ()
	{
		timeCheck = Time.time;
		
		// Runs if either flag is set; the smoke burst, the isStealthed reset and the wore-off
		// message happen only when isStealthed was true.
		if (hero.stealthComponent.enabled || hero.isStealthed)
		{
			Debug.Log("UNSTEALTHING!");

			if (hero.ui.cameraContainer.stealthKillZoom.zoomingIn)
			{
				hero.ui.cameraContainer.stealthKillZoom.Zoom(false);
			}
			
			hero.eyesWhite.gameObject.SetActive(false);
			
			foreach (var sr in skinSpriteRenderers)
			{
				sr.color = hero.skinColor;
			}
			
			foreach (var sr in otherSpriteRenderers)
			{
				// The null check skips renderers destroyed since FadeOut collected them.
				if (sr != null)
				{
					sr.color = otherSpriteRendererColors[otherSpriteRenderers.IndexOf(sr)];
				}
			}

			if (hero.isStealthed)
			{
				hero.emeraldStealthSmoke2.Emit(50);
				
				hero.isStealthed = false;
				
				if (hero != null && hero.ui != null && hero.ui.combatLog != null)
				{
					var cl = hero.ui.combatLog;
					var sb = new System.Text.StringBuilder();
					sb.Append(LanguageManager.GetString("Stealth_YourStealthWoreOff"));
					// The localized text marks its colored part with %COLOR_ON% and %COLOR_OFF%,
					// which are replaced here with rich-text color tags using
					// EmeraldDagger.fontColor.
					sb.Replace("%COLOR_ON%", "<color=" + EmeraldDagger.fontColor + ">");
					sb.Replace("%COLOR_OFF%", "</color>");
					hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), cl.stealthTexture, cl.rightArrowTexture, cl.heroTexture);
				}
			}

			if (emeraldDagger != null)
			{
				var ec3 = emeraldDagger.color;
				ec3.a = 1;
				emeraldDagger.color = ec3;

				// Cleared so that a later fade only touches a dagger that FadeOut finds again.
				emeraldDagger = null;
			}
			
			var ec2 = hero.emeraldDaggerGlow.color;
			ec2.a = 0;
			hero.emeraldDaggerGlow.color = ec2;

			hero.emeraldDaggerGlow.gameObject.SetActive(false);
			
			hero.emeraldStealthSmoke.enableEmission = false;
				
			if (hero.stealthComponent.enabled)
			{
				hero.stealthComponent.enabled = false;
			}
		}
	}

	public void Update ()
	{
		foreach (var spriteRenderer in skinSpriteRenderers)
		{
			spriteRenderer.color = Color.Lerp(hero.skinColor, blackSkinColor, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
		}
		
		foreach (var spriteRenderer in otherSpriteRenderers)
		{
			if (spriteRenderer != null)
			{
				var newColor = spriteRenderer.color;
				// Each renderer fades from its own saved alpha rather than from 1; a part saved at
				// alpha 0.5 is at 0.25 half way through.
				newColor.a = Mathf.SmoothStep(otherSpriteRendererColors[otherSpriteRenderers.IndexOf(spriteRenderer)].a, 0, ssh.GetPercentage());
				spriteRenderer.color = newColor;
			}
		}
		
		var ec = hero.eyesWhite.color;
		ec.a = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
		hero.eyesWhite.color = ec;
		
		hero.emeraldDaggerGlow.color = Color.Lerp(new Color(0, 0, 0, 0), normalHeroEmeraldDaggerGlow, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
		
		if (emeraldDagger != null)
		{
			var ec2 = emeraldDagger.color;
			// The dagger is dimmed to half opacity, not hidden.
			ec2.a = Mathf.SmoothStep(1, 0.5f, ssh.GetPercentage());
			emeraldDagger.color = ec2;
		}
		
		if (ssh.IsDone())
		{
			var cl = hero.ui.combatLog;
			var sb = new System.Text.StringBuilder();
			sb.Append(LanguageManager.GetString("Stealth_CloakedYouWithStealth"));
			sb.Replace("%COLOR_ON%", "<color=" + EmeraldDagger.fontColor + ">");
			sb.Replace("%COLOR_OFF%", "</color>");
			hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), cl.emeraldDaggerTexture, cl.plusTexture, cl.stealthTexture);

			GetComponent<HeroIsStealthed>().enabled = false;
		}
	}
}
