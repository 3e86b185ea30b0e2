/*
 * Owns the main UI panels and the shared icon sprites, and switches which panel is on screen.
 * Every Show method goes through SetActivePanel, which hides the eight panels, records the new one
 * in activeUI, shows it and refreshes it. The Show method then sets the panel's starting scale and
 * calls Expand on its expandable. All notifications share confirmUI: each ShowNotification
 * overload stores its payload there and calls PrepNotificationPanel, which remembers the panel to
 * return to. ReturnFromConfirmUI maps that remembered panel back to its Show method. The chat
 * transform is shown with the core panel and hidden by most others.
 */
using UnityEngine;

public class UIManager : GameClass
{
    public CoreUI coreUI;
    public MTXUI mtxUI;
    public PerkUI perkUI;
    public VideoUI videoUI;
    public ConfirmUI confirmUI;
    public PlayerUI playerUI;
    public Transform chatUI;
    public BossKillUI bossKillUI;
    public NewsUI newsUI;
    /// <summary>
    /// Holds the panel last passed to SetActivePanel. UpdatePanels refreshes only this one.
    /// </summary>
    public UIMaster activeUI;

    public Sprite lockSprite;
    public Sprite upgradeSprite;
    public Sprite blankSprite;
    public Sprite tickSprite;
    public Sprite crossSprite;
    public Sprite goodPanel;
    public Sprite evilPanel;
    public Sprite activeLocationButton;
    public Sprite inactiveLocationButton;
    public Sprite goodButton;
    public Sprite evilButton;
    public Sprite goodShopButton;
    public Sprite evilShopButton;
    public Sprite questionMark;
    public Sprite merchantSprite;

    public Sprite gemIconSprite;
    public Sprite seasonalCurrencySprite;
    public Sprite heartSprite;
    public Sprite skullSprite;
    public Sprite coinSprite;
    public Sprite gemSprite;
    public Sprite gemBacker;
    public Sprite coinBacker;

    public CriticalText criticalText;
    public Sprite[] rankSprites;

    /// <summary>
    /// Returns null for a cost type without a case, and for Chests when no chest is active.
    /// BossPoints depends on the mode: the skull in villain mode, the heart otherwise.
    /// </summary>
    public Sprite GetCostIcon(CostsType costType)
    {
        Sprite icon = null;

        switch (costType)
        {
            case CostsType.BossPoints:
                if (InVillainMode())
                {
                    icon = skullSprite;
                }
                else
                {
                    icon = heartSprite;
                }
                break;
            case CostsType.EventTokens:
                icon = GetWeeklyEventManager().GetWeeklyEventCurrencyIcon();
                break;
            case CostsType.Gold:
                icon = coinSprite;
                break;
            case CostsType.Gems:
                icon = gemSprite;
                break;
            case CostsType.SeasonalCurrency:
                icon = seasonalCurrencySprite;
                break;
            case CostsType.Chests:
                if (GetChestManager().GetActiveChest() != null)
                {
                    icon = GetChestManager().GetActiveChest().chestIcon;
                }
                break;
        }

        return icon;
    }

    /// <summary>
    /// Reward types without a case give null, so callers must handle a missing icon.
    /// </summary>
    public Sprite GetRewardIcon(RewardType rewardType)
    {
        Sprite icon = null;

        switch (rewardType)
        {
            case RewardType.Heart:
                icon = heartSprite;
                break;
            case RewardType.Skull:
                icon = skullSprite;
                break;
            case RewardType.Gold:
                icon = coinSprite;
                break;
            case RewardType.Gem:
                icon = gemSprite;
                break;
            case RewardType.EventTokens:
                icon = GetWeeklyEventManager().GetWeeklyEventCurrencyIcon();
                break;
        }

        return icon;
    }

    /// <summary>
    /// There is no bounds check, so rankNumber must be a valid index into rankSprites.
    /// </summary>
    public Sprite GetRankSprite(int rankNumber)
    {
        return rankSprites[rankNumber];
    }

    public Sprite GetEvilPanel()
    {
        return evilPanel;
    }

    public Sprite GetGoodPanel()
    {
        return goodPanel;
    }

    public void ShowActiveQuestPanel()
    {
        if (GetQuestManager().IsQuestActive())
        {
            GetUIManager().ShowNotification(NotificationType.QuestRecap);
        }
    }

    public void ShowCredits()
    {
        GetUIManager().ShowNotification(NotificationType.Credits);
    }

    /// <summary>
    /// chatUI is not a UIMaster and is not touched here. Each Show method sets it itself.
    /// </summary>
    public void HidePanels()
    {
        coreUI.HideMainPanel();
        mtxUI.HideMainPanel();
        perkUI.HideMainPanel();
        videoUI.HideMainPanel();
        playerUI.HideMainPanel();
        confirmUI.HideMainPanel();
        bossKillUI.HideMainPanel();
        newsUI.HideMainPanel();
    }

    public void SetActivePanel(UIMaster newUI)
    {
        // Hiding everything first keeps a single panel visible. UpdatePanels runs after activeUI
        // is set, so it refreshes the new panel.
        HidePanels();

        activeUI = newUI;
        newUI.ShowMainPanel();

        UpdatePanels();
    }

