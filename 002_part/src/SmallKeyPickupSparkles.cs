/*
 * Registers the sparkles with the hero's current level, shows them and destroys them 1.2 seconds
 * later.
 */
using UnityEngine;

public class SmallKeyPickupSparkles : MonoBehaviour {
	public void Init(Hero newHero) {
		newHero.levelCreator.AddToCurrentLevel(gameObject);
		gameObject.SetActive(true);

		Invoke("DestroyThis", 1.2f);
	}

	public void DestroyThis() {
		Destroy(gameObject);
	}
}
