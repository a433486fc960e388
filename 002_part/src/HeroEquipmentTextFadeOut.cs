/*
 * Fades an equipment pop-up out over 0.75 seconds and can snap it back. FadeOut starts a
 * SmoothStepHelperRealTime and enables this component. Update then eases every listed text from
 * alpha 1, the background from 0.3922 and the icon from 0.5 down to 0, and finally disables itself
 * and deactivates the object.
 */
using UnityEngine;

public class HeroEquipmentTextFadeOut : MonoBehaviour
{
	public System.Collections.Generic.List<GUIText> guiTexts = new System.Collections.Generic.List<GUIText>();
	
	public SmoothStepHelperRealTime ssh;
	public GUITexture bg;
	public GUITexture icon;

	public void FadeOut()
	{
		// Cancels pending Invoke calls on this component; a fade already in progress keeps running
		// rather than restarting.
		this.CancelInvoke();
		if(this.ssh == null || this.ssh.IsDone())
		{
			this.ssh = SmoothStepHelperRealTime.CreateWithDuration(0.75f);
			this.GetComponent<HeroEquipmentTextFadeOut>().enabled = true;
		}
	}

	// Update is called once per frame
    public void Update()
    {
		float per = this.ssh.GetPercentage();

		float alpha = Mathf.SmoothStep(1.0f, 0.0f, per);
		
		for(int i = 0; i < this.guiTexts.Count; ++i)
		{
			GUIText t = this.guiTexts[i];
			Color fadeOutColor = t.color;
			fadeOutColor.a = alpha;
			t.color = fadeOutColor;
		}

		Color c2 = this.bg.color;
		c2.a = Mathf.SmoothStep(0.3922f, 0.0f, per);
		this.bg.color = c2;

		Color c3 = this.icon.color;
		c3.a = Mathf.SmoothStep(0.5f, 0.0f, per);
		this.icon.color = c3;
		
		if(this.ssh.IsDone())
		{
			this.GetComponent<HeroEquipmentTextFadeOut>().enabled = false;
			this.gameObject.SetActive(false);
		}
	}

	public void StopFading()
	{
		this.GetComponent<HeroEquipmentTextFadeOut>().enabled = false;
		// Clearing ssh lets the next FadeOut start a fresh fade.
		this.ssh = null;
		
		for(int i = 0; i < this.guiTexts.Count; ++i)
		{
			GUIText t = this.guiTexts[i];
			Color fadeOutColor = t.color;
			fadeOutColor.a = 1.0f;
			t.color = fadeOutColor;
		}
		
		Color c2 = this.bg.color;
		c2.a = 0.3922f;
		this.bg.color = c2;
		
		this.gameObject.SetActive(true);
	}
}
