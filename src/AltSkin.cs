/*
 * Holds an alternate skin's name, description, skeleton and damage bonus, and formats the bonus
 * for display: 15 gives "+15% DPS".
 */
using UnityEngine;
public class AltSkin : GameClass
{
    public string altSkinName;
    public string altSkinDesc;

    public float bonusDamage;

    public Skeleton skeleton;

    public Skeleton GetSkeleton()
    {
        return skeleton;
    }

    public float GetAltDamageBonus()
    {
        return bonusDamage;
    }

    public string GetAltBonusDesc()
    {
        return "+" + bonusDamage + "% DPS";
    }

}
