/*
 * Coordinates the hydras of one fight. Init stacks them in depth, HydrasAreAlive tells Hydra.Slay
 * whether the fight is over, and the music and fanfare methods repeat themselves through Invoke
 * until CancelInvoke stops them.
 */
using UnityEngine;

public class HydraManager : MonoBehaviour
{
	public Hydra[] hydras;
	public AudioSource musicA;
	public AudioSource musicB;
	public AudioSource fanfareA;
	public AudioSource fanfareB;
	public bool enableSounds;
	public GameObject starPosition;
	public Hero hero;

	public void Init(Hero newHero)
	{
		hero = newHero;
		int i = 1;

		foreach (Hydra hydra in hydras)
		{
			// Hydra i (counting from 1) gets z = i. Its body sprites get sorting order -2i and its
			// jaw sprite -2i+1, for example -2 and -1 for the first hydra and -4 and -3 for the
			// second, so each jaw draws just above its own body and later hydras draw behind
			// earlier ones.
			hydra.transform.localPosition = new Vector3(hydra.transform.localPosition.x, hydra.transform.localPosition.y, 1f * i);

			foreach (SpriteRenderer spriteRenderer in hydra.transform.GetComponentsInChildren(typeof(SpriteRenderer)))
			{
				if (spriteRenderer.gameObject.tag == "BossBody")
				{
					SpriteRenderer sr = spriteRenderer.GetComponent<SpriteRenderer>();

					if (sr.gameObject.name == "HydraJawSprite")
					{
						sr.sortingOrder = (i * -2) + 1;
					}
					else
					{
						sr.sortingOrder = (i * -2);
					}
				}
			}

			i++;
		}
	}

	public void PlayMusic()
	{
		if (hero == null)
		{
			hero = Hero.GetHero();
		}

		// Switches between the two tracks every 8 seconds, based on whether musicA is still
		// playing.
		if (musicA.isPlaying)
		{
			hero.ui.vm.PlayMusic(musicB);
		}
		else
		{
			hero.ui.vm.PlayMusic(musicA);
		}

		Invoke("PlayMusic", 8f);
	}

	public bool HydrasAreAlive()
	{
		for (int i = 0; i < hydras.Length; i++)
		{
			Hydra h = hydras[i];

			if (h.isAlive)
			{
				return true;
			}
		}

		return false;
	}

	public void PlayFanfare()
	{
		// Cancelling invokes ends the PlayMusic loop before the fanfare loop starts.
		CancelInvoke();
		musicA.Stop();
		musicB.Stop();

		if (fanfareA.isPlaying)
		{
			hero.ui.vm.PlayMusic(fanfareB);
		}
		else
		{
			hero.ui.vm.PlayMusic(fanfareA);
		}

		Invoke("PlayFanfare", 32.255f);
	}

	public void OnDisable()
	{
		CancelInvoke();
	}
}
