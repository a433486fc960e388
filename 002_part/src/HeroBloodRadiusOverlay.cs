/*
 * Tints and scales a low-health overlay sprite. Each frame Update first calls UpdateColor.
 * UpdateColor scans every hero in hero.ui.gameInfo.heroes whose HeroHealthWarning component is
 * enabled and picks the one with the smallest health fraction. It sets the sprite's alpha from
 * that hero, or deactivates this object when no such hero exists. With more than one hero, Update
 * then resets the scale and grows it until the sprite's bounds cover the whole camera view.
 */
using UnityEngine;

public class HeroBloodRadiusOverlay : MonoBehaviour
{
	public SpriteRenderer spriteRenderer;
	public Hero hero;
	private Vector3 originalScale;
	
    [Header("TapTap")]
	public Color taptapColor;
	
	void Awake()
	{
		this.originalScale = this.transform.localScale;
	}
	
	public void UpdateColor()
	{
		//from any hero that has a health warning, find the one with the least health
		Hero heroWithTheLowestHealth = null;
		// A value of 0 means no candidate yet, so the first warned hero found is always taken.
		float hwlowestPercentOfHealthRemaining = 0.0f;
		for(int i = 0; i < this.hero.ui.gameInfo.heroes.Count; ++i)
		{
			Hero h = this.hero.ui.gameInfo.heroes[i];
			if(h.GetComponent<HeroHealthWarning>().enabled)
			{
				float percent = (float)h.health * 1.0f / (float)h.maxHealth;
				if(hwlowestPercentOfHealthRemaining == 0.0f || percent < hwlowestPercentOfHealthRemaining)
				{
					heroWithTheLowestHealth = h;
					hwlowestPercentOfHealthRemaining = percent;
				}
			}
		}
		
		if(heroWithTheLowestHealth != null)
		{
			float amountOfHealthWhereLowHealthWarningStarts = (float)heroWithTheLowestHealth.maxHealth * heroWithTheLowestHealth.healthWarningThreshold;
			
			//update the red alpha if we're in low health mode
			Color newColor = this.spriteRenderer.color;
			// Alpha rises as health drops below the warning level: maxHealth 100, threshold 0.25
			// and health 10 give 1 - 10/25 = 0.6.
			newColor.a = 1.0f - (float)heroWithTheLowestHealth.health / amountOfHealthWhereLowHealthWarningStarts;
			this.spriteRenderer.color = newColor;
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public void Update()
	{
		this.UpdateColor();
		
		if(this.hero.ui.gameInfo.heroes.Count > 1)
		{
			if(this.transform.localScale != this.originalScale)
			{
				this.transform.localScale = this.originalScale;
			}

			bool spriteRendererIsOnScreen = false;
			int loopCount = 0;
			Vector3 screenBottomLeftPoint = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
			Vector3 screenTopRightPoint = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
			// Each pass compares the current bounds and grows x and y by 10%, so the 50-pass limit
			// caps the scale at about 117 times the original (1.1^50).
			while(!spriteRendererIsOnScreen && loopCount < 50)
			{
				if(screenBottomLeftPoint.x > this.spriteRenderer.bounds.min.x && screenBottomLeftPoint.y > this.spriteRenderer.bounds.min.y && screenTopRightPoint.x < this.spriteRenderer.bounds.max.x && screenTopRightPoint.y < this.spriteRenderer.bounds.max.y)
				{
					spriteRendererIsOnScreen = true;
				}
				else
				{
					Vector3 ns = this.transform.localScale;
					ns.x *= 1.1f;
					ns.y *= 1.1f;
					this.transform.localScale = ns;
				}
				
				++loopCount;
			}
		}
	}
}
