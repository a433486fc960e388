/*
 * Plays single clips from a shared component reached through Global, which Awake sets.
 * PlayAudioClip reuses the first idle AudioSource in the list, or adds a new one to this
 * GameObject when all are busy, so the list only grows. Playback goes through the hero's
 * PlaySoundEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneShotAudioPlayer : MonoBehaviour 
{
    public static OneShotAudioPlayer Global;
    public List<AudioSource> audioSources;
    public AudioSource audioSource;

    private void Awake()
    {
        Global = this;
    }

    public void PlayAudioClip(AudioClip newClip, float newVolume, Hero hero)
    {
        AudioSource playableSource = null;
        for (int i = 0; i < audioSources.Count; i++)
        {
            AudioSource source = audioSources[i];
            if (!source.isPlaying)
            {
                playableSource = source;
                break;
            }
        }

        // Unity's bool conversion on the component is false when no idle source was found.
        if (!playableSource)
        {
            playableSource = gameObject.AddComponent<AudioSource>();
            playableSource.playOnAwake = false;
            audioSources.Add(playableSource);
        }

        playableSource.clip = newClip;
        playableSource.volume = newVolume;
        hero.ui.vm.PlaySoundEffect(playableSource);
    }
}
