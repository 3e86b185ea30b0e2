using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bomb that flies across the main location, like the flying coin. Tapped, it blows up on every
/// enemy in play: ten seconds of the army's damage, with the main hero's tap as one hit a second.
/// </summary>
public class FlyingBomb : GameClass
{
    private float travelled;

    const float speed = 1.5f;
    const float flightLength = 10f;

    void Update()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
        travelled += speed * Time.deltaTime;
        if (travelled >= flightLength)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The list is copied first, because a kill removes the enemy from it.
    /// </summary>
    public void OnMouseDown()
    {
        double damage = (GetEntityManager().GetTotalDPS(InVillainMode()) + GetEntityManager().GetPrimaryPlayer().GetDamage()) * 10;
        List<EnemyEntity> enemies = new List<EnemyEntity>(GetEntityManager().activeEnemies);
        for (int i = 0; i < enemies.Count; i++)
        {
            enemies[i].DamageEntity(damage, false);
        }
        Destroy(gameObject);
    }
}
