/*
 * Shows one of the two offered perks on a button. When pressed, it unlocks that perk for the
 * current side unless it is already unlocked there.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerkButton : GameClass
{
    public Perk activePerk;

    public Text perkName, perkDesc;
    public Image perkIcon;

    public void PressButton()
    {
        if (!activePerk.IsUnlocked(InVillainMode()))
        {
            activePerk.Unlock(InVillainMode());
        }
    }

    public void Initialize(int number)
    {
        activePerk = GetPerkManager().GetPerk(number);

        // A null perk leaves the labels as they were.
        if (activePerk != null)
        {
            perkName.text = activePerk.perkName;
            perkDesc.text = activePerk.GetDesc();
            perkIcon.sprite = activePerk.perkIcon;
        }
    }
}
