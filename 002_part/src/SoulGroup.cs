/*
 * A cluster of soul objects that spins and follows the hero's soul group point while idle. Once a
 * target is set, a smoothstep timer eases every soul from the group center toward a statue or a
 * door. ExplodeSouls hides the souls a second later; for a statue it also removes and destroys the
 * group, while for a door OpenDoor does that. Init raises each of the hero's three vial
 * multipliers by one.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulGroup : MonoBehaviour {
	public float x;
	public float y;
	public float z;
	public Hero hero;
	public LevelCreator levelCreator;
	public SoulDoorSoul soulDoorSoul;
	public bool goingToSoulDoorSoul;
	public bool goingToStatue;
	public LevelUpStatue statue;
	public List<GameObject> souls = new List<GameObject>();
	public SmoothStepHelper ssh;

	public void Init(Hero newHero) {
		hero = newHero;

		hero.healthVialMultiplier += 1;
		hero.attackVialMultiplier += 1;
		hero.mysteryVialMultiplier += 1;

		levelCreator = hero.levelCreator;
		// Random spin rates per axis, from 45 to 180 degrees per second.
		x = Random.Range(45f, 180f);
		y = Random.Range(45f, 180f);
		z = Random.Range(45f, 180f);
		gameObject.SetActive(true);
	}

	public void Update() {
		if (!goingToSoulDoorSoul && !goingToStatue) {
			transform.Rotate(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
			// The factor deltaTime times 1.5 closes about 2.5% of the remaining gap per frame at
			// 60 fps, which gives an eased follow.
			transform.position = Vector3.Lerp(transform.position, hero.soulGroupPoint.transform.position, Time.deltaTime * 1.5f);
		}
		if (goingToSoulDoorSoul) {
			for (int i = 0; i < souls.Count; i++) {
				GameObject soul = souls[i];
				// Every soul lies on the same line from the center, so all of them meet at the
				// target when the timer reaches 1.
				soul.transform.position = Vector3.Lerp(transform.position, soulDoorSoul.transform.position, Mathf.SmoothStep(0f, 1f, ssh.GetPercentage()));
			}
		} else if (goingToStatue) {
			for (int i = 0; i < souls.Count; i++) {
				GameObject soul = souls[i];
				soul.transform.position = Vector3.Lerp(transform.position, statue.soulSpawnPoint.transform.position, Mathf.SmoothStep(0f, 1f, ssh.GetPercentage()));
			}
		} else {
			// redo souls local position so that we don't have any tiny epsilon errors
			for (int i = 0; i < souls.Count; i++) {
				GameObject soulGameObject = souls[i];
				SoulGroupSoul soul = soulGameObject.GetComponent<SoulGroupSoul>();
				// Zeroing the rotation while unparented sets the world rotation to identity, and
				// reparenting keeps it, so the souls stay upright while the group spins.
				soulGameObject.transform.parent = null;
				soulGameObject.transform.localRotation = Quaternion.identity;
				soulGameObject.transform.parent = transform;
				soulGameObject.transform.localPosition = soul.origLocalPosition;
			}
		}
	}

	public void GoToStatue(LevelUpStatue newStatue) {
		statue = newStatue;
		goingToStatue = true;
		ssh = SmoothStepHelper.CreateWithDuration(1f);

		// The instruction text fades only if no other hero still carries soul groups.
		if (hero.ui.heroCollectablesInstructions.gameObject.activeSelf) {
			bool fadeOutInstructionText = true;
			for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++) {
				Hero otherHero = hero.ui.gameInfo.heroes[i];
				if (otherHero != hero && otherHero.soulGroups.Count > 0) {
					fadeOutInstructionText = false;
					break;
				}
			}

			if (fadeOutInstructionText) {
				FadeOutTextAndBackground.ApplyToGameObject(hero.ui.collectablesText.instructionsText.gameObject, gameObject);
			}
		}

		SoulGroupPoint soulGroupPoint = hero.soulGroupPoint.GetComponent<SoulGroupPoint>();
		// The sound belongs to the hero's shared point, so another group of that hero may already
		// be playing it.
		if (!soulGroupPoint.goingToDoorSound.isPlaying) {
			hero.ui.vm.PlaySoundEffect(soulGroupPoint.goingToDoorSound);
		}

		Invoke("ExplodeSouls", 1f);
	}

	public void ExplodeSouls() {
		for (int i = 0; i < souls.Count; i++) {
			GameObject soul = souls[i];
			soul.SetActive(false);
		}

		if (soulDoorSoul != null) {
		soulDoorSoul.oldMan.keyholeSoul.SetActive(false);
		}

		if (soulDoorSoul != null) {
			Instantiate(soulDoorSoul.oldMan.soulDoorExplosionPrefab, soulDoorSoul.oldMan.keyholeSoul.transform.position, Quaternion.identity);
		}
		// Groups bound for a door are left in place here and removed by OpenDoor.
		if (statue != null) {
			hero.soulGroups.Remove(GetComponent<SoulGroup>());
			Destroy(gameObject);
		}
	}

	public void OpenDoor() {
		soulDoorSoul.oldMan.door.MoveDoorUpForOldMan();
		soulDoorSoul.oldMan.Invoke("Jump", 0.25f);
		soulDoorSoul.oldMan.GetComponent<ObjectAlwaysFacesHero>().Invoke("EnableComponent", 0.75f);
		soulDoorSoul.oldMan.Invoke("SayWellDone", 0.95f);
		hero.soulGroups.Remove(GetComponent<SoulGroup>());
		Destroy(gameObject);
	}
}
