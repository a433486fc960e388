using UnityEngine;

/// <summary>
/// One body part of a gib container. Its first landing on a block plays the shared gib-landing
/// sound through its container's hero.
/// </summary>
public class Gib : MonoBehaviour
{
	public bool hasLanded;

	public void OnCollisionEnter2D(Collision2D coll)
	{
		if (!hasLanded && coll.gameObject.CompareTag("Block"))
		{
			hasLanded = true;
			// Decoration gibs have no container left, so they land silently.
			GibContainer container = GetComponentInParent<GibContainer>();
			if (container != null && container.hero != null)
				container.hero.ui.vm.PlaySoundEffect(container.hero.ui.soundHelper.gibLandingSound);
		}
	}

	/// <summary>
	/// Removes the blood particle systems on and under this gib, for gibs left as still decoration.
	/// </summary>
	public void DestroyParticleSystems()
	{
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
			Destroy(ps);
	}
}
