/*
 * Shows one reusable confirmation dialog for many notification types and carries out the player's
 * choice. A caller fills the stored-data fields it needs, then calls Initialize with a
 * NotificationType. UpdatePanel turns that type into texts, icons, a cost, a currency balance and
 * a set of visible buttons and panels. The button handlers (PressYesButton, PressNoButton,
 * PressCheatbutton) switch on the same type to act, and most of them end in ReturnToGame, which
 * goes back to lastUI. Because one instance is reused for every notification, each refresh resets
 * every label, panel, icon and button it controls, so nothing from the previous notification stays
 * on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmUI : UIMaster
{
    [Header("Sayings")]
    public Transform goodPositiveSayings;
    public Transform evilPositiveSayings;
    public Transform goodNegativeSayings;
    public Transform evilNegativeSayings;

    [Header("Core")]
    public Expandable expandable;
    public UICharacterIcon characterIcon;

    [Header("Currency")]
    public Transform currencyHolder;
    public Image currencyIcon;
    public Text currencyAmount;

    [Header("CostPanel")]
    public Image costPanel;
    public Image costIcon;
    public Text costAmount;
    /// <summary>
    /// Moved by UpdateCostPanel: it is centred for Steps and Wins costs and shifted 20 units left
    /// for every other cost type.
    /// </summary>
    public RectTransform costAmountAnchor;
    public Text confirm;
    /// <summary>
    /// Repositioned by UpdateButtons depending on how many buttons are visible and whether a cost
    /// is shown.
    /// </summary>
    public RectTransform confirmAnchor;

    [Header("Buttons")]
    public Button yesButton;
    public Button noButton;
    public Button swapButton;
    public Button doubleButton;
    /// <summary>
    /// UpdateButtons moves this to the centre when Yes is the only button, and to the left when
    /// other buttons are shown.
    /// </summary>
    public RectTransform yesButtonAnchor;

    [Header("Rank Panel")]
    public Transform rankPanel;
    public Text rankDesc;

    [Header("Core Panel")]
    public Transform corePanel;
    public Text coreName;
    public Text coreDesc;
    public Text coreStat1;
    public Text coreStat2;

    [Header("Core Icon 1")]
    public UICharacterIcon coreCharacterIcon;
    public Image coreIcon;

    [Header("Core Icon 2")]
    public UICharacterIcon coreCharacterIcon2;
    public Image coreIcon2;

    [Header("Core Icon 3")]
    public UICharacterIcon coreCharacterIcon3;
    public Image coreIcon3;

    [Header("General Panel")]
    public Transform generalPanel;
    public Text generalDesc;

    [Header("Stored Data")]
    public double storedValue;
    public bool storedBool;
    public PlayerEntity storedPlayerEntity;
    public Location storedLocation;
    public Research storedResearch;
    public Reward storedReward;
    public Item storedItem;
    public Code storedCode;
    public CostsType storedCostType;
    public IAPItem storedIAPItem;

    /// <summary>
    /// Only Initialize sets this, so both the display and the button actions always follow the most
    /// recent Initialize call.
    /// </summary>
    private NotificationType notificationType;

    /// <summary>
    /// The screen ReturnToGame goes back to when no message takes over.
    /// </summary>
    public UIMaster lastUI;

    /// <summary>
    /// Entry point for showing a notification: stores the type first, because UpdatePanel and the
    /// button handlers all branch on it.
    /// </summary>
    public void Initialize(NotificationType newNotificationType)
    {
        notificationType = newNotificationType;

        UpdatePanel();
    }

    /// <summary>
    /// Acts on the current notification type. Most cases close the dialog through ReturnToGame;
    /// SpeedUpResearch, Battle, RankHistory and some failure paths instead leave the dialog open or
    /// hand off to another screen.
    /// </summary>
    public void PressYesButton()
    {
        switch (notificationType)
        {
            case NotificationType.Quest:
                // If the first active enemy is a game event, it is killed straight away, before
                // the dialog closes.
                if (GetEntityManager().GetFirstActiveEnemy().IsGameEvent())
                {
                    //KILL THE EVENT BOSS TOO, INSTANTLY
                    GetEntityManager().GetFirstActiveEnemy().SetDead();
                }

                ReturnToGame();
                break;

            // The army changes before ReturnToGame, and the distance check and the core UI button
            // refresh run afterwards, so they see the new army.
            case NotificationType.SwapArmies:
                GetGameManager().ChangeArmy();
                ReturnToGame();

                if (GetGameManager().GetDistance() == 0)
                {
                    GetEntityManager().GetPrimaryPlayer().UnlockPostChecks();
                }

                GetUIManager().coreUI.SetButtons();

                break;

            // UpdatePanel reads this entity without a null check, so the guard here only protects
            // the action.
            case NotificationType.UnlockHero:
                if (storedPlayerEntity != null)
                {
                    storedPlayerEntity.Unlock(false);
                }

                ReturnToGame();
                break;

            // Gems and Chests lead to the purchase screen, which matches the "Get More?" prompt
            // and No button that UpdatePanel shows only for those two; any other currency just
            // closes the dialog.
            case NotificationType.NotEnoughCurrency:
                if (storedCostType == CostsType.Gems || storedCostType == CostsType.Chests)
                {
                    GetUIManager().ShowMTXUI();
                }
                else
                {
                    ReturnToGame();
                }
                break;

            // Switches to the core UI and starts the battle without calling ReturnToGame, so
            // lastUI is not restored.
            case NotificationType.Battle:
                GetUIManager().ShowCoreUI();
                GetLevelManager().StartBattle();

                break;

            case NotificationType.DPSBoost:
                GetAdvertManager().ShowVidForDPSBoost();
                ReturnToGame();
                break;

            case NotificationType.GoldBoost:
                GetAdvertManager().ShowVidForGoldBoost();
                ReturnToGame();
                break;

            // No ReturnToGame here, so the dialog stays open after the research is sped up.
            case NotificationType.SpeedUpResearch:
                if (storedResearch != null)
                {
                    GetResearchManager().SpeedResearch(storedResearch);
                }

                break;

            case NotificationType.ItemInformation:
                if (storedItem != null)
                {
                    storedItem.UseItem();
                }

                ReturnToGame();

                break;

            // Opens the player screen for the stored entity instead of going back to lastUI.
            case NotificationType.RankHistory:
                GetUIManager().ShowPlayerUI(storedPlayerEntity);
                break;

            // The balance is read before ConfirmRefreshPerk runs, so the decision does not depend
            // on anything that call does to it. With fewer than 15 gems the dialog stays open. The
            // 15 must match the cost UpdatePanel shows for RefreshPerks.
            case NotificationType.RefreshPerks:
                bool canAfford = false;
                if (GetGameManager().GetGems() >= 15)
                {
                    canAfford = true;
                }

                GetPerkManager().ConfirmRefreshPerk();

                if (canAfford == true)
                {
                    ReturnToGame();
                }
                break;

            // Same pattern as RefreshPerks, with a threshold of 25 gems that must match the cost
            // shown in UpdatePanel.
            case NotificationType.RefreshItemShop:
                canAfford = false;
                if (GetGameManager().GetGems() >= 25)
                {
                    canAfford = true;
                }

                GetItemManager().ConfirmRefreshItemOfTheDay();

                if (canAfford == true)
                {
                    ReturnToGame();
                }

                break;

            // Same pattern with a threshold of 250 gems, which matches the cost shown for
            // RefreshBattleDistance.
            case NotificationType.RefreshBattleDistance:
                canAfford = false;
                if (GetGameManager().GetGems() >= 250)
                {
                    canAfford = true;
                }

                GetGameManager().ResetDistance();

                if (canAfford == true)
                {
                    ReturnToGame();
                }

                break;

            // GiveReward reports whether the reward was granted. On false the dialog stays open
            // and the reward shows its own can't-afford notification.
            case NotificationType.ClaimReward:
                if (storedReward != null)
                {
                    bool gotReward = storedReward.GiveReward();

                    if (gotReward == true)
                    {
                        ReturnToGame();
                    }
                    else
                    {
                        storedReward.ShowCantAffordNotification();
                    }
                }                

                break;

            // Covers every type without its own action, including QuestRecap, OfflineGold and all
            // the message-only types.
            default:
                ReturnToGame();
                break;
        }
    }

    /// <summary>
    /// Every notification type closes the same way on No.
    /// </summary>
    public void PressNoButton()
    {
        ReturnToGame();
    }

    /// <summary>
    /// Shared handler for the extra button. With SwapArmies it performs a paid swap; with
    /// OfflineGold it plays the gold-doubling video. For any other type it does nothing.
    /// </summary>
    public void PressCheatbutton()
    {
        if (notificationType == NotificationType.SwapArmies)
        {
            // The 50-gem check is made here; with fewer gems the NotEnoughCurrency notification is
            // shown for gems, which offers the purchase screen.
            if (GetGameManager().GetGems() >= 50)
            {
                // Then follows the same steps in the same order as the normal swap in
                // PressYesButton: close the dialog, run the distance check, refresh the core
                // buttons.
                GetGameManager().ChangeArmyCheat();
                ReturnToGame();

                if (GetGameManager().GetDistance() == 0)
                {
                    GetEntityManager().GetPrimaryPlayer().UnlockPostChecks();
                }

                GetUIManager().coreUI.SetButtons();
            }
            else
            {
                GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
            }
        }

        if (notificationType == NotificationType.OfflineGold)
        {
            // Does not call ReturnToGame, so the dialog stays until the video flow moves on.
            GetAdvertManager().ShowVidForGoldDouble();
        }
    }

    /// <summary>
    /// Returns to lastUI only when TryToShowMessage reports false. When it reports true, the return
    /// is skipped and whatever that call put up takes over.
    /// </summary>
    void ReturnToGame()
    {
        if(GetGameManager().TryToShowMessage() == false)
        {
            GetUIManager().ReturnFromConfirmUI(lastUI);
        }        
    }

    /// <summary>
    /// Rebuilds the whole dialog in three stages: the switch fills local variables for the current
    /// type; then each label, panel, button, icon and the cost panel is written from those locals;
    /// finally the button layout is set. Locals start empty or None, so any type that does not set
    /// a value gets a blank label or a hidden element.
    /// </summary>
    public override void UpdatePanel()
    {
        mainPanel.gameObject.SetActive(true);

        CostsType costType = CostsType.None;
        RewardType rewardType = RewardType.None;
        double costAmountDouble = 0;

        bool showNoButton = false;

        bool showSwapButton = false;
        bool showDoubleButton = false;

        bool showGeneralPanel = false;
        bool showCorePanel = false;
        bool showRankPanel = false;

        string coreNameString = string.Empty;
        string coreDescString = string.Empty;
        string coreStat1String = string.Empty;
        string coreStat2String = string.Empty;

        string confirmString = string.Empty;
        string generalString = string.Empty;
        string rankString = string.Empty;

        // The second and third core icons are used only by ViewIAP, so they are hidden up front
        // and re-enabled only there.
        coreIcon2.gameObject.SetActive(false);
        coreIcon3.gameObject.SetActive(false);
        coreCharacterIcon2.gameObject.SetActive(false);
        coreCharacterIcon3.gameObject.SetActive(false);

        // Button states carry over from the previous notification, so they are reset before the
        // switch changes them again.
        yesButton.interactable = true;
        doubleButton.interactable = false;

        // A null value means SetSayings falls back to the default speaker for the current mode.
        Skeleton mainSkeleton = null;

        Skeleton coreSkeleton = null;
        Sprite coreSprite = null;

        // Decides between the positive and negative saying groups in SetSayings.
        bool isBadSaying = false;

        // Kept apart from costType: currencyType picks the player balance shown in the corner,
        // while costType drives the price panel and the button layout. A type can set one without
        // the other, as OfflineGold and NotEnoughCurrency do.
        CostsType currencyType = CostsType.None;

        switch (notificationType)
        {
            #region npc sayings

            case NotificationType.BeatenByBoss:
                generalString = "You were beaten by a boss";
                showGeneralPanel = true;
                isBadSaying = true;
                break;

            #endregion

            #region with core icon

            // Shows the gold amount held in storedValue. storedBool marks gold earned while the
            // other army was active; only the offline case can offer the Double button, and only
            // when an ad is ready.
            case NotificationType.OfflineGold:
                showCorePanel = true;
                currencyType = CostsType.Gold;
                rewardType = RewardType.Gold;

                coreNameString = ConvertNumberToNiceNumber(storedValue);
                
                if(storedBool == true)
                {
                    coreDescString = "You earned this while with your other army";
                }
                else
                {
                    coreDescString = "You earned this while you were offline";

                    if (GetAdvertManager().IsAdReady() == true)
                    {
                        showDoubleButton = true;
                        confirmString = "Double?";
                        doubleButton.interactable = true;
                    }
                }
                break;

            // Needs the kill count to reach its target. Below it, Yes is disabled and the swap
            // button may appear as the paid route, but only once the core UI's "NewPlayer" button
            // value is non-zero.
            case NotificationType.SwapArmies:
                showNoButton = true;
                currencyType = CostsType.Gems;
                showCorePanel = true;

                coreNameString = "Swap Armies?";

                if (GetGameManager().GetKillCount() < GetGameManager().GetKillCountTarget())
                {
                    yesButton.interactable = false;
                    coreDescString = "Kill " + GetGameManager().GetKillCountTarget().ToString("N0") + " enemies first";

                    if(GetUIManager().coreUI.GetButton("NewPlayer") != 0)
                    {
                        showSwapButton = true;
                    }
                }
                else
                {
                    // The bonus is the swap modifier plus 0.2, shown as a percentage: for example,
                    // a modifier of 0.3 gives 0.5, so the text reads "+50%".
                    coreDescString = "+" + ((GetGameManager().GetSwapModifier() + 0.2f) * 100).ToString("N0") + "% <size=25>dps</size> both armies";
                }                

                // Outside villain mode the first player skeleton is fetched with ignoreMystical
                // set to true.
                bool ignoreMystical = false;
                if (InVillainMode() == false)
                {
                    ignoreMystical = true;
                }

                coreSkeleton = GetEntityManager().GetFirstPlayerSkeleton(ignoreMystical);
                confirmString = "Swap?";
                break;

            // storedPlayerEntity is dereferenced without a check, so it must be set before
            // Initialize for this type. The unlock cost feeds the gold price panel.
            case NotificationType.UnlockHero:
                showNoButton = true;
                currencyType = CostsType.Gold;
                showCorePanel = true;
                coreNameString = storedPlayerEntity.GetEntityName();
                costAmountDouble = storedPlayerEntity.GetUnlockCost();
                coreSkeleton = storedPlayerEntity.GetSkeleton();
                coreDescString = storedPlayerEntity.GetPlayerDesc();
                coreStat1String = storedPlayerEntity.GetPlayerCLass();
                costType = CostsType.Gold;
                confirmString = "Unlock?";

                break;

            // The icon comes from the missing currency. Only Gems and Chests get a No button and
            // "Get More?", which PressYesButton turns into the purchase screen.
            case NotificationType.NotEnoughCurrency:
                coreSprite = GetUIManager().GetCostIcon(storedCostType);
                showCorePanel = true;
                isBadSaying = true;

                switch (storedCostType)
                {
                    case CostsType.Gems:
                        showNoButton = true;
                        coreNameString = "Not enough Gems";
                        coreDescString = "You don't have enough gems, wanna get some more?";
                        confirmString = "Get More?";
                        currencyType = CostsType.Gems;
                        break;
                    case CostsType.BossPoints:
                        // Boss points are only shown as a balance in villain mode; otherwise
                        // currencyType stays None and the balance is hidden.
                        if(InVillainMode() == true)
                        {
                            currencyType = CostsType.BossPoints;
                            coreNameString = "Not enough Skulls";
                            coreDescString = "Skulls from bosses are only claimed after a battle.";
                        }
                        else
                        {
                            coreNameString = "Not enough Hearts";
                            coreDescString = "Hearts from bosses are only claimed after a battle.";
                        }
                        break;
                    case CostsType.Gold:
                        coreNameString = "Not enough Gold";
                        coreDescString = "Get more by killing your enemies.";
                        currencyType = CostsType.Gold;
                        break;
                    case CostsType.SeasonalCurrency:
                        coreNameString = "Not enough Notes";
                        coreDescString = "Get more by killing bosses.";
                        currencyType = CostsType.SeasonalCurrency;
                        break;
                    case CostsType.Chests:
                        coreNameString = "Not enough Chests";
                        coreDescString = "Get more by buying bundles or spending Love Notes.";
                        showNoButton = true;
                        confirmString = "Get More?";
                        currencyType = CostsType.Chests;
                        break;
                }
                break;

            #endregion

            #region general panel

            // Without a stored location the general text stays empty. The barracks location gets
            // its own wording, and every other location puts its name into the sentence.
            case NotificationType.ResearchActive:
                isBadSaying = true;
                showGeneralPanel = true;
                if (storedLocation != null)
                {
                    if(storedLocation.locationID == LocationID.GoodBarracks)
                    {
                        generalString = "You can only hire one soldier at a time at the barracks.";
                    }
                    else
                    {
                        generalString = "You can only research one tech at a time at the " + storedLocation.locationName + ".";
                    }
                }

                break;

            case NotificationType.Battle:
                showGeneralPanel = true;
                showNoButton = true;
                generalString = "Battle to prestige!\n\nAll gold, heroes and spells will be reset.";
                confirmString = "Battle?";
                break;

            // Shows the active quest's target skin, kill count and reward, and switches the
            // speaker to the quest giver's skin at distance 0. With no active quest no panel is
            // enabled, so only the saying remains. A quest reward of 0 means a DPS bonus; any
            // other value means gold.
            case NotificationType.Quest:
                if (GetQuestManager().IsQuestActive() == true)
                {
                    showCorePanel = true;
                    EnemySkin questSkin = GetQuestManager().GetQuestSkin();
                    coreNameString = "Your Quest";
                    coreSkeleton = questSkin.GetSkeleton();

                    if (InVillainMode() == true)
                    {
                        coreDescString = "Max, I have work for you. Kill " + GetQuestManager().GetQuestTarget() + " of these.";
                    }
                    else
                    {
                        coreDescString = "Ivan, I command you to kill " + GetQuestManager().GetQuestTarget() + " of these guys.";
                    }

                    if (GetQuestManager().GetQuestReward() == 0)
                    {
                        coreStat1String = "+15% DPS";
                    }
                    else
                    {
                        coreStat1String = "+15% gold";
                    }

                    mainSkeleton = GetEntityManager().questGiverBase.GetEnemySkinBasedOnDistance(0).GetSkeleton();
                }                

                break;

            // Same display as Quest; the two differ only in PressYesButton, where Quest also kills
            // an event boss and QuestRecap falls to the default close.
            case NotificationType.QuestRecap:
                if (GetQuestManager().IsQuestActive() == true)
                {
                    showCorePanel = true;
                    coreNameString = "Your Quest";
                    EnemySkin questSkin = GetQuestManager().GetQuestSkin();
                    coreSkeleton = questSkin.GetSkeleton();

                    if (InVillainMode() == true)
                    {
                        coreDescString = "Max, I have work for you. Kill " + GetQuestManager().GetQuestTarget() + " of these.";
                    }
                    else
                    {
                        coreDescString = "Ivan, I command you to kill " + GetQuestManager().GetQuestTarget() + " of these guys.";
                    }

                    if (GetQuestManager().GetQuestReward() == 0)
                    {
                        coreStat1String = "+15% DPS";
                    }
                    else
                    {
                        coreStat1String = "+15% gold";
                    }

                    mainSkeleton = GetEntityManager().questGiverBase.GetEnemySkinBasedOnDistance(0).GetSkeleton();
                }

                break;

            case NotificationType.DPSBoost:
                showGeneralPanel = true;
                showNoButton = true;
                generalString = "Watch a video to increase both army's DPS by +50% for 4 hours.";
                confirmString = "Watch Video?";
                break;

            // The price in gems comes from the research manager for the stored research, and the
            // text shows the time still left. With no stored research the whole case is skipped,
            // so the dialog shows nothing but the saying.
            case NotificationType.SpeedUpResearch:
                if (storedResearch != null)
                {
                    showGeneralPanel = true;
                    showNoButton = true;
                    generalString = GetGameManager().ConvertIntToTime(storedResearch.GetCurrentResearchTime(), 30, false) + " Remaining. Complete " + storedResearch.researchName + " instantly?";
                    confirmString = "Speed Up";
                    costAmountDouble = GetResearchManager().CalculateGemCost(storedResearch);
                    costType = CostsType.Gems;
                    currencyType = CostsType.Gems;
                }
               
                break;

            // The item's own icon is used, so the reward-icon fallback after the switch is not
            // needed for this type.
            case NotificationType.ItemInformation:
                if (storedItem != null)
                {
                    showCorePanel = true;
                    showNoButton = true;
                    coreNameString = storedItem.itemName;
                    coreDescString = storedItem.GetDesc();
                    confirmString = "Consume?";
                    rewardType = RewardType.Item;
                    coreSprite = storedItem.itemIcon;
                }
               
                break;

            // 25 gems, the same figure PressYesButton uses as its afford threshold for this type.
            case NotificationType.RefreshItemShop:
                showGeneralPanel = true;
                showNoButton = true;
                costAmountDouble = 25;
                costType = CostsType.Gems;
                generalString = "Refresh the shop instantly";
                confirmString = "Refresh?";
                currencyType = CostsType.Gems;
                break;

            // 250 gems, the same figure PressYesButton uses as its afford threshold for this type.
            case NotificationType.RefreshBattleDistance:
                showGeneralPanel = true;
                showNoButton = true;
                costAmountDouble = 250;
                costType = CostsType.Gems;
                generalString = "Reset your battle distance back to 300";
                confirmString = "Reset?";
                currencyType = CostsType.Gems;
                break;

            case NotificationType.GoldBoost:
                showGeneralPanel = true;
                showNoButton = true;
                generalString = "Watch a video to increase both army's gold gain by +50% for 4 hours.";
                confirmString = "Watch Video?";
                break;

            case NotificationType.RankHistory:
                showRankPanel = true;
                if (storedPlayerEntity != null)
                {
                    rankString = storedPlayerEntity.GetAllRankDescription();
                }
                break;

            case NotificationType.RankLevel:
                showGeneralPanel = true;
                isBadSaying = true;
                generalString = "Your hero must be a higher level.";
                break;

            case NotificationType.NoCodes:
                showGeneralPanel = true;
                isBadSaying = true;
                generalString = "Not a valid code, better try again.";
                break;

            case NotificationType.DuplicateCode:
                showGeneralPanel = true;
                isBadSaying = true;
                generalString = "You've already claimed this code.";
                break;

            // Gold rewards are scaled by the base gold per enemy; for example, an amount of 10
            // with 5 base gold per enemy shows 50. Other reward types show the raw amount.
            case NotificationType.ClaimCode:
                showCorePanel = true;

                if (storedCode != null)
                {
                    rewardType = storedCode.rewardType;
                    coreDescString = storedCode.cheatCode + " is a correct code!";
                    if (storedCode.rewardType == RewardType.Gold)
                    {
                        coreNameString = ConvertNumberToNiceNumber(storedCode.rewardAmount * GetGameManager().CalculateBaseGoldPerEnemy());
                    }
                    else
                    {
                        coreNameString = ConvertNumberToNiceNumber(storedCode.rewardAmount);
                    }
                }

                break;

            case NotificationType.Credits:
                showGeneralPanel = true;
                generalString = "<size=25><color=#10CDFFFF>Developed</color></size>\nJordan Vale\n\n<size=25><color=#10CDFFFF>Graphics</color></size>\nPixelfern Studio\nBrightkite Art";
                break;

            // 15 gems, the same figure PressYesButton uses as its afford threshold for this type.
            case NotificationType.RefreshPerks:
                showGeneralPanel = true;
                showNoButton = true;
                costAmountDouble = 15;
                costType = CostsType.Gems;
                generalString = "Refresh your perks.";
                confirmString = "Refresh?";
                currencyType = CostsType.Gems;
                break;

            case NotificationType.DoubleOfflineGold:
                showCorePanel = true;
                rewardType = RewardType.Gold;
                // Shows twice the last recorded offline gold amount.
                coreNameString = ConvertNumberToNiceNumber(GetGameManager().GetLastOfflineGoldAmount() * 2);
                coreDescString = "You've doubled your gold";
                currencyType = CostsType.Gold;
                break;

            // Claim and View share the display. Only Claim adds the No button, the price and the
            // purchase text, and it disables Yes when the reward can't be afforded. storedReward
            // is dereferenced without a check in both cases.
            case NotificationType.ClaimReward:
            case NotificationType.ViewReward:
                showCorePanel = true;

                 if (notificationType == NotificationType.ClaimReward)
                {
                    showNoButton = true;

                    if (storedReward.CanAfford() == false)
                    {
                        yesButton.interactable = false;
                    }

                    costType = storedReward.costType;
                    costAmountDouble = storedReward.GetCost();

                    confirmString = storedReward.GetPurchaseConfirmText();

                    // Only these six cost types get a matching balance display. Any other cost
                    // type, such as ChestCount, Steps or Wins, leaves currencyType at None.
                    switch(storedReward.costType)
                    {
                        case CostsType.BossPoints:
                            currencyType = CostsType.BossPoints;
                            break;
                        case CostsType.EventTokens:
                            currencyType = CostsType.EventTokens;
                            break;
                        case CostsType.Gold:
                            currencyType = CostsType.Gold;
                            break;
                        case CostsType.Gems:
                            currencyType = CostsType.Gems;
                            break;
                        case CostsType.SeasonalCurrency:
                            currencyType = CostsType.SeasonalCurrency;
                            break;
                        case CostsType.Chests:
                            currencyType = CostsType.Chests;
                            break;
                    }
                }

                rewardType = storedReward.rewardType;                

                // For ChestCount rewards the cost is the number of chests to open. While the
                // reward is locked and the counter has not passed that number, progress is shown;
                // for example, a cost of 10 with a counter of 4 ends in "4/10.".
                if(storedReward.costType == CostsType.ChestCount)
                {
                    Chest cachedChest = storedReward.rewardChest;

                    if (storedReward.IsUnlocked() == false)
                    {
                        if(cachedChest.ChestCounterExceeded() == true)
                        {
                            coreDescString = storedReward.GetDesc();
                        }
                        else
                        {
                            coreDescString = "Unlock Angel Aimee by opening " + storedReward.GetCost() + " chests. " + cachedChest.GetChestCounter() + "/" + storedReward.GetCost() + ".";
                        }                        
                    }
                    else
                    {
                        coreDescString = "The Angel Aimee skin has been unlocked.";
                    }
                }
                else
                {
                    coreDescString = storedReward.GetDesc();
                }

                // Item, skin and character rewards show only their name; every other reward gets
                // its amount in front of the name.
                if (rewardType == RewardType.Item || rewardType == RewardType.Skin || rewardType == RewardType.NewCharacter)
                {
                    coreNameString = storedReward.GetRewardName();
                }
                else
                {
                    coreNameString = ConvertNumberToNiceNumber(storedReward.rewardAmount) + " " + storedReward.GetRewardName();
                }

                coreSprite = ItemToShow(storedReward);
                coreSkeleton = SkeletonToShow(storedReward);

                break;

            // Reward slot 0 sets the main icon and skeleton. Slots 1 and 2 fill the second and
            // third icon pairs, and each icon appears only when its helper returns a value.
            case NotificationType.ViewIAP:
                showCorePanel = true;

                rewardType = storedIAPItem.rewards[0].rewardType;
                coreDescString = storedIAPItem.desc;
                coreNameString = storedIAPItem.title;

                if(storedIAPItem.rewards.Length > 0)
                {
                    coreSprite = ItemToShow(storedIAPItem.rewards[0]);
                    coreSkeleton = SkeletonToShow(storedIAPItem.rewards[0]);
                }

                if (storedIAPItem.rewards.Length > 1)
                {
                    Sprite pullSprite = ItemToShow(storedIAPItem.rewards[1]);
                    Skeleton pullSkeleton = SkeletonToShow(storedIAPItem.rewards[1]);

                    if (pullSprite != null)
                    {
                        coreIcon2.sprite = pullSprite;
                        coreIcon2.gameObject.SetActive(true);
                    }

                    if(pullSkeleton != null)
                    {
                        coreCharacterIcon2.SetImage(pullSkeleton);
                        coreCharacterIcon2.gameObject.SetActive(true);
                    }
                }

                if (storedIAPItem.rewards.Length > 2)
                {
                    Sprite pullSprite = ItemToShow(storedIAPItem.rewards[2]);
                    Skeleton pullSkeleton = SkeletonToShow(storedIAPItem.rewards[2]);

                    if (pullSprite != null)
                    {
                        coreIcon3.sprite = pullSprite;
                        coreIcon3.gameObject.SetActive(true);
                    }

                    if (pullSkeleton != null)
                    {
                        coreCharacterIcon3.SetImage(pullSkeleton);
                        coreCharacterIcon3.gameObject.SetActive(true);
                    }
                }

                break;

                #endregion


        }


        // With no currency type the balance holder is hidden; otherwise it shows the player's
        // current amount of that currency.
        if(currencyType == CostsType.None)
        {
            currencyHolder.gameObject.SetActive(false);
        }
        else
        {
            currencyHolder.gameObject.SetActive(true);
            currencyIcon.sprite = GetUIManager().GetCostIcon(currencyType);

            double currencyHeld = 0;           

            switch (currencyType)
            {
                case CostsType.BossPoints:
                    currencyHeld = GetGameManager().GetEarnedBossPoints();
                    break;
                case CostsType.EventTokens:
                    currencyHeld = GetWeeklyEventManager().GetWeeklyEventAmount();
                    break;
                case CostsType.Gold:
                    currencyHeld = GetGameManager().GetGold();
                    break;
                case CostsType.Gems:
                    currencyHeld = GetGameManager().GetGems();
                    break;
                case CostsType.SeasonalCurrency:
                    currencyHeld = GetGameManager().GetSeasonalCurrency();
                    break;
                case CostsType.Chests:
                    // With no active chest the balance stays at 0.
                    if (GetChestManager().GetActiveChest() != null)
                    {
                        currencyHeld = GetChestManager().GetActiveChest().GetChestAmount();
                    }
                    break;
            }

            currencyAmount.text = ConvertNumberToNiceNumber(currencyHeld);
        }

        if (coreSkeleton != null)
        {
            coreCharacterIcon.SetImage(coreSkeleton);
            coreCharacterIcon.gameObject.SetActive(true);
        }
        else
        {
            coreCharacterIcon.gameObject.SetActive(false);
        }       

        // Every label is written on every refresh, so a type that leaves a string empty clears
        // whatever the previous notification put there.
        UpdateConfirmTextEntity(coreName, coreNameString);
        UpdateConfirmTextEntity(coreDesc, coreDescString);
        UpdateConfirmTextEntity(coreStat1, coreStat1String);
        UpdateConfirmTextEntity(coreStat2, coreStat2String);
        UpdateConfirmTextEntity(confirm, confirmString);
        UpdateConfirmTextEntity(generalDesc, generalString);
        UpdateConfirmTextEntity(rankDesc, rankString);

        UpdateEntityToShow(noButton.transform, showNoButton);
        UpdateEntityToShow(doubleButton.transform, showDoubleButton);
        UpdateEntityToShow(swapButton.transform, showSwapButton);
        UpdateEntityToShow(generalPanel, showGeneralPanel);
        UpdateEntityToShow(corePanel, showCorePanel);
        UpdateEntityToShow(rankPanel, showRankPanel);

        UpdateCostPanel(costAmountDouble, costType);

        // These four types hide the speaker portrait, but SetSayings still runs and still picks a
        // saying group.
        if (notificationType == NotificationType.DuplicateCode || notificationType == NotificationType.OfflineGold || notificationType == NotificationType.DPSBoost || notificationType == NotificationType.GoldBoost)
        {
            characterIcon.gameObject.SetActive(false);
        }
        else
        {
            characterIcon.gameObject.SetActive(true);
        }

        SetSayings(mainSkeleton, isBadSaying);

        // When the case gave no explicit sprite, the icon for the reward type is used; if that is
        // null too, the core icon is hidden.
        if(coreSprite == null)
        {
            coreSprite = GetUIManager().GetRewardIcon(rewardType);
        }

        if (coreSprite == null)
        {
            coreIcon.gameObject.SetActive(false);
        }
        else
        {
            coreIcon.gameObject.SetActive(true);
            coreIcon.sprite = coreSprite;
        }

        // Called last, with the same flags used for the visibility calls above, so the layout
        // matches the buttons that are shown.
        UpdateButtons(showNoButton, showSwapButton, showDoubleButton, costType);
    }

    /// <summary>
    /// Picks the icon for a reward: the item's icon, the chest's icon, the weekly event currency
    /// icon, or the UI manager's generic icon for its reward type. The item and chest cases expect
    /// those references to be set.
    /// </summary>
    public Sprite ItemToShow(Reward rewardToCheck)
    {
        if (rewardToCheck.rewardType == RewardType.Item)
        {
            return rewardToCheck.rewardItem.itemIcon;
        }
        else if (rewardToCheck.rewardType == RewardType.Chest)
        {
            return rewardToCheck.rewardChest.chestIcon;
        }
        else if(rewardToCheck.rewardType == RewardType.EventTokens)
        {
            return GetWeeklyEventManager().GetWeeklyEventCurrencyIcon();
        }
        else
        {
            return GetUIManager().GetRewardIcon(rewardToCheck.rewardType);
        }
    }

    /// <summary>
    /// Returns a skeleton only for new-character and skin rewards; for a skin it uses the alternate
    /// skin chosen by rewardAltSkinNumber. Any other type returns null, so no character icon is
    /// shown for it.
    /// </summary>
    public Skeleton SkeletonToShow(Reward rewardToCheck)
    {
        if (rewardToCheck.rewardType == RewardType.NewCharacter)
        {
            return rewardToCheck.rewardPlayerEntity.GetSkeleton();
        }
        else if(rewardToCheck.rewardType == RewardType.Skin)
        {
            return rewardToCheck.rewardPlayerEntity.GetAltSkinByNumber(rewardToCheck.rewardAltSkinNumber).GetSkeleton();
        }

        return null;
    }

    /// <summary>
    /// Sets the speaker portrait and shows one saying group. When no skeleton is given, it uses the
    /// devil skeleton in villain mode and the genie skeleton otherwise. If that is null as well,
    /// the portrait keeps its previous image.
    /// </summary>
    void SetSayings(Skeleton mainSkeleton, bool negativeSayings)
    {
        if (mainSkeleton == null)
        {
            if (InVillainMode() == true)
            {
                mainSkeleton = GetEntityManager().devilSkeleton;
            }
            else
            {
                mainSkeleton = GetEntityManager().genieSkeleton;
            }
        }

        if (mainSkeleton != null)
        {
            characterIcon.SetImage(mainSkeleton);
        }

        // All four groups are switched off first, so only the group chosen below ends up active.
        TurnOffSayings();

        if(negativeSayings == true)
        {
            if (InVillainMode() == true)
            {
                evilNegativeSayings.gameObject.SetActive(true);
            }
            else
            {
                goodNegativeSayings.gameObject.SetActive(true);
            }
        }
        else
        {
            if (InVillainMode() == true)
            {
                evilPositiveSayings.gameObject.SetActive(true);
            }
            else
            {
                goodPositiveSayings.gameObject.SetActive(true);
            }
        }             
    }

    void TurnOffSayings()
    {
        goodPositiveSayings.gameObject.SetActive(false);
        evilPositiveSayings.gameObject.SetActive(false);
        goodNegativeSayings.gameObject.SetActive(false);
        evilNegativeSayings.gameObject.SetActive(false);
    }

    /// <summary>
    /// Yes always counts as one button. For example, SwapArmies with the swap button visible has
    /// three buttons, so Yes moves to (-185, 40); with no cost, the confirm text goes to (190,
    /// -170). UnlockHero has two buttons and a gold cost, so the confirm text sits at (125, -140).
    /// </summary>
    void UpdateButtons(bool showNoButton, bool showSwapButton, bool showDoubleButton, CostsType costType)
    {
        int buttonsToShow = 1;

        if(showNoButton == true)
        {
            buttonsToShow++;
        }

        if (showSwapButton == true)
        {
            buttonsToShow++;
        }

        if (showDoubleButton == true)
        {
            buttonsToShow++;
        }

        if (buttonsToShow == 1)
        {
            yesButtonAnchor.anchoredPosition = new Vector2(0, 40);
        }
        else
        {
            yesButtonAnchor.anchoredPosition = new Vector2(-185, 40);
        }

        if (costType == CostsType.None)
        {
            if (buttonsToShow >= 3)
            {
                confirmAnchor.anchoredPosition = new Vector2(190, -170);
            }
            else
            {
                confirmAnchor.anchoredPosition = new Vector2(125, -170);
            }
        }
        else
        {
            confirmAnchor.anchoredPosition = new Vector2(125, -140);
        }
    }

    void UpdateEntityToShow(Transform entityToShow, bool show)
    {
       entityToShow.gameObject.SetActive(show);
    }

    /// <summary>
    /// Both branches assign the text, so an empty string clears the label instead of leaving old
    /// text in place.
    /// </summary>
    void UpdateConfirmTextEntity(Text textEntity, string textToShow)
    {
        if (textToShow != string.Empty)
        {
            textEntity.text = textToShow;
        }
        else
        {
            textEntity.text = string.Empty;
        }
    }

    /// <summary>
    /// With no cost type the panel is hidden. Otherwise, a gem cost gets the gem backing and any
    /// other cost gets the coin backing. Steps and Wins add a unit after the formatted number and
    /// are centred. The steps unit text is fetched using the amount cast to int.
    /// </summary>
    void UpdateCostPanel(double costAmountDouble, CostsType costType)
    {
        if (costType == CostsType.None)
        {
            costPanel.gameObject.SetActive(false);
        }
        else
        {
            string finalString = ConvertNumberToNiceNumber(costAmountDouble);
            costPanel.gameObject.SetActive(true);

            if(costType == CostsType.Gems)
            {
                costPanel.sprite = GetUIManager().gemBacker;                
            }
            else
            {
                costPanel.sprite = GetUIManager().coinBacker;
            }
                        
            switch (costType)
            {
                case CostsType.Steps:
                    finalString = ConvertNumberToNiceNumber(costAmountDouble) + " <size=20>" + GetGameManager().GetStepsText((int)costAmountDouble) + "</size>";
                    costAmountAnchor.anchoredPosition = new Vector2(0, 0);
                    break;
                case CostsType.Wins:
                    finalString = ConvertNumberToNiceNumber(costAmountDouble) + " <size=20>battles</size>";
                    costAmountAnchor.anchoredPosition = new Vector2(0, 0);
                    break;
                default:
                    costAmountAnchor.anchoredPosition = new Vector2(-20, 0);
                    break;
            }

            // If the UI manager has no icon for this cost type, the icon is hidden rather than
            // showing a stale sprite.
            Sprite cachedIcon = GetUIManager().GetCostIcon(costType);
            if (cachedIcon != null)
            {
                costIcon.sprite = cachedIcon;
                costIcon.gameObject.SetActive(true);
            }
            else
            {
                costIcon.gameObject.SetActive(false);
            }

            costAmount.text = finalString;
        }
    }
}
