using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One hero row of HeroUI, bound to the active hero at the given order. It shows the hero's name,
/// level and the gold for its next level (or its unlock), and marks a rank that can be bought in
/// the hero panel.
/// </summary>
public class UpgradeButton : GameClass
{
    private PlayerEntity activePlayer;

    public Text heroName;
    public Text heroLevel;
    public Text heroCost;
    public Text rankUp;
    public UICharacterIcon characterIcon;

    /// <summary>
    /// With no hero at that order the whole row is hidden.
    /// </summary>
    public void Initialize(int order)
    {
        activePlayer = GetEntityManager().GetPlayerEntityByOrder(order);

        if (activePlayer != null)
        {
            gameObject.SetActive(true);
            characterIcon.SetImage(activePlayer.GetSkeleton());
            UpdateButton();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void UpdateButton()
    {
        if (activePlayer != null)
        {
            heroName.text = activePlayer.GetEntityName();

            // Levels are saved zero based, so a saved 0 reads "Lvl 1".
            if (activePlayer.IsUnlocked())
            {
                heroLevel.text = "Lvl " + (activePlayer.GetLevel() + 1);
            }
            else
            {
                heroLevel.text = "Locked";
            }

            UpdateText();
        }
    }

    /// <summary>
    /// Runs on every currency change, since whether a rank can be bought depends on the gold held.
    /// </summary>
    public void UpdateText()
    {
        if (activePlayer != null)
        {
            heroCost.text = "-" + ConvertNumberToNiceNumber(activePlayer.GetCost());
            rankUp.gameObject.SetActive(activePlayer.IsUnlocked() && activePlayer.CanRankUp());
        }
    }

    /// <summary>
    /// An unlocked hero goes up a level for gold, or the shortage is shown; a locked one asks first
    /// with the UnlockHero dialog, whose Yes unlocks it for gold.
    /// </summary>
    public void PressButton()
    {
        if (activePlayer != null)
        {
            if (activePlayer.IsUnlocked())
            {
                if (GetGameManager().GetGold() >= activePlayer.GetUpgradeCost())
                {
                    activePlayer.Upgrade();
                    GetUIManager().coreUI.UpdatePanel();
                }
                else
                {
                    GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gold);
                }
            }
            else
            {
                GetUIManager().ShowNotification(NotificationType.UnlockHero, activePlayer);
            }
        }
    }

    /// <summary>
    /// The portrait opens the hero panel for this hero.
    /// </summary>
    public void PressPortrait()
    {
        if (activePlayer != null)
        {
            GetUIManager().ShowPlayerUI(activePlayer);
        }
    }
}
