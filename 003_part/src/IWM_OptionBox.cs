/*
 * Shows a highlight box only while the mouse is over it and, on a left click there, branches on
 * the linked option's action.
 */
using UnityEngine;

public class IWM_OptionBox : MonoBehaviour
{
	public IWM_Option option;
	public GUITexture texture;

	public IWM_OptionBox(){}
	public void Start()
	{
		Rect pixelInset = texture.pixelInset;
		// Sits 15 pixels below the option's text and starts fully transparent.
		pixelInset.y = option.text.pixelOffset.y - 15f;
		texture.pixelInset = pixelInset;
		Color color = texture.color;
		color.a = 0f;
		texture.color = color;
	}

	public void Update()
	{
		if(texture.HitTest(Input.mousePosition))
		{
			Color color = texture.color;
			color.a = 1f;
			texture.color = color;

			if(Input.GetMouseButtonDown(0))
			{
				switch(option.action)
				{
				case IWM_Action.AdvanceToColumn:
					break;
				case IWM_Action.GoBack:
					break;
				case IWM_Action.ExitGame:
					break;
				}
				return;
			}
		}
		else
		{
			Color color2 = texture.color;
			color2.a = 0f;
			texture.color = color2;
		}
	}
}
