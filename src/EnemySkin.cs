using UnityEngine;

/// <summary>
/// One kind of enemy: its type, its look (the skeleton, whose minDistance says from which distance
/// it may appear) and the race and role that damage bonuses look for.
/// </summary>
public class EnemySkin : GameClass
{
    public EnemyID enemyID;
    public Skeleton skeleton;
    public CreatureRace race;
    public CreatureRole role;

    public Skeleton GetSkeleton()
    {
        return skeleton;
    }
}
