/*
 * When the language is German, this replaces %GERMAN_YOUR% with Dein for male weapons or Deine for
 * female ones. Other genders and languages leave the placeholder unchanged.
 */
using System;
using System.Text;
using UnityEngine;

public static class ExtensionMethods
{
	public static void ReplaceGermanYourForWeapon(this StringBuilder sb, Weapon2 weapon)
	{
		if (LanguageManager.Global.currentLanguage == Language.German)
		{
			if (weapon.germanGender == Gender.Male)
			{
				sb.Replace("%GERMAN_YOUR%", "Dein");
			}
			else if (weapon.germanGender == Gender.Female)
			{
				sb.Replace("%GERMAN_YOUR%", "Deine");
			}
		}
	}
}
