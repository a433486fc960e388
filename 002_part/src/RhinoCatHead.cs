/*
 * Moves this object's local y back and forth between yDown and yUp while it is on screen, and on
 * becoming visible may set up a laxative handover conversation for mrBigguns. ChangeDirection
 * flips isMovingUp and starts a fresh easing helper that Update reads each frame. Update calls
 * ChangeDirection again once that helper is done, so the motion ping-pongs.
 */
using UnityEngine;

public class RhinoCatHead : MonoBehaviour {

	public float duration;

	public float yUp;
	public float yDown;

	public SmoothStepHelper ssh;

	public bool isMovingUp;

	public RhinoCat mrBigguns;
	public Hero hero;

	public void Awake() {
		hero = Hero.GetHero();
		// isMovingUp starts false unless set in the inspector, so this first flip makes the first
		// stroke run from yDown up to yUp.
		ChangeDirection();

		// A head that starts off screen stays idle until OnBecameVisible enables it.
		if (!GetComponent<SpriteRenderer>().isVisible) { GetComponent<RhinoCatHead>().enabled = false; return; }
	}

	public void ChangeDirection() {
		isMovingUp = isMovingUp ? false : true;
		ssh = SmoothStepHelper.CreateWithDuration(duration);	
	}

	public void Update () {
		if (isMovingUp) {
			Vector3 posLocal = transform.localPosition;
			// Unity clamps the SmoothStep factor to 0..1. With yDown 1 and yUp 2, a progress of
			// 0.5 puts y at 1.5.
			posLocal.y = Mathf.SmoothStep(yDown, yUp, ssh.GetPercentage());
			transform.localPosition = posLocal;
		} else {
			Vector3 posLocal1 = transform.localPosition;
			posLocal1.y = Mathf.SmoothStep(yUp, yDown, ssh.GetPercentage());
			transform.localPosition = posLocal1;
		}
		if (ssh.IsDone()) { ChangeDirection(); }
	}

	public void OnBecameInvisible() {
		GetComponent<RhinoCatHead>().enabled = false;
	}

	public void OnBecameVisible() {
		if (hero == null) { hero = Hero.GetHero(); }

		RhinoCatBoss bossScript = mrBigguns.GetComponent<RhinoCatBoss>();
		// If mrBigguns has no RhinoCatBoss, the head still moves; it stays still only when the
		// boss exists and is dead.
		if (bossScript == null || bossScript.isAlive) { GetComponent<RhinoCatHead>().enabled = true; }

		// Create laxative choice conversation if biggun needs his laxative and the hero has it
		if (hero.ui.homeTownManager.biggunsNeedsLaxative && hero.ui.homeTownManager.heroHasLaxativeForBigguns) {
			if (mrBigguns.GetComponent<RhinoCatBoss>() == null) {
				// The created conversation is stored on mrBigguns, so it is built at most once.
				if (mrBigguns.giveLaxativeToBiggunsCC == null) {
					GameObject goGetLaxativeFromTownGO = GameObject.FindGameObjectWithTag("GoGetLaxativeFromTownCC");
					// Without the town conversation object nothing is created, so a later visibility
					// tries again.
					if (goGetLaxativeFromTownGO != null) {
						mrBigguns.giveLaxativeToBiggunsCC = ((GameObject)Instantiate(hero.ui.prefabMaster.giveLaxativeToBiggunsCC.gameObject)).GetComponent<GiveLaxativeToBiggunsCC>();
						GoGetLaxativeFromTownCC goGetLaxativeFromTownCC = goGetLaxativeFromTownGO.GetComponent<GoGetLaxativeFromTownCC>();

						mrBigguns.giveLaxativeToBiggunsCC.ladyT = goGetLaxativeFromTownCC.ladyT;
						mrBigguns.giveLaxativeToBiggunsCC.humanCage = goGetLaxativeFromTownCC.humanCage;
						mrBigguns.giveLaxativeToBiggunsCC.mrBigguns = mrBigguns;
						hero.levelCreator.AddToCurrentLevel(mrBigguns.giveLaxativeToBiggunsCC.gameObject);
						mrBigguns.conversation.GetComponent<CircleCollider2D>().enabled = true;
					}
				}
			}
		}
	}
}
