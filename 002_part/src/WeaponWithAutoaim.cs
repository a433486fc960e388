/*
 * Finds auto-aim targets. Both searches return nothing during a hero cutscene and collect
 * colliders inside the main camera's view. They keep targets on the side the hero faces and choose
 * the one nearest the hero vertically, optionally requiring a clear line from the projectile spawn
 * point. The collider arrays are reused buffers, so each query overwrites the previous results.
 * The boss search also swaps a hydra body for its head.
 */
using UnityEngine;
[System.Serializable]
public class WeaponWithAutoaim : Weapon2
{
    public Hero hero;
    public Monster lastClosestMonster;
    public SpriteRenderer redArrow;
    /// <summary>
    /// Reused result buffers for the non-allocating overlap queries; each query reports at most 40
    /// colliders, and any beyond that are dropped.
    /// </summary>
    public Collider2D[] bossBodyColliders = new Collider2D[40];
    public Collider2D[] monsterColliders = new Collider2D[40];
    // GetClosestMonster
    public Monster GetClosestMonster(Vector3 projectileSpawnPoint, bool requireLineOfSight)
    {
        if (hero.cutsceneController != null)
        {
            return null;
        }
        // The screen's bottom-left and top-right corners, mapped into world space, bound the
        // overlap area, so only targets in view are considered.
        Vector3 minBounds = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 maxBounds = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // Mask 1 << 8 limits the query to layer 8; the return value is how many entries of
        // monsterColliders were filled.
        int monsterCount = Physics2D.OverlapAreaNonAlloc(new Vector2(minBounds.x, minBounds.y), new Vector3(maxBounds.x, maxBounds.y), monsterColliders, 1 << 8);
        // A distance of 0 doubles as the marker that nothing has been chosen yet.
        float closestMonsterVerticalDistance = 0;
        Monster closestMonster = null;
        bool closestMonsterHasLineOfSight = false;
        for (int i = 0; i < monsterCount; i++)
        {
            Collider2D collider = monsterColliders[i];
            if (collider)
            {
                Monster monster = collider.gameObject.GetComponent<Monster>();
                if (monster != null)
                {
                    // monster must be in front of us
                    if ((hero.transform.localScale.x >= 0 && monster.transform.position.x >= hero.transform.position.x) || (hero.transform.localScale.x < 0 && monster.transform.position.x < hero.transform.position.x))
                    {
                        RaycastHit2D hit =  new RaycastHit2D();
                        // Linecast against layer mask 1 (layer 0) from the spawn point to the
                        // monster; any hit counts as a blocked line of sight.
                        hit = Physics2D.Linecast(new Vector2(projectileSpawnPoint.x, projectileSpawnPoint.y), new Vector2(monster.transform.position.x, monster.transform.position.y), 1);
                        if (!requireLineOfSight || !hit)
                        {
	                        float monsterVerticalDistance = Mathf.Abs(hero.transform.position.y - monster.transform.position.y);
	                        // Closeness is only the vertical gap to the hero. Without the
	                        // line-of-sight requirement, a clear candidate replaces a blocked pick
	                        // whatever its distance: a blocked monster 1 unit away is replaced by
	                        // a clear one 5 units away.
	                        if (closestMonsterVerticalDistance == 0 || monsterVerticalDistance < closestMonsterVerticalDistance || (!requireLineOfSight && !hit && !closestMonsterHasLineOfSight))
	                        {
	                            closestMonsterVerticalDistance = monsterVerticalDistance;
	                            closestMonster = monster;
	                            closestMonsterHasLineOfSight = !hit;
	                        }
						}
                    }
                }
            }
        }
        return closestMonster;
    }
    // GetClosestBossBody
    public BossBody GetClosestBossBody(Vector3 projectileSpawnPoint, bool requireLineOfSight)
    {
        if (hero.cutsceneController != null)
        {
            return null;
        }
        Vector3 minBounds = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 maxBounds = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // Same screen-area query as the monster search, restricted to layer 30 and the separate
        // boss buffer.
        int bossBodyCount = Physics2D.OverlapAreaNonAlloc(new Vector2(minBounds.x, minBounds.y), new Vector3(maxBounds.x, maxBounds.y), bossBodyColliders, 1 << 30);
        float closestBossBodyDistance = 0;
        bool closestBossBodyHasLineOfSight = false;
        BossBody closestBossBody = null;
        for (int i = 0; i < bossBodyCount; i++)
        {
            Collider2D collider = bossBodyColliders[i];
            if (collider)
            {
                BossBody bossBody = collider.gameObject.GetComponent<BossBody>();
                if (bossBody != null)
                {
                    // boss body must be in front of us
                    if ((hero.transform.localScale.x >= 0 && bossBody.transform.position.x >= hero.transform.position.x) || (hero.transform.localScale.x < 0 && bossBody.transform.position.x < hero.transform.position.x))
                    {
                        RaycastHit2D hit = Physics2D.Linecast(new Vector2(projectileSpawnPoint.x, projectileSpawnPoint.y), new Vector2(bossBody.transform.position.x, bossBody.transform.position.y), 1);
                        if (!requireLineOfSight || !hit)
                        {
                            float bossDistance = Mathf.Abs(hero.transform.position.y - bossBody.transform.position.y);
                            if (closestBossBodyDistance == 0 || bossDistance < closestBossBodyDistance || (!requireLineOfSight && !hit && !closestBossBodyHasLineOfSight))
                            {
                                closestBossBodyDistance = bossDistance;
                                closestBossBody = bossBody;
                                closestBossBodyHasLineOfSight = !hit;
                            }
                        }
                    }
                }
            }
        }
        // A hydra body is redirected to the BossBody on the hydra's head, reached through the
        // body's boss reference, so the aim goes to the head.
        if (closestBossBody != null)
        {
            // check if it's the hydra
            HydraBody hydraBody = closestBossBody.GetComponent<HydraBody>();
            if (hydraBody != null)
            {
                // return hydra head
                Hydra h = hydraBody.boss.GetComponent<Hydra>();
                closestBossBody = h.head.GetComponent<BossBody>();
            }
        }
        return closestBossBody;
    }
}
