/*
 * Tints a set of sprites with flashColor and blends them back to their stored original colours
 * over 0.3 s. Awake records each renderer's colour and disables the component. FlashSprites starts
 * the timer and re-enables the component, and Update disables it again once the timer ends.
 */
using UnityEngine;

[System.Serializable]
public class SpriteData
{
	public SpriteRenderer spriteRenderer;
	public Color origColor;
}

public class SpriteHitFlasher : MonoBehaviour 
{
	public SpriteData[] spriteDatas;
	public SmoothStepHelper ssh;

	/// <summary>
	/// RGB 255, 154, 154 scaled to the 0–1 range; alpha defaults to 1.
	/// </summary>
	public static Color flashColor = new Color (255f/255f, 154f/255f, 154f/255f);

	public void Awake () {
		SetOrigColors ();
		GetComponent<SpriteHitFlasher>().enabled = false;
	}
	
	public void SetOrigColors () {
		if (spriteDatas != null && spriteDatas.Length > 0) {
			foreach (SpriteData spriteData in spriteDatas) {
				spriteData.origColor = spriteData.spriteRenderer.color;
			}
		}
	}

	public void FlashSprites () {
		ssh = SmoothStepHelper.CreateWithDuration (0.3f);
		GetComponent<SpriteHitFlasher>().enabled = true;
	}

	public void Update () {
		if (ssh != null) {
			// The colours are captured only at Awake, so any colour set on a renderer later is
			// overwritten by the stored one when a flash runs.
			float percentage = Mathf.SmoothStep (0, 1, ssh.GetPercentage());
			
			foreach (SpriteData spriteData in spriteDatas) {
				spriteData.spriteRenderer.color = Color.Lerp (flashColor, spriteData.origColor, percentage);
				if (Time.time >= ssh.endTime) {
					spriteData.spriteRenderer.color = spriteData.origColor;
				}
			}
			if (Time.time >= ssh.endTime) {
				GetComponent<SpriteHitFlasher>().enabled = false;
			}
		}
	}
}
