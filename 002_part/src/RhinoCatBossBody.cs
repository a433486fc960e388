/*
 * Applies hits to the rhino cat boss. DealDamageAndStuff, only while the boss is alive, spawns
 * blood or family-friendly sparks according to the settings, flashes the sprites, and subtracts
 * health. It then shows floating damage text, may drop a health globe, updates the blood sprites
 * and plays a squeal with varied pitch.
 */
using UnityEngine;

[System.Serializable]
public class RhinoCatBossBody : BossBody
{
    public void DealDamage(int amount, bool flinch)
    {
        boss.health -= amount;
        // Health is clamped at zero, and Slay runs on the hit that reaches it. The isAlive check
        // in DealDamageAndStuff stops later hits there from slaying again.
        if (boss.health <= 0) {
            boss.health = 0;
            boss.isAlive = false;
            boss.Slay();
        }
    }

    public override void DealDamageAndStuff(int amount, Vector3 positionHit, bool flinch, bool isCrit)
    {
        if (boss.isAlive) {
            boss.hero.ui.prefabMaster.CreateBloodSplat(positionHit);
            RhinoCatBoss rhinoCatBoss = (RhinoCatBoss)boss.GetComponent(typeof(RhinoCatBoss));
            SettingsManager @global = SettingsManager.Global;
            if (@global.savedSettings.allowBlood) {
                rhinoCatBoss.bloodSplash.transform.position = positionHit;
                // Critical hits emit twice as many particles, 14 instead of 7.
                rhinoCatBoss.bloodSplash.Emit((!isCrit) ? 7 : 14);
            } else {
                ParticleManager.Global.familyFriendlyHitSparks.transform.position = positionHit;
                ParticleManager.Global.familyFriendlyHitSparks.Emit(45);
            }
            boss.GetComponent<SpriteHitFlasher>().FlashSprites();
            DealDamage(amount, flinch);
            FloatingText.CreateFloatingText(boss.floatingTextSpawnPoint.transform.position, FloatingText.FormatDamageForText(amount), Color.white, FloatingText.DamageDealtFontSize, boss.hero);
            boss.DropHalfwayHealthGlobeIfNeeded();
            rhinoCatBoss.UpdateSpritesForBlood();
            rhinoCatBoss.squealSound.pitch = Random.Range(0.9f, 1.1f);
            boss.hero.ui.vm.PlaySoundEffect(rhinoCatBoss.squealSound);
        }
    }
}
