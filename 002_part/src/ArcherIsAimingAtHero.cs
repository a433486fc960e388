/*
 * On each frame the archer is not stunned, aims its left shoulder at the hero, then yaws it -90
 * degrees.
 */
using UnityEngine;

public class ArcherIsAimingAtHero : MonoBehaviour
{
	public Archer archer;

	public void Update ()
	{
		if (archer.monster.monsterIsStunned.isStunned)
		{
			return;
		}
		archer.leftShoulder.transform.LookAt (archer.hero.transform);
		archer.leftShoulder.transform.Rotate (0f, -90f, 0f);
	}

}
