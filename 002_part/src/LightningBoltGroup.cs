/*
 * Draws a chain of lightning bolts toward a carrot object and damages what is around it.
 * CreateBolts starts at startPosition. Each CreateBolt spawns a child bolt; if it does not reach
 * the carrot, the next bolt is scheduled 0.01 seconds later at this bolt's middle point, up to 12
 * bolts. Both endings destroy the group after 5.1 seconds and notify the conductor if one is set.
 */
using UnityEngine;

public class LightningBoltGroup : MonoBehaviour
{
	
	public GameObject boltPrefab;
	public Vector3 startPosition;
	public GameObject carrot;
	public Conductor conductor;
	public int boltsCreated;
	public Vector3 nextSpawnPosition;
	public AudioSource lightningAudioSource;
	public int damage;
	
	public Hero hero;
	
	public void Init(Hero newHero)
	{
		hero = newHero;
		boltsCreated = 0;
		
		hero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());
	}
	
	public void LookAtCarrot()
	{
		// LookAt tilts the object in 3D, so the tilt is moved into z for a flat 2D rotation, and y
		// is set to 180 when the conductor is flipped.
		transform.LookAt(carrot.transform.position);
		Vector3 angles = transform.localEulerAngles;
		angles.y = conductor.transform.localScale.x < 0 ? 180 : 0;
		angles.z = -transform.localEulerAngles.x;
		angles.x = 0;
		transform.localEulerAngles = angles;
	}
	
	public void CreateBolts()
	{
		nextSpawnPosition = startPosition;
		CreateBolt();
	}
	
	public void CreateBolt()
	{
		LightningBolt bolt = GameObject.Instantiate(boltPrefab, nextSpawnPosition, transform.rotation).GetComponent<LightningBolt>();
		
		boltsCreated++;
		
		bolt.transform.parent = transform;
		bolt.transform.localEulerAngles = Vector3.zero;
		
		// Random.Range(0, 2) returns 0 or 1, so about half the bolts get a y scale of -1.
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			Vector3 boltScale = bolt.transform.localScale;
			boltScale.y = -1f;
			bolt.transform.localScale = boltScale;
		}
		
		if (bolt.GetComponent<CircleCollider2D>().OverlapPoint(carrot.transform.position) == true)
		{
			hero.ui.prefabMaster.CreateScorchMark(carrot.transform.position);
			// Collects colliders within 2 units of the carrot on the layers in this mask, then
			// pushes and damages them.
			Collider2D[] colliders = Physics2D.OverlapCircleAll(carrot.transform.position, 2f, 4335360);
			PrefabMaster.PushRigidbodiesFromExplosion(colliders, gameObject, damage, hero, false, false, false, -1);
			
			if (conductor != null)
			{
				conductor.LowerArmsInAMoment();
			}
			
			Invoke("DestroyGameObject",5.1f);
		}
		else if (boltsCreated < 12)
		{
			nextSpawnPosition = bolt.middle.transform.position;
			Invoke("CreateBolt", 0.01f);
		}
		else
		{
			Invoke("DestroyGameObject",5.1f);
			
			if (conductor != null)
			{
				conductor.EnableLoweringArms();
			}
		}
	}
	
	public void DestroyGameObject()
	{
		Destroy(gameObject);
	}
	
}
