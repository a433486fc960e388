/*
 * A trap that, while on screen, casts a line from its mouth to an end point and releases a
 * PoisonCloud when an unstealthed hero is hit. Toggling enabled acts as its cooldown: TriggerTrap
 * disables it and schedules EnableTrap after 4.75 × attackSpeed seconds. Going off screen disables
 * it, and OnBecameVisible enables it again. Init must run first, and it destroys the trap when
 * acid traps are turned off.
 */
using System.Text;
using UnityEngine;

public class PoisonTrap : MonoBehaviour
{
	public GameObject endLine;
	public GameObject poisonCloudPrefab;

	public GameObject mouth;
	public PoisonTrapEye leftEye;
	public PoisonTrapEye rightEye;
	public AudioSource triggerSound;
	public SpriteRenderer spriteRenderer;

	public int damage;
	public float timeLastTriggered;
	public Hero hero;
	public float attackSpeed;

	public void Init(Hero newHero)
	{
		if (!PrefabEnabler.Get().allowAcidTraps)
		{
			Destroy(gameObject);
			return;
		}
		
		hero = newHero;
		attackSpeed = 1;
		// Starting at -5 lets the first check pass at once: at time 0, 0 >= -5 + 4.75.
		timeLastTriggered = -5;
		// Keeps the trap idle for its first half second.
		enabled = false;
		Invoke("EnableTrap", 0.5f);
		gameObject.SetActive(true);
	}

	public void LateUpdate()
	{
		if (hero == null)
			hero = Hero.GetHero();

		if (spriteRenderer.isVisible && gameObject.activeSelf)
		{
			if (Time.time >= timeLastTriggered + (4.75f * attackSpeed))
			{
				// Only the first collider on the line counts, so anything nearer than the hero
				// hides them.
				RaycastHit2D hit = Physics2D.Linecast(mouth.transform.position, endLine.transform.position, 1057025);
				if (hit)
				{
					if (hit.collider.gameObject.CompareTag("Hero"))
					{
						Hero otherHero = hit.collider.gameObject.GetComponent<Hero>();
						if (!otherHero.isStealthed)
						{
							bool canBlockExplosion = otherHero.CanBlockExplosion(transform.position);
							// The trap fires if the hero can't block, or is at least 3 units below
							// it whether blocking or not. For example, a trap at y 10 and a hero
							// at y 6 give 4, so it fires.
							if (transform.position.y - otherHero.transform.position.y >= 3 || !canBlockExplosion)
							{
								TriggerTrap();
							}
						}
					}
				}
			}
		}
		else
		{
			enabled = false;
		}
	}

	public void TriggerTrap()
	{
		timeLastTriggered = Time.time;
		enabled = false;
		Invoke("EnableTrap", 4.75f * attackSpeed);
		
		GameObject cloudObject = Instantiate(poisonCloudPrefab, mouth.transform.position, transform.rotation);
		PoisonCloud poisonCloud = cloudObject.GetComponent<PoisonCloud>();
		// Target and damage are set right after Instantiate, before the cloud's own Start and
		// Update run.
		poisonCloud.endLineToMoveTo = endLine.transform.position;
		poisonCloud.damage = damage;
		hero.levelCreator.AddToCurrentLevel(poisonCloud.gameObject);
		poisonCloud.carrot.transform.position = endLine.transform.position;

		leftEye.FadeOut();
		rightEye.FadeOut();
		// A random pitch between 0.9 and 1.1 varies repeated trigger sounds.
		triggerSound.pitch = Random.Range(0.9f, 1.1f);
		hero.ui.vm.PlaySoundEffect(triggerSound);
		
		StringBuilder sb = new StringBuilder();
		sb.Append(LanguageManager.GetString("Combat_YouTriggeredAnAcidCloudTrap"));
		sb.Replace("%COLOR_ON%", "<color=#9fcc00>");
		sb.Replace("%COLOR_OFF%", "</color>");
		hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), hero.ui.combatLog.acidCloudTrapTexture);
	}

	public void EnableTrap()
	{
		enabled = true;
	}

	public void OnBecameVisible()
	{
		enabled = true;
	}
}
