/*
 * When in range, rolls a new perk list, shows the perk UI while moving, then stops.
 */
using UnityEngine;

public class TowerEntity : EnemyEntity
{
    public override void InRange()
    {
        GetPerkManager().CreateRandomList();
        if (GetLevelManager().IsMoving())
        {
            GetUIManager().ShowPerkUI();
        }

        Stopped();
    }
}
