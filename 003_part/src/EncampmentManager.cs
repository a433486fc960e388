/*
 * On Start, loads the greeting clip into the attached audio source and plays it.
 */
using UnityEngine;

public class EncampmentManager : MonoBehaviour
{
    public AudioClip greetingsHero;

    public void Start()
    {
        GetComponent<AudioSource>().clip = greetingsHero;
        GetComponent<AudioSource>().Play();
    }
}
