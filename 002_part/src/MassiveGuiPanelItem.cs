/*
 * One row in a menu panel. It holds its textures and text plus whatever data its action needs,
 * formats its label as sized, coloured rich text, and can derive an aspect-ratio label from a
 * resolution.
 */
using UnityEngine;
using System;

public class MassiveGuiPanelItem : MonoBehaviour
{
	public GUITexture background;
	public GUIText text;
	public GUIText textShadow;
	public string textOrig;
	public string textColor;
	public float descriptionLineSpacing;
	
	public int stars;
	public GUITexture icon;
	public GUITexture iconShadow;
	public MassiveGuiPanelItemAction action;
	public string subtextString;
	public GameObject correspondingGameObject;
	public string detailText;
	public string actionText;
	public string mobileActionText;
	public MassiveGuiCategory categoryToActivate;
	public int page;
	public int localAchievementIndex = -1;
	public Resolution resolution;
	public string resolutionString;
	public Punishment punishment;
	
	public string newsUpdateId;
	
	public int betterOrWorseValue;
	public EquipmentAttributeType autoEquip_EquipmentAttributeType;
	
	public string defaultTextString;
	public Hero keyboardCoopHero;
	public int antiAliasingAmount;
	
	public int heroIndexForControllerAssignment;
	
	public Challenge challenge;
	
	public bool useMobileScreenSize;
	public Vector2 mobileScreenSize;
	
	public Language languageToUse;
	
	public int setMonsterDensity;
	
	public static string GetAspectRatioFromResolution (Resolution res)
	{
		float width = res.width;
		float height = res.height;
		float i = width / height;
		int j = 0;
		// Finds the smallest whole j for which width/height × j is whole to two decimals:
		// 1920×1080 gives 1.777…, which first reaches 16.00 at j = 9, so the result is "16:9".
		for (;;)
		{
			j ++;
			if (Math.Round ((decimal) (i * j), 2) == Math.Round ((decimal) (Mathf.RoundToInt (i * j)), 2))
			{
				break;
			}
		}
		
		Vector2 result = new Vector2 ((float)System.Math.Round ((decimal) (i * j), 2), j);
		// A ratio that comes out as 8:5, as 1280×800 does, is doubled to read 16:10.
		if (result.x == 8)
		{
			result *= 2;
		}
		return result.x + ":" + result.y;
	}
	
	public void ResizeForEquipment ()
	{
		text.lineSpacing = 0.95f;
		textShadow.lineSpacing = 0.95f;
		Rect rect = background.pixelInset;
		rect.height += 12;
		background.pixelInset = rect;
	}
	
	public void SetText (string newText, string color)
	{
		textOrig = newText;
		textColor = color;
		
		// Font size is the default size times the scale; textOrig and textColor keep the raw
		// inputs.
		text.text = "<size=" + FontSizeHelper.defaultFontSize * FontSizeHelper.fontScale + "><color=" + color + ">" + newText + "</color></size>";
		// Three stars give "★★★"; with no stars, subtextString is left as it was.
		if (stars > 0)
		{
			string starsString = "";
			for (int i = 0; i < stars; i ++)
			{
				starsString += "★";
			}
			subtextString = starsString;
		}
	}
}
