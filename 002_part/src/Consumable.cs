/*
 * Base for held consumables, holding the hero, stack quantity, equip sound and description, with
 * empty virtual Init and ResetPositions for potions to override; GetDescriptionForRightPanel
 * builds a rich-text panel entry chosen by the object's tag.
 */
using UnityEngine;
using System;

[Serializable]
public class Consumable : EquipmentItem
{
	#region Member Variables

	// Interface Vars
	public Hero hero;
	public int quantity;
	public AudioSource equipSound;
	public string description;

	#endregion

	#region Other Methods

	public override void Init(Hero newHero)
	{

	}

	public virtual void ResetPositions()
	{
		
	}

	public string GetDescriptionForRightPanel()
	{
		string returnString = null;

		string name = null;
		string desc = null;

		string mytag = gameObject.tag;
		// Only the two potion tags set name and description; for any other tag both stay null,
		// which string concatenation treats as empty, leaving only the headers.
		switch(mytag)
		{
			case("HealthPotion"):
				name = LanguageManager.GetString("Potion_HealthPotion"); //  "Health Potion";
				desc = LanguageManager.GetString("Potion_RestoresAmountHealth");// "Restores #% health";
				break;
			case("AntiStunPotion"):
				name = LanguageManager.GetString("Potion_AntiStunPotion"); //  "Anti-Stun Potion";
				desc = LanguageManager.GetString("Potion_GivesImmunityAgainstParalysingStuns")  // "Gives immunity against paralysing stuns
						+"\n"+     LanguageManager.GetString("Potion_Lasts5Minutes"); // Lasts 5 Minutes
				break;
		}
		
		returnString="<size=24>"+name+"</size>\n"
					+"<size=14>"+ LanguageManager.GetString("Potion_Consumable") +"</size>\n" + "<size=1> </size>" // "Consumable"
					+"<size=7>\n"+"\u00A0"+"\n"+"</size>"+
					desc;
		// A quantity of zero leaves out the quantity line.
		if(quantity!=0)
		{
			returnString+= "\n\n" + LanguageManager.GetString("Potion_Quantity_Colon") + " " + quantity;
		}
		return returnString;
	}

	#endregion

}
