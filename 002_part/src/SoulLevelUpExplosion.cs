/*
 * Init activates the object and plays its audio. Over 1.6 seconds it then uses smoothstep to grow
 * circle A from 0.4 to 1.1 and circle B from 0.1 to 0.3 while fading both to transparent, then
 * destroys itself. Update depends on Init having created ssh.
 */
using UnityEngine;

public class SoulLevelUpExplosion : MonoBehaviour {
	public SpriteRenderer circleA, circleB;
	public SmoothStepHelper ssh;
	public GUITexture levelUpText;

	public void Init(Hero newHero) {
		gameObject.SetActive(true);
		ssh = SmoothStepHelper.CreateWithDuration(1.6f);
		newHero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());
	}

	public void Update() {
		float percentage = ssh.GetPercentage();

		float scale = Mathf.SmoothStep(0.4f, 1.1f, percentage);
		float scale2 = Mathf.SmoothStep(0.1f, 0.3f, percentage);
		circleA.transform.localScale = new Vector3(scale, scale, 1f);
		Color color = circleA.color;
		color.a = Mathf.SmoothStep(0.345f, 0f, percentage);
		circleA.color = color;
		circleB.transform.localScale = new Vector3(scale2, scale2, 1f);
		Color color2 = circleB.color;
		color2.a = Mathf.SmoothStep(0.671f, 0f, percentage);
		circleB.color = color2;
		if (ssh.IsDone()) {
			Destroy(gameObject);
		}
	}
}
