/*
 * When this trigger touches a Block-tagged object, plays a landing sound at a random pitch from
 * 0.9 to 1.1, shakes the screen, and adds a short vibration for every hero in GameInfo.
 */
using UnityEngine;

public class RhinoCatFeetLanding : MonoBehaviour
{
    public AudioSource landingSound;
    public RhinoCatBoss rhinoCatBoss;

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("Block")) {
            landingSound.pitch = Random.Range(0.9f, 1.1f);
            rhinoCatBoss.hero.ui.vm.PlaySoundEffect(landingSound);
            rhinoCatBoss.hero.ShakeScreen();
            for (int i = 0; i < GameInfo.@global.heroes.Count; i++) {
                Hero hero = GameInfo.@global.heroes[i];
                hero.vibrator.AddVibration(0.3f, 0.1f);
            }
        }
    }
}
