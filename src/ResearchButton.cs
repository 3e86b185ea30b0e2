/*
 * Drives one research panel. Initialize picks the research for a page, UpdateButton fills every
 * label, icon and holder from that research's state, and UpdateResearchTime refreshes only the
 * time text, so it can also be called on its own. PressButton acts on the same research: it either
 * asks to speed up a running timer or unlocks or upgrades the research, and then refreshes the
 * core UI. The activeResearch field is the shared state, and while it is null the update methods
 * change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchButton : GameClass
{
    public Research activeResearch;
    public Text researchName;
    public Text researchCost;
    public Text researchDesc;
    public Text researchNext;
    public Text researchLevel;
    public Text researchSideText;
    public Text researchTime;
    public Text researchTimeTitle;
    public Text researchText;
    public Text researchSpeedCost;
    public Image icon;
    public UICharacterIcon characterIcon;
    public Transform coinHolder;
    public Transform gemHolder;
    public Transform skullHolder;
    public Transform heartHolder;
    public Transform researchTimeHolder;
    public Transform researchTextHolder;
    public Button upgradeButton;
    public Transform speedPanel;
    /// <summary>
    /// Set by Initialize for each page; true shows the level as "Lvl next/max", false shows only
    /// the current level in brackets.
    /// </summary>
    bool showLevel;

    /// <summary>
    /// Refreshes the core panel afterwards even when no research is set, so the display catches up
    /// with whatever Unlock or Upgrade changed.
    /// </summary>
    public void PressButton()
    {
        if (activeResearch != null)
        {
            // A timed research that is running can't be upgraded again, so the press offers a
            // speed-up instead; instant research skips this check and goes straight to unlock or
            // upgrade.
            if ((!activeResearch.DoesResearchInstantly()) && activeResearch.IsResearching())
            {
                GetUIManager().ShowNotification(NotificationType.SpeedUpResearch, activeResearch);
            }
            else
            {
                if (activeResearch.IsUnlocked())
                {
                    // At max level the press does nothing apart from the refresh below.
                    if (activeResearch.IsMaxLevel() == false)
                    {
                        activeResearch.Upgrade();
                    }
                }
                else
                {
                    activeResearch.Unlock();
                }
            }
        }
        GetUIManager().coreUI.UpdatePanel();
    }

    /// <summary>
    /// Picks the number for the time label: the cool-down for instant research, N/A at max level,
    /// otherwise the remaining time, or the full duration when no timer is running.
    /// </summary>
    public void UpdateResearchTime()
    {
        if (activeResearch != null && researchTime != null)
        {
            if (activeResearch.DoesResearchInstantly())
            {
                researchTime.text = GetGameManager().ConvertIntToTime(activeResearch.coolDown, 20);
            }
            else if (activeResearch.IsMaxLevel())
            {
                researchTime.text = "N/A";
            }
            else
            {
                // A timer of zero or less means nothing is under way, so the label shows how long
                // the next level would take; for example, a remaining time of 0 with a total of
                // 600 passes 600 to ConvertIntToTime.
                if (activeResearch.GetCurrentResearchTime() <= 0)
                {
                    researchTime.text = GetGameManager().ConvertIntToTime(activeResearch.GetResearchTotalTime(), 20);
                }
                else
                {
                    researchTime.text = GetGameManager().ConvertIntToTime(activeResearch.GetCurrentResearchTime(), 20);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the panel in a fixed order: text, currency holders, button sprite, then the
    /// researching-state overrides. The later blocks rely on this order to hide things the earlier
    /// ones just showed.
    /// </summary>
    public void UpdateButton()
    {
        if (activeResearch != null)
        {
            if (showLevel)
            {
                researchName.text = activeResearch.GetName();
                // GetLevel is shown plus one, as the level being worked toward, so a level of 2
                // with a maximum of 10 reads "Lvl 3/10".
                researchLevel.text = "<size=25>Lvl </size>" + (activeResearch.GetLevel() + 1) + "/" + activeResearch.GetMaxLevel();
            }
            else
            {
                researchName.text = activeResearch.GetName();
                // N0 adds group separators and no decimals, so level 1234 shows as (1,234) in an
                // English culture.
                researchLevel.text = "(" + activeResearch.GetLevel().ToString("N0") + ")";
            }
            // Skull and heart holders are only touched for boss-point research; otherwise they
            // keep whatever state they had before.
            if (activeResearch.costBossPoints)
            {
                if (InVillainMode())
                {
                    if (skullHolder != null)
                    {
                        skullHolder.gameObject.SetActive(true);
                    }
                    if (heartHolder != null)
                    {
                        heartHolder.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (skullHolder != null)
                    {
                        skullHolder.gameObject.SetActive(false);
                    }
                    if (heartHolder != null)
                    {
                        heartHolder.gameObject.SetActive(true);
                    }
                }
            }
            // Coin and gem holders are switched only when the coin holder is assigned, and exactly
            // one of the two is left visible here.
            if (coinHolder != null)
            {
                if (activeResearch.costsGems)
                {
                    gemHolder.gameObject.SetActive(true);
                    coinHolder.gameObject.SetActive(false);
                }
                else
                {
                    coinHolder.gameObject.SetActive(true);
                    gemHolder.gameObject.SetActive(false);
                }
            }
            researchDesc.text = activeResearch.GetDesc();
            if (researchNext != null)
            {
                researchNext.text = activeResearch.GetNext();
            }
            if (researchSideText != null)
            {
                if (activeResearch.bonusType == BonusType.BothArmies)
                {
                    researchSideText.text = "Both";
                }
                else if (activeResearch.bonusType == BonusType.GoodArmy)
                {
                    researchSideText.text = "Good";
                }
                else if (activeResearch.bonusType == BonusType.EvilArmy)
                {
                    researchSideText.text = "Evil";
                }
            }
            // At max level the button is disabled and shows a tick; otherwise the cost is shown
            // with a leading minus, as an amount to be spent.
            if (activeResearch.IsMaxLevel())
            {
                upgradeButton.interactable = false;
                upgradeButton.image.sprite = GetUIManager().tickSprite;
                researchCost.text = "N/A";
            }
            else
            {
                researchCost.text = "-" + ConvertNumberToNiceNumber(activeResearch.GetCost());
                upgradeButton.interactable = true;
                // While a timed research runs, the button shows a blank sprite but stays
                // interactable, because pressing it then opens the speed-up notification.
                if (activeResearch.IsResearching() && !activeResearch.DoesResearchInstantly())
                {
                    upgradeButton.image.sprite = GetUIManager().blankSprite;
                }
                else
                {
                    if (activeResearch.IsUnlocked())
                    {
                        upgradeButton.image.sprite = GetUIManager().upgradeSprite;
                    }
                    else
                    {
                        upgradeButton.image.sprite = GetUIManager().lockSprite;
                    }
                }
            }
            // The time holder and the cost are made visible on every call and hidden again below
            // where the mode needs it. Without this reset, a panel reused for another page could
            // keep them hidden.
            if (researchTimeHolder != null)
            {
                researchTimeHolder.gameObject.SetActive(true);
            }
            researchCost.gameObject.SetActive(true);
            if (!activeResearch.DoesResearchInstantly())
            {
                // While a research runs, the panel shows the speed-up gem cost and a status word
                // but no price, and it hides the coin and gem holders that were set above.
                if (activeResearch.IsResearching())
                {
                    if (speedPanel != null)
                    {
                        speedPanel.gameObject.SetActive(true);
                        researchSpeedCost.text = "-" + GetResearchManager().CalculateGemCost(activeResearch).ToString("N0");
                    }
                    if (researchTextHolder != null)
                    {
                        researchTextHolder.gameObject.SetActive(true);
                        // The status word depends on the location first and then on the research:
                        // Hiring at the barracks, Capturing for the pit gold mine research, and
                        // Researching elsewhere.
                        if (GetLocation().locationID == LocationID.GoodBarracks)
                        {
                            researchText.text = "Hiring...";
                        }
                        else if (activeResearch.researchID == ResearchID.EvilPitsMineGold)
                        {
                            researchText.text = "Capturing...";
                        }
                        else
                        {
                            researchText.text = "Researching...";
                        }
                    }
                    if (coinHolder != null)
                    {
                        coinHolder.gameObject.SetActive(false);
                    }
                    if (gemHolder != null)
                    {
                        gemHolder.gameObject.SetActive(false);
                    }
                    researchCost.gameObject.SetActive(false);
                }
                else
                {
                    if (speedPanel != null)
                    {
                        speedPanel.gameObject.SetActive(false);
                    }
                    if (researchTextHolder != null)
                    {
                        researchTextHolder.gameObject.SetActive(false);
                    }
                }
                if (researchTimeTitle != null)
                {
                    researchTimeTitle.text = "Time";
                }
            }
            else
            {
                if (speedPanel != null)
                {
                    speedPanel.gameObject.SetActive(false);
                }
                // Instant research with no cool-down has no time to show, so the whole time block
                // is hidden.
                if (activeResearch.coolDown == 0)
                {
                    if (researchTimeHolder != null)
                    {
                        researchTimeHolder.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (researchTimeTitle != null)
                    {
                        researchTimeTitle.text = "Cool down";
                    }
                    if (researchTextHolder != null)
                    {
                        researchTextHolder.gameObject.SetActive(false);
                    }
                }
            }
            // Runs last so the time text matches the mode chosen above.
            UpdateResearchTime();
        }
    }

    /// <summary>
    /// Loads the research for the given page number from the research manager and shows it, or
    /// hides the whole button when that page has no research.
    /// </summary>
    public void Initialize(int number, bool newShowLevel)
    {
        showLevel = newShowLevel;
        activeResearch = GetResearchManager().GetActiveResearchByOrder(number);
        bool hasCharacter = false;
        if (activeResearch != null)
        {
            if (activeResearch.researchID == ResearchID.EvilPitsMineGold)
            {
                // This research always uses the bracketed level form, whatever the caller passed.
                showLevel = false;
            }
            // A research with a skeleton shows the character icon and hides the sprite icon; a
            // research without one does the opposite.
            if (activeResearch.skeleton != null)
            {
                hasCharacter = true;
            }
            gameObject.SetActive(true);
            if (characterIcon != null)
            {
                characterIcon.SetImage(activeResearch.skeleton);
                if (hasCharacter)
                {
                    characterIcon.gameObject.SetActive(true);
                }
                else
                {
                    characterIcon.gameObject.SetActive(false);
                }
            }
            if (icon != null)
            {
                icon.sprite = activeResearch.GetIcon();
                if (hasCharacter)
                {
                    icon.gameObject.SetActive(false);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                }
            }
            // Fills the panel only after the object is active and the icons are set.
            UpdateButton();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
