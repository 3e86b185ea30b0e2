using UnityEngine;

/// <summary>
/// Shared by heroes, mascots and enemies: name, skeleton, side, weapon and creature kind.
/// </summary>
public class GameEntity : GameClass
{
    public string entityName;
    public Skeleton skeleton;
    public bool evil;
    public WeaponType weaponType;
    public Animator animator;

    public CreatureRace race;
    public CreatureGender gender;
    public CreatureClass creatureClass;
    public CreatureRole role;

    public Skeleton GetSkeleton()
    {
        return skeleton;
    }

    public bool IsEvil()
    {
        return evil;
    }

    public virtual void Moving()
    {
    }

    public virtual string GetEntityName()
    {
        return entityName;
    }
}
