using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boss of the Jazza lair. It glides from waypoint to random waypoint over the lair's floor
/// cells and shocks heroes it touches, shaking as it does; it guards the lair's treasure chests.
/// Weapons hurt it through the JazzaBossBody on its child tagged "BossBody"; its child tagged
/// "Jazza" is the marker Katana teleports beside.
/// </summary>
[System.Serializable]
public class Jazza : Boss
{
	public List<GameObject> waypoints = new List<GameObject>();
	public GameObject heroKatanaPosition;
	public Vector3 targetPosition;
	public float moveSpeed = 3f;
	public float attackSpeed;
	public AudioSource shockSound;

	/// <summary>
	/// Called once the room is finished; stats, waypoints and chests are already set by then.
	/// </summary>
	public void Init(Hero newHero)
	{
		hero = newHero;
		gameObject.name = LanguageManager.GetString("Character_Jazza");
		isAlive = health > 0;
		attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1f;
		foreach (Transform child in transform)
			if (child.gameObject.CompareTag("BossBody"))
				child.gameObject.AddComponent<JazzaBossBody>().boss = this;
	}

	public void CreateWaypointAtPosition(Vector2 position)
	{
		GameObject waypoint = Instantiate(hero.ui.prefabMaster.jazzaWaypoint, position, Quaternion.identity);
		waypoint.transform.parent = hero.levelCreator.currentLevelContainer.transform;
		waypoints.Add(waypoint);
	}

	/// <summary>
	/// Picks a random waypoint; a pick where Jazza already stands moves on to the next one.
	/// </summary>
	public void SetNewTargetPosition()
	{
		int index = Random.Range(0, waypoints.Count);
		if (waypoints[index].transform.position == transform.position)
			index = (index + 1) % waypoints.Count;
		targetPosition = waypoints[index].transform.position;
	}

	public void Update()
	{
		if (!isAlive)
			return;

		// Attacking twice as fast also doubles the glide speed.
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveSpeed / attackSpeed * Time.deltaTime);
		if (transform.position == targetPosition)
			SetNewTargetPosition();
	}

	public void OnTriggerEnter2D(Collider2D coll)
	{
		if (!isAlive || !coll.gameObject.CompareTag("Hero"))
			return;

		Hero hitHero = coll.gameObject.GetComponent<Hero>();
		if (hitHero.CanTakeDamage())
		{
			int damageTaken = hitHero.DealDamage(baseDamage, ElementType.Lightning);
			FloatingText.CreateFloatingText(hitHero.transform.position, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, hitHero);
			hitHero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(gameObject.name + " shocked you for " + damageTaken + " damage."), hitHero.ui.combatLog.jazzaTexture, hitHero.ui.combatLog.lightningTexture, null);
			hitHero.ui.lightningSparksHit.transform.position = hitHero.transform.position;
			hitHero.ui.lightningSparksHit.Emit(18);
			hitHero.ui.vm.PlaySoundEffect(shockSound);
			hitHero.GetComponent<Rigidbody2D>().AddForce(new Vector2((hitHero.transform.position.x >= transform.position.x) ? 250f : -250f, 150f));
			GetComponentInChildren<JazzaShaker>().BeginShaking();
		}
	}

	/// <summary>
	/// As for Mr Bigguns: the kill is logged, the lair's chests open, and coins and souls drop.
	/// </summary>
	public override void Slay()
	{
		base.Slay();
		isAlive = false;
		LogKillAndDropLoot(CombatLog.FormatStringWithColorTag(gameObject.name, EntityType.Null), hero.ui.combatLog.jazzaTexture, transform.position);
	}
}