    /// <summary>
    /// bossKillUI and any other panel not listed fall through to the core UI.
    /// </summary>
    public void ReturnFromConfirmUI(UIMaster lastUI)
    {
        //Return to last UI, closing the Confirm UI due to fail.
        if(lastUI == coreUI)
        {
            ShowCoreUI();
        }
        else if(lastUI == playerUI)
        {
            // Passing null keeps whatever player is already set on playerUI.
            ShowPlayerUI(null);
        }
        else if(lastUI == mtxUI)
        {
            ShowMTXUI();
        }
        else if (lastUI == perkUI)
        {
            ShowPerkUI();
        }
        else if (lastUI == videoUI)
        {
            ShowVideoUI();
        }
        else if (lastUI == newsUI)
        {
            ShowNewsPanel(true);
        }
        else
        {
            //Default return to core UI for safety.
            ShowCoreUI();
        } 
    }

    public void ShowPlayerUI(PlayerEntity player)
    {
        chatUI.gameObject.SetActive(false);

        if (player != null)
            playerUI.SetActivePlayer(player);

        SetActivePanel(playerUI);
        // Popup panels start at half scale before Expand. The core UI uses 0.99 instead.
        playerUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        playerUI.expandable.Expand();
    }

    public void ShowCoreUI()
    {
        chatUI.gameObject.SetActive(true);
        SetActivePanel(coreUI);
        coreUI.mainPanel.localScale = new Vector3(0.99f, 0.99f, 0.99f);
        coreUI.expandable.Expand();
    }

    public void ShowBossKillUI(bool fromBossKill)
    {
        chatUI.gameObject.SetActive(false);
        bossKillUI.SetFromBossKill(fromBossKill);
        SetActivePanel(bossKillUI);
        bossKillUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        bossKillUI.expandable.Expand();
    }

    public void ShowMTXUI()
    {
        chatUI.gameObject.SetActive(false);
        SetActivePanel(mtxUI);
        mtxUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        mtxUI.expandable.Expand();
        mtxUI.ShowBundlePanel(0);
    }

    /// <summary>
    /// Unlike the other popups, this one leaves the chat visibility as it was.
    /// </summary>
    public void ShowPerkUI()
    {
        SetActivePanel(perkUI);
        perkUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        perkUI.expandable.Expand();
    }

    public void ShowVideoUI()
    {
        chatUI.gameObject.SetActive(false);
        SetActivePanel(videoUI);
        videoUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        videoUI.expandable.Expand();
    }

    public void ShowNotification(NotificationType notificationType)
    {
        PrepNotificationPanel(notificationType);
    }

    /// <summary>
    /// Each overload sets only the fields it carries, so other stored fields on confirmUI keep
    /// their values from earlier notifications.
    /// </summary>
    public void ShowNotification(NotificationType notificationType, double newValue, bool newBool)
    {
        confirmUI.storedValue = newValue;
        confirmUI.storedBool = newBool;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, double newValue)
    {
        confirmUI.storedValue = newValue;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, bool newBool)
    {
        confirmUI.storedBool = newBool;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, PlayerEntity newPlayerEntity)
    {
        confirmUI.storedPlayerEntity = newPlayerEntity;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, Location newLocation)
    {
        confirmUI.storedLocation = newLocation;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, Code newCode)
    {
        confirmUI.storedCode = newCode;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, Research newResearch)
    {
        confirmUI.storedResearch = newResearch;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, Item newItem)
    {
        confirmUI.storedItem = newItem;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, Reward newReward)
    {
        confirmUI.storedReward = newReward;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, CostsType newCostType)
    {
        confirmUI.storedCostType = newCostType;
        PrepNotificationPanel(notificationType);
    }

    public void ShowNotification(NotificationType notificationType, IAPItem newIAPItem)
    {
        confirmUI.storedIAPItem = newIAPItem;
        PrepNotificationPanel(notificationType);
    }

    void PrepNotificationPanel(NotificationType notificationType)
    {
        // When a notification opens over another notification, lastUI keeps the panel from before
        // the first one. Closing therefore returns past both.
        if (activeUI != confirmUI)
        {
            confirmUI.lastUI = activeUI;
        }

        // SetActivePanel refreshes confirmUI before Initialize runs, so that refresh still sees
        // the previous notification type.
        SetActivePanel(confirmUI);

        //Sets the confirm UI to represent the notification type to show the correct panel
        confirmUI.Initialize(notificationType);
        confirmUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        confirmUI.expandable.Expand();
    }

    /// <summary>
    /// With newEvent false nothing changes, including activeUI and the chat visibility.
    /// </summary>
    public void ShowNewsPanel(bool newEvent)
    {
        //Only show news when there's new news.
        if (newEvent)
        {
            chatUI.gameObject.SetActive(false);
            SetActivePanel(newsUI);
            newsUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            newsUI.expandable.Expand();
        }
    }

    public void UpdatePanels()
    {
        activeUI.UpdatePanel();
    }
}
