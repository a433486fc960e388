/*
 * Shows an alert message in one of three colour schemes and animates it in three phases run from
 * Update. First comes a 0.2 second fade-in that slides it up from y = -0.015 to 0. Then there is a
 * 2 second hold, and finally a 0.75 second fade-out that slides it back down and hides the object.
 * ShowAlert resets every alpha to zero and starts the fade-in, and FadeOut can also be called
 * directly to jump to the last phase. The flags fadingIn and needToFadeOut pick the phase, and ssh
 * times whichever fade is running, so ShowAlert and FadeOut each replace it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MassiveGuiAlert : MonoBehaviour
{
	public AlertColor color;
	
	public Color backgroundColorGreen;
	public Color backgroundColorOrange;
	public Color backgroundColorRed;
	public Color glowColorGreen;
	public Color glowColorOrange;
	public Color glowColorRed;
	public Color fadeColorGreen;
	public Color fadeColorOrange;
	public Color fadeColorRed;
	
	public GUIText text;
	public GUIText textShadow;
	public GUITexture background;
	public GUITexture glow;
	public GUITexture fadeTop;
	public GUITexture fadeBottom;
	public List<GUITexture> textures = new List<GUITexture>();
	
	public SmoothStepHelperRealTime ssh;
	/// <summary>
	/// When this and needToFadeOut are both false, Update runs the fade-out branch, so an enabled
	/// alert with neither flag set is always fading out.
	/// </summary>
	public bool fadingIn = false;
	
	[Header ("Fade Out")]
	bool needToFadeOut = false;
	public SmoothStepHelperRealTime sshFadeOut;
	
	public void ShowAlert (string newText, AlertColor newColor, Hero hero)
	{
		// CancelInvoke stops any Invoke calls still pending on this component before the alert is
		// reused.
		CancelInvoke();
		
		color = newColor;
		text.text = newText;
		textShadow.text = newText;
		
		// Text alpha starts at zero so nothing shows before the fade-in raises it.
		Color c = text.color;
		c.a = 0;
		text.color = c;
		
		c = textShadow.color;
		c.a = 0;
		textShadow.color = c;
		
		// Each colour sets the palette here, and Update fades those four textures in and out
		// along with the text and the extra textures.
		switch (color)
		{
		case AlertColor.Green:
			background.color = backgroundColorGreen;
			glow.color = glowColorGreen;
			fadeTop.color = fadeColorGreen;
			fadeBottom.color = fadeColorGreen;
			break;
		case AlertColor.Orange:
			background.color = backgroundColorOrange;
			glow.color = glowColorOrange;
			fadeTop.color = fadeColorOrange;
			fadeBottom.color = fadeColorOrange;
			break;
		case AlertColor.Red:
			background.color = backgroundColorRed;
			glow.color = glowColorRed;
			fadeTop.color = glowColorRed;
			fadeBottom.color = glowColorRed;
			// hero is dereferenced only in the Red case, so Green and Orange alerts never touch
			// it.
			hero.ui.vm.PlaySoundEffect(hero.ui.massiveGui.errorSound);
			hero.ShakeScreen();
			break;
		}
		
		// The switch copies whole palette colours, so alpha is cleared afterwards; the palette
		// fields keep their own alpha, which Update later uses as the fade-in target.
		c = background.color;
		c.a = 0;
		background.color = c;
		
		c = glow.color;
		c.a = 0;
		glow.color = c;
		
		c = fadeTop.color;
		c.a = 0;
		fadeTop.color = c;
		
		c = fadeBottom.color;
		c.a = 0;
		fadeBottom.color = c;
		
		for (int i = 0; i < textures.Count; i ++)
		{
			GUITexture tex = textures[i];
			c = tex.color;
			c.a = 0;
			tex.color = c;
		}
		
		fadingIn = true;
		
		// Start of the slide; Update moves y from -0.015 to 0 during the fade-in.
		Vector3 v3 = transform.localPosition;
		v3.y = -0.015f;
		transform.localPosition = v3;
		
		ssh = SmoothStepHelperRealTime.CreateWithDuration(0.2f);
		
		// Enabling the component and activating the object lets Update start driving the fade-in
		// on the next frame.
		MassiveGuiAlert mga = GetComponent<MassiveGuiAlert>();
		mga.enabled = true;
		gameObject.SetActive (true);
	}
	
	public void FadeOut ()
	{
		fadingIn = false;
		// Called mid fade-in, this jumps every value to its full target and fades down from there,
		// since the fade-out branch always interpolates from those targets to zero.
		ssh = SmoothStepHelperRealTime.CreateWithDuration(0.75f);
		enabled = true;
	}
	
	public void Update ()
	{
		GUITexture tex = null;
		int i = 0;
		Color c3;
		MassiveGuiAlert mga = null;

		if (fadingIn)
		{
			for (i = 0; i < textures.Count; i ++)
			{
				tex = textures[i];
				c3 = tex.color;
				// Mathf.SmoothStep clamps the percentage to 0..1 and eases it, so at 0.5 these
				// textures sit at alpha 0.25 and reach 0.5 only when the timer finishes.
				c3.a = Mathf.SmoothStep (0, 0.5f, ssh.GetPercentage());
				tex.color = c3;
			}
			
			switch (color)
			{
			case AlertColor.Green:
				c3 = background.color;
				c3.a = Mathf.SmoothStep (0, backgroundColorGreen.a, ssh.GetPercentage());
				background.color = c3;
				
				c3 = glow.color;
				c3.a = Mathf.SmoothStep (0, glowColorGreen.a, ssh.GetPercentage());
				glow.color = c3;
				
				c3 = fadeTop.color;
				c3.a = Mathf.SmoothStep (0, fadeColorGreen.a, ssh.GetPercentage());
				fadeTop.color = c3;
				
				c3 = fadeBottom.color;
				c3.a = Mathf.SmoothStep (0, fadeColorGreen.a, ssh.GetPercentage());
				fadeBottom.color = c3;
				break;
			case AlertColor.Orange:
				c3 = background.color;
				c3.a = Mathf.SmoothStep (0, backgroundColorOrange.a, ssh.GetPercentage());
				background.color = c3;
				
				c3 = glow.color;
				c3.a = Mathf.SmoothStep (0, glowColorOrange.a, ssh.GetPercentage());
				glow.color = c3;
				
				c3 = fadeTop.color;
				c3.a = Mathf.SmoothStep (0, fadeColorOrange.a, ssh.GetPercentage());
				fadeTop.color = c3;
				
				c3 = fadeBottom.color;
				c3.a = Mathf.SmoothStep (0, fadeColorOrange.a, ssh.GetPercentage());
				fadeBottom.color = c3;
				break;
			case AlertColor.Red:
				c3 = background.color;
				c3.a = Mathf.SmoothStep (0, backgroundColorRed.a, ssh.GetPercentage());
				background.color = c3;
				
				c3 = glow.color;
				c3.a = Mathf.SmoothStep (0, glowColorRed.a, ssh.GetPercentage());
				glow.color = c3;
				
				c3 = fadeTop.color;
				c3.a = Mathf.SmoothStep (0, fadeColorRed.a, ssh.GetPercentage());
				fadeTop.color = c3;
				
				c3 = fadeBottom.color;
				c3.a = Mathf.SmoothStep (0, fadeColorRed.a, ssh.GetPercentage());
				fadeBottom.color = c3;
				break;
			}
			
			c3 = text.color;
			c3.a = Mathf.SmoothStep (0, 1, ssh.GetPercentage());
			text.color = c3;
			
			c3 = textShadow.color;
			c3.a = Mathf.SmoothStep (0, 1, ssh.GetPercentage());
			textShadow.color = c3;
			
			Vector3 v3 = transform.localPosition;
			v3.y = Mathf.SmoothStep (-0.015f, 0, ssh.GetPercentage());
			transform.localPosition = v3;
			
			// Fade-in finished: needToFadeOut makes later frames wait on the 2 second sshFadeOut
			// instead of animating.
			if (ssh.IsDone())
			{
				fadingIn = false;
				needToFadeOut = true;
				enabled = true;

				sshFadeOut = SmoothStepHelperRealTime.CreateWithDuration (2);
			}
		} else if (needToFadeOut)
		{
			if (sshFadeOut.IsDone ())
			{
				needToFadeOut = false;
				// FadeOut switches to the fade-out branch, and Update runs once more so the first
				// fade-out step is applied in the same frame the hold ends.
				FadeOut ();
				Update ();
			}
		} else
		{
			// Each value eases from its fade-in target back to zero over the 0.75 second timer
			// started by FadeOut.
			for (i = 0; i < textures.Count; i ++)
			{
				tex = textures[i];
				c3 = tex.color;
				c3.a = Mathf.SmoothStep (0.5f, 0.0f, ssh.GetPercentage());
				tex.color = c3;
			}
			
			switch (color)
			{
			case AlertColor.Green:
				c3 = background.color;
				c3.a = Mathf.SmoothStep (backgroundColorGreen.a, 0, ssh.GetPercentage());
				background.color = c3;
				
				c3 = glow.color;
				c3.a = Mathf.SmoothStep (glowColorGreen.a, 0, ssh.GetPercentage());
				glow.color = c3;
				
				c3 = fadeTop.color;
				c3.a = Mathf.SmoothStep (fadeColorGreen.a, 0, ssh.GetPercentage());
				fadeTop.color = c3;
				
				c3 = fadeBottom.color;
				c3.a = Mathf.SmoothStep (fadeColorGreen.a, 0, ssh.GetPercentage());
				fadeBottom.color = c3;
				break;
			case AlertColor.Orange:
				c3 = background.color;
				c3.a = Mathf.SmoothStep (backgroundColorOrange.a, 0, ssh.GetPercentage());
				background.color = c3;
				
				c3 = glow.color;
				c3.a = Mathf.SmoothStep (glowColorOrange.a, 0, ssh.GetPercentage());
				glow.color = c3;
				
				c3 = fadeTop.color;
				c3.a = Mathf.SmoothStep (fadeColorOrange.a, 0, ssh.GetPercentage());
				fadeTop.color = c3;
				
				c3 = fadeBottom.color;
				c3.a = Mathf.SmoothStep (fadeColorOrange.a, 0, ssh.GetPercentage());
				fadeBottom.color = c3;
				break;
			case AlertColor.Red:
				c3 = background.color;
				c3.a = Mathf.SmoothStep (backgroundColorRed.a, 0, ssh.GetPercentage());
				background.color = c3;
				
				c3 = glow.color;
				c3.a = Mathf.SmoothStep (glowColorRed.a, 0, ssh.GetPercentage());
				glow.color = c3;
				
				c3 = fadeTop.color;
				c3.a = Mathf.SmoothStep (fadeColorRed.a, 0, ssh.GetPercentage());
				fadeTop.color = c3;
				
				c3 = fadeBottom.color;
				c3.a = Mathf.SmoothStep (fadeColorRed.a, 0, ssh.GetPercentage());
				fadeBottom.color = c3;
				break;
			}
			
			c3 = text.color;
			c3.a = Mathf.SmoothStep (1, 0, ssh.GetPercentage());
			text.color = c3;
			
			c3 = textShadow.color;
			c3.a = Mathf.SmoothStep (1, 0, ssh.GetPercentage());
			textShadow.color = c3;
			
			Vector3 v3 = transform.localPosition;
			v3.y = Mathf.SmoothStep (0, -0.015f, ssh.GetPercentage());
			transform.localPosition = v3;
			
			// Once faded out, the component is disabled and the object hidden, so Update stops
			// until ShowAlert activates it again.
			if (ssh.IsDone())
			{
				mga = GetComponent<MassiveGuiAlert>();
				mga.enabled = false;
				gameObject.SetActive (false);
			}
		}
	}
}
