/*
 * Registers this smoke with the current level, shows it, and destroys it two seconds after Init.
 */
using UnityEngine;

public class RocketLauncherSmoke : MonoBehaviour {

	public void Init(Hero newHero) {
		newHero.levelCreator.AddToCurrentLevel(gameObject);
		gameObject.SetActive(true);
		Invoke("DestroyThis", 2f);
	}

	public void DestroyThis() {
		Destroy(gameObject);
	}
}
