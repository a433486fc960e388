/*
 * Shows a bottle blast: plays its sound at a random pitch of 0.7–1.3, registers with the current
 * level, and shrinks the gradient sprite from full size to zero over 1.5 s. The object is
 * destroyed after 2 s by both an Invoke and the sshFinal check, whichever comes first.
 */
using UnityEngine;

public class OgreBottleExplosion : MonoBehaviour 
{
    public SpriteRenderer gradient;
    public SmoothStepHelper ssh;
    public SmoothStepHelper sshFinal;

    public void Init(Hero newHero)
    {
        Invoke("DestroyThis", 2.0f);
        GetComponent<AudioSource>().pitch = Random.Range(0.7f, 1.3f);
        newHero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());

        ssh = SmoothStepHelper.CreateWithDuration(1.5f);
        newHero.levelCreator.AddToCurrentLevel(gameObject);

        sshFinal = SmoothStepHelper.CreateWithDuration(2.0f);
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }

    public void Update()
    {
        float percent = ssh.GetPercentage();
        float value = Mathf.SmoothStep(1.0f, 0.0f, percent);
        gradient.transform.localScale = new Vector3(value, value, value);

        if (sshFinal.IsDone())
        {
            Destroy(gameObject);
        }
    }
}
