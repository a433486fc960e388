/*
 * A component base whose DoEnding does nothing; each subclass overrides it with one action, such
 * as setting a hint or opening the large GUI on a chosen category.
 */
using UnityEngine;
using System;

[Serializable]
public class ConversationEnding : MonoBehaviour 
{
	public ConversationEnding() 
	{
	}

	public virtual void DoEnding()
	{	
	}
}

[Serializable]
public class OldMan1PrepareConvo : ConversationEnding
{
	public OldMan1 oldMan;

	public OldMan1PrepareConvo()
	{
	}

	public override void DoEnding()
	{
		this.oldMan.PrepareConversation(false);

		if(this.oldMan.conversation.exclamationMark != null
			&& this.oldMan.conversation.exclamationMark.gameObject.activeSelf)
		{
			// The hint appears only when the marker is active and the first town flag is set while
			// the second is not.
			if(this.oldMan.hero.ui.homeTownManager.biggunsNeedsLaxative
				&& !this.oldMan.hero.ui.homeTownManager.heroHasLaxativeForBigguns)
			{
				this.oldMan.hero.ui.collectablesText.SetInstructionText("Tell Old Man Mazaar about Mr Bigguns.");
				this.oldMan.hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
			}
		}
	}
}

[Serializable]
public class SaveControllerButtons : ConversationEnding
{
	public ControllerSetup controllerSetup;

	public SaveControllerButtons()
	{
	}
	
	public override void DoEnding()
	{
	}
}

[Serializable]
public class ShowChallenges : ConversationEnding
{
	public Hero hero;
	public ChallengeKeeper challengeKeeper;

	public ShowChallenges()
	{
	}

	public override void DoEnding()
	{
		// The hero is resolved lazily: first the stored one, then the keeper's, then
		// Hero.GetHero(); once found, the field keeps it for later calls.
		if(hero == null)
		{
			if(challengeKeeper.hero != null)
			{
				hero = challengeKeeper.hero;
			}
			else
			{
				hero = Hero.GetHero();
			}
		}
		hero.ui.massiveGui.challengesCat.SetAsCurrentCategory();
		hero.ui.massiveGui.SlideUp();
	}
}

[Serializable]
public class ShowMerchantInventory : ConversationEnding
{
	public Hero hero;
	public Merchant merchant;
	
	public ShowMerchantInventory()
	{
	}
	
	public override void DoEnding()
	{
		// Unlike the other endings, this one always takes the merchant's hero and hands it to the
		// large GUI before building its items.
		hero = merchant.hero;
		hero.ui.massiveGui.hero = hero;
		merchant.mainCat.SetAsCurrentCategory();
		merchant.CreateHeroItemsCatAndPanelItems();
		hero.ui.massiveGui.SlideUp();
	}
}

[Serializable]
public class ShowPunishments : ConversationEnding
{
	public Hero hero;
	public Punisher punisher;

	public ShowPunishments()
	{
	}

	public override void DoEnding()
	{
		if(hero == null)
		{
			if(punisher.hero != null)
			{
				hero = punisher.hero;
			}
			else
			{
				hero = Hero.GetHero();
			}
		}
		// The resolved hero is used only for SlideUp; the category and items come from the
		// punisher.
		punisher.punishmentsCat.SetAsCurrentCategory();
		punisher.UpdatePunishmentItems();
		hero.ui.massiveGui.SlideUp();
	}
}
