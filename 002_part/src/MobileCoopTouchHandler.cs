/*
 * Destroys its panel and its own GameObject as soon as it wakes, so its hero and text fields are
 * not used after Awake.
 */
using System;
using HutongGames.PlayMaker;
using System.Xml.Serialization;
using UnityEngine;
using UI = UnityEngine.UI;
using Random=UnityEngine.Random;

public class MobileCoopTouchHandler : MonoBehaviour 
{
	// Hierarchy
	[Header("Mobile Co-op Touch Handler")]
	public Hero hero;
	public RectTransform rectTransform_panel;
	public UI.Text text_sentence;
	public UI.Text text_exitToSingleplayer;
	public UI.Text text_stayInLocalCoop;

	void Awake()
	{
		Destroy(rectTransform_panel.gameObject);
		Destroy(this.gameObject);
	}
}
