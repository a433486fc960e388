/*
 * Spawns a finale wave of six monsters at staggered times, each at a different spawn point and
 * with a different prefab. SpawnNextWave refills the pool of unused points from monsterSpawnPoints
 * and schedules six SpawnAMonster calls. Each call draws a random point and a random prefab and
 * removes both from their lists, so neither repeats within a wave. Only the points are refilled
 * between waves, so prefabs used in one wave are gone for later ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FinaleManager : MonoBehaviour
{	
	public List<GameObject> monsterPrefabs = new List<GameObject> ();
	public GameObject monsterPrefab;
	public int monstersSpawnedThisWave;
	public AudioSource eliteSpawnSound;
	public List<Vector2> monsterSpawnPoints = new List<Vector2> ();

	public List<Vector2> unusedMonsterSpawnPoints = new List<Vector2> ();
	
	public Hero hero;

	public void SpawnNextWave ()
	{
		unusedMonsterSpawnPoints.Clear ();
		foreach (Vector2 spawn in monsterSpawnPoints)
		{
			unusedMonsterSpawnPoints.Add (spawn);
		}
		monstersSpawnedThisWave = 0;
		// Calls land at 0.5, 0.7, 0.9, 1.1, 1.3 and 1.5 seconds, so the wave needs at least six
		// spawn points and six remaining prefabs.
		for (int i = 0; i < 6; i ++)
		{
			Invoke ("SpawnAMonster", 0.5f + 0.2f * i);
		}
	}
	
	public void SpawnAMonster ()
	{
		// The integer Random.Range excludes its upper bound, so any index in the list can be
		// picked.
		Vector2 spawnPoint = unusedMonsterSpawnPoints [UnityEngine.Random.Range (0, unusedMonsterSpawnPoints.Count)];
		unusedMonsterSpawnPoints.Remove (spawnPoint);
		monsterPrefab = monsterPrefabs [UnityEngine.Random.Range (0, monsterPrefabs.Count)];
		monsterPrefabs.Remove (monsterPrefab); //Extra random safeguard.
		// Spawn points are stored in level units and scaled by levelCreator.scale to get world
		// positions.
		GameObject newMonster = (GameObject)Instantiate (monsterPrefab, spawnPoint * hero.levelCreator.scale, Quaternion.identity);
		// isForFinale is set before InitMonster runs, so initialisation can already see it.
		newMonster.GetComponent <Monster> ().isForFinale = true;
		Monster.InitMonster (newMonster.GetComponent <Monster> (), hero, true);
		hero.levelCreator.AddToCurrentLevel (newMonster);
		hero.ui.monsterRespawnSmoke.transform.position = newMonster.transform.position;
		hero.ui.monsterRespawnSmoke.Emit (UnityEngine.Random.Range (35, 46));
		hero.ui.vm.PlaySoundEffect (eliteSpawnSound);
		Leaper leaper = newMonster.GetComponent <Leaper> ();
		if (leaper != null)
		{
			leaper.Invoke ("BecomeAngry", 0.5f);
		}
	}
}
