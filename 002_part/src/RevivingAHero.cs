/*
 * Runs a timed revive of one fallen hero by another. BeginRevivingHero stores the target, starts a
 * 3.4-second SmoothStepHelper, links and shows the target's revive bar, plays its tune, and
 * enables this component. LateUpdate then decides each frame whether to keep waiting, finish the
 * revive, or cancel.
 */
using UnityEngine;

public class RevivingAHero : MonoBehaviour
{
    public Hero hero;
    public Hero heroBeingRevived;
    public SmoothStepHelper ssh;

    public void LateUpdate()
    {
        bool action = HeroInput.GetAction(MimAction.Interact, hero);
        // Holding interact while the timer runs only waits. A frame without interact, with the
        // reviver dead, or with the target already alive cancels the revive, stops the tune and
        // plays keyRequiredSound.
        if (action && !heroBeingRevived.isAlive && hero.isAlive) {
            if (!ssh.IsDone()) {
                return;
            }
            heroBeingRevived.isAlive = true;
            // The hero comes back with a third of max health, rounded up: maxHealth 10 gives 3.33,
            // then 4.
            heroBeingRevived.health = Mathf.CeilToInt((float)heroBeingRevived.maxHealth * 0.333f);
            heroBeingRevived.transform.localRotation = Quaternion.identity;
            Vector3 position = heroBeingRevived.transform.position;
            position.y += 1f;
            heroBeingRevived.transform.position = position;
            hero.ui.revivalSplash.transform.position = heroBeingRevived.transform.position - (Vector3)new Vector2(0f, 1.5f);
            hero.ui.revivalSplash.Emit(100);
            heroBeingRevived.reviveTrigger.SetActive(false);
            heroBeingRevived.reviveBar.gameObject.SetActive(false);
            GetComponent<RevivingAHero>().enabled = false;
        } else {
            heroBeingRevived.reviveBar.gameObject.SetActive(false);
            heroBeingRevived.revivalTune.Stop();
            hero.ui.vm.PlaySoundEffect(hero.keyRequiredSound);
            GetComponent<RevivingAHero>().enabled = false;
        }
    }

    public void BeginRevivingHero(Hero targetHero)
    {
        heroBeingRevived = targetHero;
        ssh = SmoothStepHelper.CreateWithDuration(3.4f);
        heroBeingRevived.reviveBar.revivingAHero = GetComponent<RevivingAHero>();
        GetComponent<RevivingAHero>().enabled = true;
        heroBeingRevived.reviveBar.gameObject.SetActive(true);
        hero.ui.vm.PlaySoundEffect(heroBeingRevived.revivalTune);
    }
}
