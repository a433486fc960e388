/*
 * Serializable record of an achievement's title, description, sprite and time achieved.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LocalAchievement
{
	
	public string title;
	public string description;
	
	public Sprite sprite;
	
	public double timeAchieved;
	
}
