using UnityEngine;

public class EnemySkin : GameClass
{
    public EnemyID enemyID;
    public Skeleton skeleton;

    public Skeleton GetSkeleton()
    {
        return skeleton;
    }
}
