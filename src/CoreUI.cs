/*
 * Drives the main game HUD. It shows currencies, distance, DPS, quest and kill progress, boss
 * status and spell cooldowns, and it decides which tab and which location-specific group of menu
 * buttons is visible. UpdatePanel is the central refresh: it runs the button, quest, boost,
 * kill-count, currency and spell updates and redraws the active tab, while SwitchTab changes
 * activeTab, hides the other tabs and then calls UpdatePanel. OnEnable starts two self-restarting
 * coroutines, one refreshing distance about every second and one checking button unlocks about
 * every tenth of a second. Each button's unlock progress is a saved number per button name: 0 is
 * the starting state, 1 makes the button pulse and 2 stops the pulse. Currency text also refreshes
 * through the game manager's updateCurrency event.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fields are scene references set in the inspector. The methods use them directly, so every
/// referenced object must be assigned before OnEnable and UpdatePanel run.
/// </summary>
public class CoreUI : UIMaster
{
    public Expandable expandable;

    public Text killCountTarget;

    public Text distanceText;

    public Text pageNumberText;

    public Text gemAmountText;

    public Text coinAmountText;

    public Text eventAmountText;

    public Text seasonalAmountText;

    public Text bossPointAmountText;

    public Text tabTitle;

    public Image mainButton;

    public Image swapButton;

    public Image eventButton;

    public Text mainMessage;

    public HeroUI heroUI;

    public ResearchUI researchUI;

    public TravelUI travelUI;

    public GemUI gemUI;

    public OptionsUI optionsUI;

    public HomeUI homeUI;

    public ItemUI itemUI;

    public AchievementsUI achievementsUI;

    public UnlockCharacterUI unlockCharacterUI;

    public CheatUI cheatUI;

    public BattleUI battleUI;

    public MineClaimUI mineClaimUI;

    public PrestigeUI prestigeUI;

    public ShopUI shopUI;

    public CodeUI codeUI;

    public EventUI eventUI;

    public EventInAppUI eventInAppUI;

    public SeasonalUI seasonalUI;

    public ChestUI chestUI;

    /// <summary>
    /// This is the tab currently shown, and SwitchTab is the only method here that assigns it.
    /// UpdatePanel, ChangePageNumber, SetButtons and UpdateTime all call into it, so it must be set
    /// before any of them runs.
    /// </summary>
    public UITab activeTab;

    public Button spell1;

    public Button spell2;

    public Button spell3;

    public Image spell1Image;

    public Image spell2Image;

    public Image spell3Image;

    public Text spell1Cooldown;

    public Text spell2Cooldown;

    public Text spell3Cooldown;

    public Transform skullDistanceHolder;

    public Transform heartDistanceHolder;

    /// <summary>
    /// Hidden whenever the active tab's hideMovePanel flag is set, and shown otherwise; see
    /// SwitchTab.
    /// </summary>
    public Transform movePanel;

    public Transform persistantMenuButtons;

    public Transform coreMenuButtons;

    public Transform labMenuButtons;

    public Transform barracksMenuButtons;

    public Transform prisonMenuButtons;

    public Transform homeMenuButtons;

    public Transform cheatMenuButtons;

    public Transform battleMenuButtons;

    public Transform cursesMenuButtons;

    public Transform mineMenuButtons;

    /// <summary>
    /// This is an Image rather than a Transform because UpdatePanel swaps its sprite between the
    /// good and evil shop buttons.
    /// </summary>
    public Image shopMenuButtons;

    public Transform eventMenuButtons;

    public Transform seasonalMenuButtons;

    public Image weeklyEventButton;

    /// <summary>
    /// Parent of the tab panels. HideTabs hides it only when no tab is passed to be kept.
    /// </summary>
    public Transform main;

    /// <summary>
    /// Hidden for the whole of boss mode by both UpdateMenuButtons and UpdatePanel.
    /// </summary>
    public Transform top;

    /// <summary>
    /// Shown only during a boss fight. ShowBossPanel scales it to zero so that bossExpandable can
    /// grow it back.
    /// </summary>
    public Transform boss;

    public Expandable bossExpandable;

    public Text bossName;

    public Text bossTime;

    public ProgressBar bossHealth;

    public UICharacterIcon bossIcon;

    public Text mode;

    public Expandable gemExpandable;

    public Expandable bossPointExpandable;

    public Expandable goldExpandable;

    public Expandable spellButtonExpand;

    public Expandable swapButtonExpand;

    public Expandable achieveButtonExpand;

    public Expandable powersButtonExpand;

    public Expandable travelButtonExpand;

    public Image gemButton;

    public Transform swapHolder;

    public Transform swapText;

    public Transform goodSpell;

    public Transform evilSpell;

    public Expandable gemButtonExpandable;

    public RectTransform questPanel;

    public UICharacterIcon questIcon;

    public Text questTarget;

    public Text dpsText;

    public Text dpsBoostTime;

    public Text goldBoostTime;

    public Button dpsBoostButton;

    public Button goldBoostButton;

    public Expandable dpsBoostExpand;

    public Expandable goldBoostExpand;

    public Button itemButton;

    public Expandable itemExpand;

    /// <summary>
    /// UpdateQuestPanel sets its x position from a base plus shifts, and UpdateKillCount decides
    /// whether it is visible.
    /// </summary>
    public RectTransform swapArmy;

    public Transform seasonalButton;

    public RectTransform eventButtonAnchor;

    public RectTransform mtxPanelButton;

    /// <summary>
    /// UpdateButtons moves this holder to y -20 when the gem row is hidden and to y -65 when the
    /// gem row is shown.
    /// </summary>
    public RectTransform bossPointholder;

    public RectTransform gemHolder;

    public void UpdateDPSText(double amount)
    {
        dpsText.text = ConvertNumberToNiceNumber(amount) + " DPS";
    }

    /// <summary>
    /// Shows quest progress as current over target; for example, a current of 3 and a target of 10
    /// reads "3/10".
    /// </summary>
    public void UpdateQuestTarget()
    {
        questTarget.text = GetQuestManager().GetQuestCurrent() + "/" + GetQuestManager().GetQuestTarget();
    }

    /// <summary>
    /// Formats the remaining DPS boost time through ConvertIntToTime, using the same arguments as
    /// the gold boost timer below.
    /// </summary>
    public void UpdateDPSBoostTime()
    {
        dpsBoostTime.text = GetGameManager().ConvertIntToTime(GetAdvertManager().GetDPSBoostTime(), 20, false);
    }

    public void UpdateGoldBoostTime()
    {
        goldBoostTime.text = GetGameManager().ConvertIntToTime(GetAdvertManager().GetGoldBoostTime(), 20, false);
    }

    /// <summary>
    /// Lays out a row made of the quest panel, the army swap button, the event button and the shop
    /// button. Each element is first set to an absolute position and then shifted left by 100 for
    /// each extra button shown, so repeated calls do not drift. For example, with a quest shown, a
    /// NewPlayer state other than 0, and both events and seasonal content available at a main
    /// location: the quest panel goes 245→145→45, swapArmy goes 145→45→-55, the event anchor goes
    /// 245→145, and the shop button stays at 345.
    /// </summary>
    public void UpdateQuestPanel()
    {
        UpdateQuestTarget();
        // The quest panel appears only when a quest is active and the player is at a main
        // location. swapArmy starts at x 145 beside the panel when it is shown, and at 245
        // otherwise.
        if (GetQuestManager().IsQuestActive())
        {
            if (IsMainLocation())
            {
                questIcon.SetImage(GetQuestManager().GetQuestSkeleton());
                questPanel.gameObject.SetActive(true);
                swapArmy.anchoredPosition = new Vector2(145f, 650f);
            }
            else
            {
                questPanel.gameObject.SetActive(false);
                swapArmy.anchoredPosition = new Vector2(245f, 650f);
            }
        }
        else
        {
            questPanel.gameObject.SetActive(false);
            swapArmy.anchoredPosition = new Vector2(245f, 650f);
        }
        // While NewPlayer is still 0, the quest panel and swapArmy move 100 to the right. This
        // matches UpdateButtons, which hides the gem button in that state; for example, swapArmy
        // at 145 ends at 245.
        float swapArmyShift = 0f;
        if (GetButton("NewPlayer") == 0)
        {
            swapArmyShift = 100f;
            questPanel.anchoredPosition = new Vector2(345f, 655f);
        }
        else
        {
            questPanel.anchoredPosition = new Vector2(245f, 655f);
        }
        // These two anchors are reset to fixed bases on every call, like the quest panel and
        // swapArmy above, so the subtractions below never build up.
        mtxPanelButton.anchoredPosition = new Vector2(345f, 655f);
        eventButtonAnchor.anchoredPosition = new Vector2(245f, 655f);
        swapArmy.anchoredPosition += new Vector2(swapArmyShift, 0f);
        if (IsMainLocation())
        {
            dpsText.gameObject.SetActive(true);
        }
        else
        {
            dpsText.gameObject.SetActive(false);
        }
        // The event button appears only at GoodMain or EvilMain when events are playable. It takes
        // a 100-wide slot, pushing the quest panel and swapArmy left.
        if (GetGameManager().CanPlayerPlayEvents() & (GetLocation().locationID == LocationID.EvilMain | GetLocation().locationID == LocationID.GoodMain))
        {
            questPanel.anchoredPosition -= new Vector2(100f, 0f);
            swapArmy.anchoredPosition -= new Vector2(100f, 0f);
            eventButtonAnchor.gameObject.SetActive(true);
        }
        else
        {
            eventButtonAnchor.gameObject.SetActive(false);
        }
        // The seasonal button takes one more slot, so the event button also moves left by 100
        // along with the quest panel and swapArmy.
        if (GetGameManager().CanPlayerPlaySeasonalEvent() & (GetLocation().locationID == LocationID.EvilMain | GetLocation().locationID == LocationID.GoodMain))
        {
            questPanel.anchoredPosition -= new Vector2(100f, 0f);
            swapArmy.anchoredPosition -= new Vector2(100f, 0f);
            eventButtonAnchor.anchoredPosition -= new Vector2(100f, 0f);
            seasonalButton.gameObject.SetActive(true);
        }
        else
        {
            seasonalButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs CheckButtons about every 0.1 seconds by starting a fresh copy of itself after each
    /// pass. OnEnable starts the chain.
    /// </summary>
    private IEnumerator CheckButtonsIEnumerator()
    {
        yield return new WaitForSeconds(0.1f);
        CheckButtons();
        StartCoroutine(CheckButtonsIEnumerator());
    }

    /// <summary>
    /// Reads a button's saved state under the name with "Button" appended; for example, "Spell"
    /// reads the key "SpellButton".
    /// </summary>
    public int GetButton(string buttonName)
    {
        return GetSaveManager().GetSaveData(buttonName + "Button");
    }

    /// <summary>
    /// Writes state 1 directly, which makes UpdateButtons pulse the travel button. Unlike the other
    /// buttons, travel is not moved up from 0 by CheckButtons.
    /// </summary>
    public void SetTravelButtonToFlash()
    {
        GetSaveManager().SaveData("TravelButton", 1);
    }

    /// <summary>
    /// Moves a button only from state 1 to state 2, which stops its pulse. States 0 and 2 are left
    /// alone, so acknowledging a locked button cannot skip its unlock. The buttons are redrawn only
    /// when the state actually changed.
    /// </summary>
    public void AdvanceButtons(string buttonName)
    {
        if (GetButton(buttonName) == 1)
        {
            GetSaveManager().SaveData(buttonName + "Button", 2);
            UpdateButtons();
        }
    }

    /// <summary>
    /// Moves each button from 0 to 1 once its condition holds, and only ever writes 1 over a 0, so
    /// states never go down here. The thresholds are: spell at more than 100 gold, powers after any
    /// completed achievement, gold boost at distance 150, item at distance 200, and DPS boost at
    /// distance 250.
    /// </summary>
    public void CheckButtons()
    {
        if (GetButton("Spell") == 0 && GetGameManager().GetGold() > 100.0)
        {
            GetSaveManager().SaveData("SpellButton", 1);
        }
        if (GetButton("Powers") == 0 && GetAchievementManager().GetNumberOfCompletedAchievements() > 0)
        {
            GetSaveManager().SaveData("PowersButton", 1);
        }
        if (GetButton("DPSBoost") == 0 && GetGameManager().GetDistance() >= 250.0)
        {
            GetSaveManager().SaveData("DPSBoostButton", 1);
        }
        if (GetButton("GoldBoost") == 0 && GetGameManager().GetDistance() >= 150.0)
        {
            GetSaveManager().SaveData("GoldBoostButton", 1);
        }
        // Item also unlocks at any distance once the prestige level is above 0.
        if (GetButton("Item") == 0 && (GetGameManager().GetDistance() >= 200.0 | GetGameManager().GetPrestigelevel() > 0))
        {
            GetSaveManager().SaveData("ItemButton", 1);
        }
        // NewPlayer unlocks only after the Powers state is above 0, so the gem button always
        // follows the powers button.
        if (GetButton("NewPlayer") == 0 && GetButton("Powers") > 0)
        {
            GetSaveManager().SaveData("NewPlayerButton", 1);
        }
        // UpdateButtons runs on every pass, not only when a state changed. This keeps visibility
        // and pulses in step with location, kill count and unclaimed achievements within about 0.1
        // seconds.
        UpdateButtons();
    }

    /// <summary>
    /// Turns each saved state into visibility and pulsing. For DPS boost, gold boost, item,
    /// NewPlayer and powers, state 0 hides the button. A value of 2 stops the pulse, and any other
    /// nonzero value starts it.
    /// </summary>
    public void UpdateButtons()
    {
        // Spell state 0 leaves the spell pulse as it was. Only state 2 stops the pulse, and any
        // other value starts it.
        if (GetButton("Spell") == 0)
        {
        }
        else if (GetButton("Spell") == 2)
        {
            spellButtonExpand.StopConstantExpand();
        }
        else
        {
            spellButtonExpand.StartConstantExpand();
        }
        if (GetButton("DPSBoost") == 0)
        {
            dpsBoostButton.gameObject.SetActive(false);
        }
        else
        {
            // Even after unlocking, the boost and item buttons appear only at main locations.
            if (IsMainLocation())
            {
                dpsBoostButton.gameObject.SetActive(true);
            }
            else
            {
                dpsBoostButton.gameObject.SetActive(false);
            }
            if (GetButton("DPSBoost") == 2)
            {
                dpsBoostExpand.StopConstantExpand();
            }
            else
            {
                dpsBoostExpand.StartConstantExpand();
            }
        }
        if (GetButton("GoldBoost") == 0)
        {
            goldBoostButton.gameObject.SetActive(false);
        }
        else
        {
            if (IsMainLocation())
            {
                goldBoostButton.gameObject.SetActive(true);
            }
            else
            {
                goldBoostButton.gameObject.SetActive(false);
            }
            if (GetButton("GoldBoost") == 2)
            {
                goldBoostExpand.StopConstantExpand();
            }
            else
            {
                goldBoostExpand.StartConstantExpand();
            }
        }
        if (GetButton("Item") == 0)
        {
            itemButton.gameObject.SetActive(false);
        }
        else
        {
            if (IsMainLocation())
            {
                itemButton.gameObject.SetActive(true);
            }
            else
            {
                itemButton.gameObject.SetActive(false);
            }
            if (GetButton("Item") == 2)
            {
                itemExpand.StopConstantExpand();
            }
            else
            {
                itemExpand.StartConstantExpand();
            }
        }
        // In state 0 the gem button and its holder are hidden, and the boss point holder moves up
        // to y -20. Otherwise the holder sits at -65.
        if (GetButton("NewPlayer") == 0)
        {
            gemButton.gameObject.SetActive(false);
            gemHolder.gameObject.SetActive(false);
            bossPointholder.anchoredPosition = new Vector2(-105f, -20f);
        }
        else
        {
            // Shows the merchant sprite until the bundle at index 1 of bundleIAPs reports
            // AlreadyUnlocked, and the gem icon after that.
            if (!GetIAPManager().bundleIAPs[1].AlreadyUnlocked())
            {
                gemButton.sprite = GetUIManager().merchantSprite;
            }
            else
            {
                gemButton.sprite = GetUIManager().gemIconSprite;
            }
            bossPointholder.anchoredPosition = new Vector2(-105f, -65f);
            gemButton.gameObject.SetActive(true);
            gemHolder.gameObject.SetActive(true);
            if (GetButton("NewPlayer") == 2)
            {
                gemButtonExpandable.StopConstantExpand();
            }
            else
            {
                gemButtonExpandable.StartConstantExpand();
            }
        }
        // Travel pulses only at exactly state 1, which is set by SetTravelButtonToFlash. Every
        // other state stops the pulse, and the button is not hidden here.
        if (GetButton("Travel") == 1)
        {
            travelButtonExpand.StartConstantExpand();
        }
        else
        {
            travelButtonExpand.StopConstantExpand();
        }
        if (GetButton("Powers") == 0)
        {
            powersButtonExpand.gameObject.SetActive(false);
        }
        else
        {
            powersButtonExpand.gameObject.SetActive(true);
            if (GetButton("Powers") == 2)
            {
                powersButtonExpand.StopConstantExpand();
            }
            else
            {
                powersButtonExpand.StartConstantExpand();
            }
        }
        // These two pulses come from live counts rather than saved states. Swap pulses once the
        // kill count reaches its target, and achievements pulse while any are unclaimed.
        if (GetGameManager().GetKillCount() >= GetGameManager().GetKillCountTarget())
        {
            swapButtonExpand.StartConstantExpand();
        }
        else
        {
            swapButtonExpand.StopConstantExpand();
        }
        if (GetAchievementManager().GetNumberOfUnclaimedAchievements() == 0)
        {
            achieveButtonExpand.StopConstantExpand();
        }
        else
        {
            achieveButtonExpand.StartConstantExpand();
        }
    }

    public void UpdateBossHealthBar(double currentHealth, double maxHealth)
    {
        bossHealth.UpdateProgressBar(currentHealth, maxHealth);
    }

    /// <summary>
    /// Formats the boss countdown through the same ConvertIntToTime helper that the boost and spell
    /// timers use, but with different arguments.
    /// </summary>
    public void UpdateBossTime(int currentTime)
    {
        bossTime.text = GetGameManager().ConvertIntToTime(currentTime, 30, true);
    }

    /// <summary>
    /// Scaling to zero first lets Expand grow the panel from nothing. UpdatePanel then activates
    /// it, but only if a boss fight is in progress.
    /// </summary>
    public void ShowBossPanel()
    {
        boss.localScale = new Vector3(0f, 0f, 0f);
        bossExpandable.Expand();
        UpdatePanel();
    }

    public void SetBossNameText(string newBossName)
    {
        bossName.text = newBossName;
    }

    public void SetBossIcon(Skeleton newBossSkeleton)
    {
        bossIcon.SetImage(newBossSkeleton);
    }

    /// <summary>
    /// 1 pulses gold, 2 pulses gems and 3 pulses boss points. Any other value does nothing.
    /// </summary>
    public void PulseAmount(int typeOfCurrency)
    {
        if (typeOfCurrency == 3)
        {
            bossPointExpandable.ExpandAndShrink();
        }
        else if (typeOfCurrency == 1)
        {
            goldExpandable.ExpandAndShrink();
        }
        else if (typeOfCurrency == 2)
        {
            gemExpandable.ExpandAndShrink();
        }
    }

    /// <summary>
    /// Checks the modes in a fixed priority and shows only the first match, so doom beats gold
    /// rain, gold rain beats triple, and triple beats double. For example, doom and double damage
    /// together show only the doom text.
    /// </summary>
    public void UpdateModeText()
    {
        if (GetLevelManager().DoomMode())
        {
            mode.text = "DOOM (x25 Damage)";
            mode.gameObject.SetActive(true);
        }
        else if (GetLevelManager().GoldRainMode())
        {
            mode.text = "Raining Gold";
            mode.gameObject.SetActive(true);
        }
        else if (GetLevelManager().IsInTripleMode())
        {
            mode.text = "Triple Damage";
            mode.gameObject.SetActive(true);
        }
        else if (GetLevelManager().IsInDoubleMode())
        {
            mode.text = "Double Damage";
            mode.gameObject.SetActive(true);
        }
        else if (GetGameManager().IsInBossMode() & !GetGameManager().IsInBossFightMode() & GetLevelManager().IsMoving())
        {
            mode.text = "Boss Approaching";
            mode.gameObject.SetActive(true);
        }
        else
        {
            mode.gameObject.SetActive(false);
        }
    }

    public void ShowMessage(string newText)
    {
        mainMessage.text = newText;
        mainMessage.gameObject.SetActive(true);
    }

    public void HideMessage()
    {
        mainMessage.gameObject.SetActive(false);
    }

    public void HideMessageImmediate()
    {
        mainMessage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Spell order indexes 0 to 2 match spell1 to spell3, and GetSpellByOrder must return a spell
    /// for each of them.
    /// </summary>
    public void RefreshSpellCoolDown()
    {
        int spell1Time = GetSpellManager().GetSpellByOrder(0).GetCoolDown();
        int spell2Time = GetSpellManager().GetSpellByOrder(1).GetCoolDown();
        int spell3Time = GetSpellManager().GetSpellByOrder(2).GetCoolDown();
        SetSpellTime(spell1Cooldown, spell1Time, spell1);
        SetSpellTime(spell2Cooldown, spell2Time, spell2);
        SetSpellTime(spell3Cooldown, spell3Time, spell3);
    }

    /// <summary>
    /// A cooldown of 0 or less enables the button and clears its text. A positive cooldown disables
    /// the button and shows the formatted remaining time.
    /// </summary>
    private void SetSpellTime(Text spellToSet, int spellTime, Button spellButton)
    {
        if (spellTime <= 0)
        {
            spellButton.interactable = true;
            spellToSet.text = string.Empty;
        }
        else
        {
            spellButton.interactable = false;
            spellToSet.text = GetGameManager().ConvertIntToTime(spellTime, 20, true);
        }
    }

    /// <summary>
    /// Hides every location group first. In battle mode it also hides the persistent buttons and
    /// returns early, which skips the top bar and the weekly event sprite. Otherwise the first
    /// matching branch shows its single group, so no more than one group is visible.
    /// </summary>
    public void UpdateMenuButtons()
    {
        HideMenuButtons();
        if (GetLevelManager().IsInBattleMode())
        {
            persistantMenuButtons.gameObject.SetActive(false);
            return;
        }
        persistantMenuButtons.gameObject.SetActive(true);
        // The top bar stays hidden for the whole of boss mode, matching UpdatePanel.
        if (GetGameManager().IsInBossMode())
        {
            top.gameObject.SetActive(false);
        }
        else
        {
            top.gameObject.SetActive(true);
        }
        if (IsMainLocation())
        {
            coreMenuButtons.gameObject.SetActive(true);
        }
        else if (GetLocation().locationID == LocationID.GoodBarracks)
        {
            barracksMenuButtons.gameObject.SetActive(true);
        }
        else if (GetLocation().locationID == LocationID.EvilCurses)
        {
            cursesMenuButtons.gameObject.SetActive(true);
        }
        else if (GetLocation().locationID == LocationID.EvilPit)
        {
            mineMenuButtons.gameObject.SetActive(true);
        }
        else if (GetLocation().locationID == LocationID.EvilShop | GetLocation().locationID == LocationID.GoodShop)
        {
            shopMenuButtons.gameObject.SetActive(true);
        }
        else if (GetLocation().locationID == LocationID.GoodLab)
        {
            labMenuButtons.gameObject.SetActive(true);
        }
        else if (IsHomeLocation())
        {
            homeMenuButtons.gameObject.SetActive(true);
        }
        else if (GetLocation().locationID == LocationID.EvilPrison | GetLocation().locationID == LocationID.GoodPrison)
        {
            prisonMenuButtons.gameObject.SetActive(true);
        }
        else if (GetLocation().locationID == LocationID.EvilHermit | GetLocation().locationID == LocationID.GoodHermit)
        {
            cheatMenuButtons.gameObject.SetActive(true);
        }
        else if (IsBattleLocation())
        {
            battleMenuButtons.gameObject.SetActive(true);
        }
        else if (GetLocation().locationID == LocationID.EvilEvent | GetLocation().locationID == LocationID.GoodEvent)
        {
            eventMenuButtons.gameObject.SetActive(true);
        }
        else if (GetLocation().locationID == LocationID.EvilSeasonal | GetLocation().locationID == LocationID.GoodSeasonal)
        {
            seasonalMenuButtons.gameObject.SetActive(true);
        }
        // The weekly event button takes the same sprite that UpdatePanel gives eventButton.
        weeklyEventButton.sprite = GetWeeklyEventManager().GetWeeklyEventButton();
    }

    /// <summary>
    /// Opens the default tab for the current location. It follows a chain like the one in
    /// UpdateMenuButtons but in its own order, and curses, lab and barracks all open the research
    /// tab. A location that matches no branch keeps the current tab.
    /// </summary>
    public void SetToDefaultUI()
    {
        if (IsMainLocation())
        {
            PressHeroTab();
        }
        else if (IsBattleLocation())
        {
            PressBattleTab();
        }
        else if (IsHomeLocation())
        {
            PressPrestigeTab();
        }
        else if (GetLocation().locationID == LocationID.EvilCurses)
        {
            PressResearchTab();
        }
        else if (GetLocation().locationID == LocationID.EvilPit)
        {
            PressMineClaimTab();
        }
        else if (GetLocation().locationID == LocationID.EvilPrison | GetLocation().locationID == LocationID.GoodPrison)
        {
            PressUnlockCharacterTab();
        }
        else if (GetLocation().locationID == LocationID.EvilHermit | GetLocation().locationID == LocationID.GoodHermit)
        {
            PressCheatTab();
        }
        else if (GetLocation().locationID == LocationID.GoodLab)
        {
            PressResearchTab();
        }
        else if (GetLocation().locationID == LocationID.GoodBarracks)
        {
            PressResearchTab();
        }
        else if (GetLocation().locationID == LocationID.EvilShop | GetLocation().locationID == LocationID.GoodShop)
        {
            PressShopTab();
        }
        else if (GetLocation().locationID == LocationID.EvilEvent | GetLocation().locationID == LocationID.GoodEvent)
        {
            PressEventTab();
        }
        else if (GetLocation().locationID == LocationID.EvilSeasonal | GetLocation().locationID == LocationID.GoodSeasonal)
        {
            PressChestTab();
        }
    }

    /// <summary>
    /// Covers every location group except persistantMenuButtons, which only UpdateMenuButtons
    /// switches.
    /// </summary>
    public void HideMenuButtons()
    {
        coreMenuButtons.gameObject.SetActive(false);
        barracksMenuButtons.gameObject.SetActive(false);
        homeMenuButtons.gameObject.SetActive(false);
        prisonMenuButtons.gameObject.SetActive(false);
        cheatMenuButtons.gameObject.SetActive(false);
        battleMenuButtons.gameObject.SetActive(false);
        cursesMenuButtons.gameObject.SetActive(false);
        mineMenuButtons.gameObject.SetActive(false);
        labMenuButtons.gameObject.SetActive(false);
        shopMenuButtons.gameObject.SetActive(false);
        eventMenuButtons.gameObject.SetActive(false);
        seasonalMenuButtons.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides every tab except tabToShow, which is left as it is rather than shown. main is hidden
    /// only when no tab is given, so the default null hides main and all of the tabs.
    /// </summary>
    public void HideTabs(UITab tabToShow = null)
    {
        if (tabToShow == null)
        {
            main.gameObject.SetActive(false);
        }
        else
        {
            main.gameObject.SetActive(true);
        }
        HideTab(heroUI, tabToShow);
        HideTab(researchUI, tabToShow);
        HideTab(travelUI, tabToShow);
        HideTab(gemUI, tabToShow);
        HideTab(optionsUI, tabToShow);
        HideTab(homeUI, tabToShow);
        HideTab(itemUI, tabToShow);
        HideTab(achievementsUI, tabToShow);
        HideTab(unlockCharacterUI, tabToShow);
        HideTab(cheatUI, tabToShow);
        HideTab(battleUI, tabToShow);
        HideTab(mineClaimUI, tabToShow);
        HideTab(prestigeUI, tabToShow);
        HideTab(shopUI, tabToShow);
        HideTab(codeUI, tabToShow);
        HideTab(eventUI, tabToShow);
        HideTab(eventInAppUI, tabToShow);
        HideTab(seasonalUI, tabToShow);
        HideTab(chestUI, tabToShow);
    }

    /// <summary>
    /// The check compares against tabToShow, so the kept tab is skipped and every other tab must be
    /// assigned, since HideTab is called on it directly.
    /// </summary>
    public void HideTab(UITab tabToCheck, UITab tabToShow)
    {
        if (tabToCheck != tabToShow)
        {
            tabToCheck.HideTab();
        }
    }

    public void PressHeroTab()
    {
        SwitchTab(heroUI);
    }

    /// <summary>
    /// activeTab is assigned before HideTabs so the new tab is the one kept, and it is then shown.
    /// The final UpdatePanel refreshes the whole HUD for the new tab, including clamping its page
    /// number.
    /// </summary>
    private void SwitchTab(UITab tabToChange)
    {
        activeTab = tabToChange;
        HideTabs(activeTab);
        activeTab.ShowTab();
        if (activeTab.hideMovePanel)
        {
            movePanel.gameObject.SetActive(false);
        }
        else
        {
            movePanel.gameObject.SetActive(true);
        }
        UpdatePanel();
    }

    public void PressEventTab()
    {
        SwitchTab(eventUI);
    }

    public void PressEventInAppTab()
    {
        SwitchTab(eventInAppUI);
    }

    public void PressChestTab()
    {
        SwitchTab(chestUI);
    }

    public void PressSeasonalTab()
    {
        SwitchTab(seasonalUI);
    }

    public void PressCodeTab()
    {
        SwitchTab(codeUI);
    }

    public void PressResearchTab()
    {
        SwitchTab(researchUI);
    }

    public void PressTravelTab()
    {
        SwitchTab(travelUI);
    }

    public void PressGemTab()
    {
        SwitchTab(gemUI);
    }

    public void PressOptionsTab()
    {
        SwitchTab(optionsUI);
    }

    public void PressAchievementsTab()
    {
        SwitchTab(achievementsUI);
    }

    public void PressItemTab()
    {
        SwitchTab(itemUI);
    }

    public void PressHomeTab()
    {
        SwitchTab(homeUI);
    }

    public void PressCheatTab()
    {
        SwitchTab(cheatUI);
    }

    public void PressBattleTab()
    {
        SwitchTab(battleUI);
    }

    public void PressUnlockCharacterTab()
    {
        SwitchTab(unlockCharacterUI);
    }

    public void PressMineClaimTab()
    {
        SwitchTab(mineClaimUI);
    }

    public void PressPrestigeTab()
    {
        SwitchTab(prestigeUI);
    }

    public void PressShopTab()
    {
        SwitchTab(shopUI);
    }

    /// <summary>
    /// Start subscribes once, replacing the subscription OnEnable made when the game manager
    /// already existed; OnEnable subscribes again on each re-enable, and OnDisable unsubscribes
    /// every time so a disabled HUD gets no currency updates. The refresh coroutines start on each
    /// enable, since disabling stops them.
    /// </summary>
    private void Start()
    {
        // Removing the handler first means this line leaves a single subscription whether or not
        // OnEnable already added one, because removing an absent handler changes nothing.
        GetGameManager().updateCurrency -= UpdateCurrency;
        GetGameManager().updateCurrency += UpdateCurrency;
    }

    /// <summary>
    /// Starts both refresh chains each time the component is enabled. The null check lets this run
    /// before a game manager exists, in which case Start subscribes instead.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(CoreIEnumerator());
        StartCoroutine(CheckButtonsIEnumerator());
        if (GetGameManager() != null)
        {
            GetGameManager().updateCurrency += UpdateCurrency;
        }
        // Resets the three currency pulse targets to scale 1, so they start at normal size
        // whatever scale they had when disabled.
        gemExpandable.transform.localScale = new Vector3(1f, 1f, 1f);
        bossPointExpandable.transform.localScale = new Vector3(1f, 1f, 1f);
        goldExpandable.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void OnDisable()
    {
        GetGameManager().updateCurrency -= UpdateCurrency;
    }

    /// <summary>
    /// Refreshes the distance text about once a second by starting a new copy of itself after each
    /// pass.
    /// </summary>
    private IEnumerator CoreIEnumerator()
    {
        yield return new WaitForSeconds(1f);
        UpdateDistance();
        StartCoroutine(CoreIEnumerator());
    }

    private void UpdateDistance()
    {
        // The distance is truncated to an int only for GetStepsText's word, which is shown at
        // rich-text size 25; for example, 1.7 passes 1.
        distanceText.text = ConvertNumberToNiceNumber(GetGameManager().GetDistance()) + " <size=25>" + GetStepsText((int)GetGameManager().GetDistance()) + "</size>";
    }

    /// <summary>
    /// Rewrites all five currency texts, whichever currency changed. It runs from the
    /// updateCurrency event and from UpdatePanel.
    /// </summary>
    public void UpdateCurrency()
    {
        string text = ConvertNumberToNiceNumber(GetGameManager().GetEarnedBossPoints());
        // When unearned boss points exist, they are shown in brackets after the earned amount; for
        // example, 40 earned and 5 unearned read "40 (+5)", subject to the number formatting.
        if (GetGameManager().GetUnearnedBossPoints() > 0)
        {
            text = ConvertNumberToNiceNumber(GetGameManager().GetEarnedBossPoints()) + " (+" + ConvertNumberToNiceNumber(GetGameManager().GetUnearnedBossPoints()) + ")";
        }
        bossPointAmountText.text = text;
        gemAmountText.text = ConvertNumberToNiceNumber(GetGameManager().GetGems());
        coinAmountText.text = ConvertNumberToNiceNumber(GetGameManager().GetGold());
        eventAmountText.text = ConvertNumberToNiceNumber(GetWeeklyEventManager().GetWeeklyEventAmount());
        seasonalAmountText.text = ConvertNumberToNiceNumber(GetGameManager().GetSeasonalCurrency());
    }

    /// <summary>
    /// The active tab applies the page change itself, and then its page label and name are copied
    /// into the shared header.
    /// </summary>
    public void ChangePageNumber(int modifier)
    {
        activeTab.ChangePageNumber(modifier);
        pageNumberText.text = activeTab.GetPageNumberAsString();
        tabTitle.text = activeTab.GetTabName();
    }

    /// <summary>
    /// Only main locations show swapArmy. There, reaching the kill target replaces the counter with
    /// swapText; otherwise the counter reads kills over target, for example "7/20".
    /// </summary>
    public void UpdateKillCount()
    {
        if (IsMainLocation())
        {
            swapArmy.gameObject.SetActive(true);
            if (GetGameManager().GetKillCount() >= GetGameManager().GetKillCountTarget())
            {
                swapHolder.gameObject.SetActive(false);
                swapText.gameObject.SetActive(true);
            }
            else
            {
                killCountTarget.text = GetGameManager().GetKillCount() + "/" + GetGameManager().GetKillCountTarget();
                swapHolder.gameObject.SetActive(true);
                swapText.gameObject.SetActive(false);
            }
        }
        else
        {
            swapArmy.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each boost button is disabled while its boost has time left and enabled once the time is 0
    /// or below.
    /// </summary>
    public void UpdateBoostButtons()
    {
        if (GetAdvertManager().GetDPSBoostTime() > 0)
        {
            dpsBoostButton.interactable = false;
        }
        else
        {
            dpsBoostButton.interactable = true;
        }
        if (GetAdvertManager().GetGoldBoostTime() > 0)
        {
            goldBoostButton.interactable = false;
        }
        else
        {
            goldBoostButton.interactable = true;
        }
    }

    /// <summary>
    /// Runs the full HUD refresh. The active tab's SetButtons runs before the button and quest
    /// layout, the boss panel shows only during a boss fight, and top stays hidden throughout boss
    /// mode.
    /// </summary>
    public override void UpdatePanel()
    {
        SetButtons();
        UpdateButtons();
        UpdateQuestPanel();
        UpdateDPSBoostTime();
        UpdateGoldBoostTime();
        if (GetGameManager().IsInBossMode())
        {
            if (GetGameManager().IsInBossFightMode())
            {
                boss.gameObject.SetActive(true);
            }
            else
            {
                boss.gameObject.SetActive(false);
            }
            top.gameObject.SetActive(false);
        }
        else
        {
            boss.gameObject.SetActive(false);
            top.gameObject.SetActive(true);
        }
        UpdateBoostButtons();
        UpdateKillCount();
        tabTitle.text = activeTab.GetTabName();
        UpdateCurrency();
        // Clamps the page and sets its buttons again before the tab redraws, so a tab whose page
        // count shrank (for example after items were removed) never renders a page past its last
        // one. If the maximum is 0 the page becomes 0.
        if (activeTab.pageNumber > activeTab.GetMaxPageNumber())
        {
            activeTab.pageNumber = activeTab.GetMaxPageNumber();
            activeTab.SetButtons();
        }
        activeTab.UpdatePanel();
        UpdateDistance();
        // Villain mode uses the evil main and shop sprites and puts the good sprite on the swap
        // button, and hero mode mirrors this. The skull or heart distance holder follows the same
        // choice.
        if (InVillainMode())
        {
            goodSpell.gameObject.SetActive(false);
            evilSpell.gameObject.SetActive(true);
            mainButton.sprite = GetUIManager().evilButton;
            shopMenuButtons.sprite = GetUIManager().evilShopButton;
            swapButton.sprite = GetUIManager().goodButton;
            skullDistanceHolder.gameObject.SetActive(true);
            heartDistanceHolder.gameObject.SetActive(false);
        }
        else
        {
            goodSpell.gameObject.SetActive(true);
            evilSpell.gameObject.SetActive(false);
            mainButton.sprite = GetUIManager().goodButton;
            shopMenuButtons.sprite = GetUIManager().goodShopButton;
            swapButton.sprite = GetUIManager().evilButton;
            skullDistanceHolder.gameObject.SetActive(false);
            heartDistanceHolder.gameObject.SetActive(true);
        }
        eventButton.sprite = GetWeeklyEventManager().GetWeeklyEventButton();
        pageNumberText.text = activeTab.GetPageNumberAsString();
        // Spell buttons appear only at main locations and only for unlocked spells. Cooldowns are
        // refreshed first, so each visible button already has the right interactable state and
        // timer text.
        if (IsMainLocation())
        {
            RefreshSpellCoolDown();
            if (GetSpellManager().GetSpellByOrder(0).IsUnlocked())
            {
                spell1.gameObject.SetActive(true);
                spell1Image.sprite = GetSpellManager().GetSpellByOrder(0).researchIcon;
            }
            else
            {
                spell1.gameObject.SetActive(false);
            }
            if (GetSpellManager().GetSpellByOrder(1).IsUnlocked())
            {
                spell2.gameObject.SetActive(true);
                spell2Image.sprite = GetSpellManager().GetSpellByOrder(1).researchIcon;
            }
            else
            {
                spell2.gameObject.SetActive(false);
            }
            if (GetSpellManager().GetSpellByOrder(2).IsUnlocked())
            {
                spell3.gameObject.SetActive(true);
                spell3Image.sprite = GetSpellManager().GetSpellByOrder(2).researchIcon;
            }
            else
            {
                spell3.gameObject.SetActive(false);
            }
        }
        else
        {
            spell1.gameObject.SetActive(false);
            spell2.gameObject.SetActive(false);
            spell3.gameObject.SetActive(false);
        }
    }

    public void SetButtons()
    {
        activeTab.SetButtons();
    }

    /// <summary>
    /// Passes the time tick only to the active tab; hidden tabs get no UpdateTime from here.
    /// </summary>
    public void UpdateTime()
    {
        activeTab.UpdateTime();
    }
}
