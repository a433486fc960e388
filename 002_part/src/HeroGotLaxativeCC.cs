/*
 * Plays a two-step cutscene after the laxative is picked up: the camera frames the hero and the
 * item-get object with no speaker, then a second subtitle follows. Finish hands control back at
 * once and schedules the next objective text by name through Invoke.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroGotLaxativeCC : CutsceneController
{
    public Laxative laxative;

    public override int GetTotalSequences()
    {
        return 2;
    }

    public override void BeginNextSequence()
    {
        // As in the other cutscene, sequence rises before the switch and EndScene replaces any
        // step past totalSequences - 1.
        this.sequence++;
        if (this.sequence > this.totalSequences - 1)
        {
            this.EndScene();
        }
        else
        {
            switch (this.sequence)
            {
                case 0:
                    // The anchor is the midpoint of the hero and the item-get object: positions
                    // (0, 0, 0) and (0, 4, 0) give (0, 2, 0).
                    this.anchor.transform.position = (this.hero.transform.position + this.hero.itemGet.transform.position) * 0.5f;
                    this.cutscene.PanToTarget(this.anchor, 7f, 1f);
                    this.cutscene.SetTalkingPoint(null);
                    this.subtitle = LanguageManager.GetString("Cutscene_YouGotTheLaxative");
                    this.UpdateCutscene();
                    break;
                case 1:
                    this.subtitle = LanguageManager.GetString("Cutscene_HopefullyThisWillHelpMrBigguns");
                    this.UpdateCutscene();
                    break;
                default: break;
            }
        }
    }

    public override void Finish()
    {
        this.RestoreControlToHero();
        this.Invoke("UpdateObjective", BigBlackScreenOverlay.quickCutsceneDuration * 2f + 0.25f);
    }

    public void RestoreControlToHero()
    {
        // Unity's Destroy removes the laxative object at the end of the frame; the equipped item
        // is then re-initialised with this hero.
        Destroy(this.laxative.gameObject);
        this.hero.itemGet.ReturnToNormal();
        this.hero.inventory.equippedItem.Init(this.hero);
    }

    public void UpdateObjective()
    {
        this.hero.ui.collectablesText.SetInstructionText(LanguageManager.GetString("Cutscene_Instructions_GiveTheLaxtiveToMrBigguns"));
        this.hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
    }
}
