/*
 * Drives one hydra head's attack cycle and aim. Phase 1 opens the jaw and goes straight into phase
 * 2, which spawns a damaging vomit object. Phase 3 closes the jaw 0.3 s later and schedules the
 * next phase 1 in 2 to 3 s, with every delay scaled by hydra.attackSpeed. Start and OnEnable both
 * cancel before they reschedule, so re-enabling the head never stacks loops.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class HydraHead : MonoBehaviour
{
	public Hydra hydra;
	public GameObject headSpot;
	public GameObject vomitSpawnPoint;
	public GameObject vomitPrefab;
	public HydraJaw jaw;
	public AudioSource vomitSound;
	public bool canVomit;
	public AudioSource hitSound;
	public HydraHeadMover[] headMovers;
	public GameObject nosePoint;
	public AudioSource deathSound;
	public GameObject lookAtHelper;

	public void Start()
	{
		CancelInvoke();
		Invoke("VomitPhase1", Random.Range(0.6f, 2.5f) * hydra.attackSpeed);
	}

	public void Update()
	{
		LookAtHero();
	}

	public void VomitPhase1()
	{
		// When canVomit is false nothing reschedules, so the cycle stops until the head is
		// re-enabled or Unflinch restarts it.
		if (canVomit)
		{
			jaw.OpenJaw(0.2f * hydra.attackSpeed);
			jaw.spitSplash.Emit(Random.Range(25, 36));
			VomitPhase2();
		}
	}

	public void VomitPhase2()
	{
		HydraVomit vomit = ((GameObject)Instantiate(vomitPrefab, vomitSpawnPoint.transform.position, Quaternion.identity)).GetComponent<HydraVomit>();
		vomit.Init(hydra.hero);
		hydra.hero.levelCreator.AddToCurrentLevel(vomit.gameObject);
		// The damage comes from the Hydra on the parent transform, so the head must sit directly
		// under it.
		vomit.damage = transform.parent.GetComponent<Hydra>().baseDamage;
		Invoke("VomitPhase3", 0.3f * hydra.attackSpeed);
		vomitSound.pitch = Random.Range(0.85f, 1.15f);
		hydra.hero.ui.vm.PlaySoundEffect(vomitSound);
	}

	public void VomitPhase3()
	{
		jaw.CloseJaw(0.35f * hydra.attackSpeed);
		Invoke("VomitPhase1", Random.Range(2f, 3f) * hydra.attackSpeed);
	}

	public void LookAtHero()
	{
		// The helper's LookAt angle about x becomes the head's z rotation, which turns the head
		// toward the hero in 2D.
		lookAtHelper.transform.LookAt(hydra.hero.transform.position);
		this.transform.rotation = Quaternion.Euler(0f, 0f, lookAtHelper.transform.eulerAngles.x);
	}

	public void OnDisable()
	{
		CancelInvoke();
	}

	public void OnEnable()
	{
		CancelInvoke();
		Invoke("VomitPhase1", Random.Range(0.6f, 2.5f) * hydra.attackSpeed);
	}
}
