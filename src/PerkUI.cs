/*
 * Fills the two perk buttons from offer slots 1 and 2 whenever the panel updates.
 */
using UnityEngine;

public class PerkUI : UIMaster
{
    public Expandable expandable;
    public PerkButton perkButton1, perkButton2;

    public override void UpdatePanel()
    {
        perkButton1.Initialize(1);
        perkButton2.Initialize(2);
    }
}
