/*
 * Shows a grenade blast: Init plays its sound at a random pitch, starts a 1.1 s fade of the circle
 * from alpha 0.412 to 0, sets off other grenades within 1.75 units after 0.1 s, and destroys the
 * object once the fade ends.
 */
using UnityEngine;

public class BaseballGrenadeExplosion : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public SpriteRenderer circle;
	
	public void Init(Hero hero)
	{
		gameObject.SetActive(true);
		Invoke("DestroyThis", 1.1f);
		GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.7f, 1f);
		hero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());
		
		// Init must run before the first Update, because ssh is created here.
		ssh = SmoothStepHelper.CreateWithDuration(1.1f);
		
		Color explosionColor = circle.color;
        explosionColor.a = 0.412f;
		circle.color = explosionColor;
		
		Invoke("ExplodeOtherGrenades", 0.1f);
	}
	
	public void ExplodeOtherGrenades()
	{
		Collider2D[] hitCollider2Ds = Physics2D.OverlapCircleAll(transform.position, 1.75f, 1024);

		foreach (Collider2D hit in hitCollider2Ds)
		{
			if (hit.gameObject.CompareTag("BaseballGrenade"))
			{
				hit.gameObject.GetComponent<BaseballGrenade>().Explode();	
			}
		}
	}
	
	public void Update()
	{
		float percentage = ssh.GetPercentage();
        Color explodeColor = circle.color;
        explodeColor.a = Mathf.SmoothStep(0.412f, 0, percentage);
		circle.color = explodeColor;
	}
	
	public void DestroyThis()
	{
		Destroy(gameObject);
	} 
}
