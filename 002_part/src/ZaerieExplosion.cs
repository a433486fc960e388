/*
 * Plays a one-off explosion: Init plays a sound, emits particle bursts and starts a 1.2-second
 * fade that Update applies to the gradient sprite, then after 2 seconds the object returns to its
 * pool.
 */
using UnityEngine;

public class ZaerieExplosion : MonoBehaviour
{
    public SmoothStepHelper ssh;
    public SpriteRenderer gradient;

    public Hero hero;

    public ParticleSystem orangeExplosion;
    public ParticleSystem smoke;
    public AudioSource thisAudioSource;

    public void Init (Hero newHero)
    {
        hero = newHero;

        ssh = SmoothStepHelper.CreateWithDuration(1.2f);
        Invoke("DestroyThis", 2.0f);

        hero.ui.vm.PlaySoundEffect(thisAudioSource);

        orangeExplosion.Emit(80);
        smoke.Emit(40);

        this.enabled = true;
    }

    public void Update()
    {
        float percentage = ssh.GetPercentage();

        Color c = gradient.color;
        // Alpha eases from 0.5 at the start down to 0 when the fade finishes.
        c.a = Mathf.SmoothStep(0.5f, 0.0f, percentage);
        gradient.color = c;
    }

    public void DestroyThis()
    {
        GetComponent<PooledObject>().AddToPool();
    }
}
