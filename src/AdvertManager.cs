using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
/// <summary>
/// Advert manager. Handles all video advertisment function including.
/// adding certai advert types depending on which button you clicked.
/// Adding the reward for those buttons.
/// Adjusting offline time for watching adverts.
/// </summary>
public class AdvertManager : GameClass

{
    private string zoneId = "rewardedVideo"; // unity advert zone id
    private bool gemReward; // used to determine if a reward will be gem instead of gold.
    private bool rate;
    private AdvertID currentAdvertID;
    private void Start()
    {
        // Caps the saved timer at start so the first prompt comes at least 100 seconds after
        // launch (300 minus 200).
        if (GetVideoCurrentTime() > 200f)
        {
            SetVideoCurrentTime(200f);
        }
    }

    /// <summary>
    /// Ready for advert and show it. Calls Show options and calls UnityAdsResult.
    /// </summary>
    public void ShowUnityAd(AdvertID advertID)
    {
        if (Advertisement.IsReady(zoneId))
        {
            // Stored because the result callback gets no advert type and GiveReward reads this
            // field.
            currentAdvertID = advertID;
            var options = new ShowOptions {
                resultCallback = UnityAdsResult
            };
            Advertisement.Show(zoneId, options);
        }
    }
    /// <summary>
    /// The main method for viedo functions. Called by all diferent video types.
    /// </summary>
    private void ShowAdPlacement(AdvertID advertID)
    {
        ShowUnityAd(advertID);

    }
    /// <summary>
    /// If vide has finished and is complete. Give certain reward
    /// </summary>
    void UnityAdsResult(ShowResult result)
    {
        switch (result)
        {
            // Only finished videos pay; skipped or failed results give nothing.
            case ShowResult.Finished:
                GiveReward();
                break;
        }
    }
    /// <summary>
    /// Changes both boosts depending on time between last play and current play in seconds.
    /// </summary>
    public void AdjustForOfflineTime(double newTime)
    {
        if (GetDPSBoostTime() > 0)
        {
            // Offline seconds come off the boost timer; a value can go negative, still counting as
            // inactive.
            SaveDPSBoostTime(GetDPSBoostTime() - (int)newTime);
        }

        if (GetGoldBoostTime() > 0)
        {
            SaveGoldBoostTime(GetGoldBoostTime() - (int)newTime);
        }
    }
    /// <summary>
    /// Returns if the reward is gems(10) or gold amount.
    /// </summary>
    public bool IsGemReward()
    {
        return gemReward;
    }
    /// <summary>
    /// Checks if an ad is available and has loaded.
    /// </summary>
    public bool IsAdReady()
    {
        if (Advertisement.IsReady(zoneId))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Is called every second in the game.
    /// If the ad panel isnt showing, and you have reached the required time, bring up the ad.
    /// </summary>
    public void CheckForVideo()
    {
        SetVideoCurrentTime(GetVideoCurrentTime() + 1);
        // 300 calls of this per-second check, so roughly every five minutes.
        if (GetVideoCurrentTime() >= 300f)
        {
            if (CanShowVideoPanel())
            {
                if (IsAdReady())
                {
                    // Each prompt opportunity adds one step; the rate panel replaces the advert
                    // after 10.
                    IncreaseStepToShowRatePanel(1);
                    if (ShouldShowRatePanel())
                    {
                        SetToRate(true);
                        ResetRateStep();
                        ShowVideoPanel();
                    }
                    else
                    {
                        SetToRate(false);
                        // With adverts removed, the reward is paid immediately and the panel shows
                        // as already watched.
                        if (GetGameManager().AdvertsRemoved())
                        {
                            DecideReward();
                            GetUIManager().videoUI.SetWatched(true);
                            ShowVideoPanel();
                            GiveNormalReward();
                        }
                        else
                        {
                            DecideReward();
                            GetUIManager().videoUI.SetWatched(false);
                            ShowVideoPanel();
                        }
                    }
                }
                else
                {
                    // Setting 298 retries within about two seconds instead of waiting another full
                    // cycle.
                    SetVideoCurrentTime(298f);
                }
            }
            else {
                SetVideoCurrentTime(298f);
            }
        }
    }
    /// <summary>
    /// Randomly select reward. One in six chance of gems, otherwise gold.
    /// </summary>
    private void DecideReward()
    {
        // Random.Range with ints excludes the maximum, giving 0 to 5, so one in six.
        if (Random.Range(0, 6) == 0)
        {
            gemReward = true;
        }
        else
        {
            gemReward = false;
        }

    }
    /// <summary>
    /// determines if current game state and UI is suitable for an advert.
    /// </summary>
    private bool CanShowVideoPanel()
    {
        if (GetUIManager().activeUI == GetUIManager().coreUI)
        {
            if (IsMainLocation())
            {
                if (!GetGameManager().IsInBossMode())
                {
                    if (!GetLevelManager().IsTravelling())
                    {
                        if (!GetGameManager().IsSwapping())
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// returns the current video time from save file.
    /// </summary>
    private float GetVideoCurrentTime()
    {
        return GetSaveManager().GetSaveDataFloat("CurrentTime");
    }
    /// <summary>
    /// Sets the current time in the save file.
    /// </summary>
    private void SetVideoCurrentTime(float amount)
    {
        GetSaveManager().SaveDataFloat("CurrentTime", amount);
    }
    /// <summary>
    /// Resets save files and goes to core.
    /// Called whether video is watched or refused.
    /// </summary>
    public void ReturnFromVideo()
    {
        // Zeroing the timer restarts the five-minute wait whether the video was watched or
        // refused.
        SetVideoCurrentTime(0);
        GetUIManager().videoUI.SetWatched(false);
        GetUIManager().ShowCoreUI();
    }

    /// <summary>
    /// Shows the video UI, which includes video button and skip button.
    /// </summary>
    public void ShowVideoPanel()
    {
        GetUIManager().ShowVideoUI();
    }
    /// <summary>
    /// Bvtton on vid panel, go to ad if confirmed or rate game based on current state.
    /// </summary>
    public void PressAcceptButton()
    {
        if (RateMode())
        {
            RateGame();
        }
        else
        {
            ShowAdPlacement(AdvertID.Normal);
        }
    }
    /// <summary>
    /// Called when press cancle on video UI.
    /// </summary>
    public void PressCancleButton()
    {
        ReturnFromVideo();
    }
    /// <summary>
    /// Updates both boosts.
    /// </summary>
    public void UpdateBoosts()
    {
        UpdateGoldBoost();
        UpdateDPSBoost();
    }

    /// <summary>
    /// Reduces the gold boost by 1 second every time this is called.
    /// </summary>
    public void UpdateGoldBoost()
    {
        if (GetGoldBoostTime() > 0)
        {
            SaveGoldBoostTime(GetGoldBoostTime() - 1);
            if (GetGoldBoostTime() <= 0)
            {
                GetUIManager().coreUI.UpdatePanel();
            }
            else
            {
                GetUIManager().coreUI.UpdateGoldBoostTime();
            }
        }
    }
    /// <summary>
    /// Determines whether the gold boost is currently active.
    /// </summary>
    public bool GainVideoGoldBoost()
    {
        if (GetGoldBoostTime() > 0)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Saves the time gold boost has left.
    /// </summary>
    public void SaveGoldBoostTime(int amount)
    {
        GetSaveManager().SaveData("GoldTime", amount);
    }
    /// <summary>
    /// Returns the saved time for gold boost.
    /// </summary>
    public int GetGoldBoostTime()
    {
        return GetSaveManager().GetSaveData("GoldTime");
    }
    /// <summary>
    /// Reduces the dps boost by 1 second every time this is called.
    /// </summary>
    public void UpdateDPSBoost()
    {
        if (GetDPSBoostTime() > 0)
        {
            SaveDPSBoostTime(GetDPSBoostTime() - 1);
            if (GetDPSBoostTime() <= 0)
            {
                GetUIManager().coreUI.UpdatePanel();
            }
            else
            {
                GetUIManager().coreUI.UpdateDPSBoostTime();
            }
        }
    }
    /// <summary>
    /// Decides whether the dps boost is currently active.
    /// </summary>
    public bool GainVideoDPSBoost()
    {
        if (GetDPSBoostTime() > 0)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Saves the time dps boost has left.
    /// </summary>
    public void SaveDPSBoostTime(int amount)
    {
        GetSaveManager().SaveData("DPSTime", amount);
    }
    /// <summary>
    /// Return the seconds left on dps boost.
    /// </summary>
    public int GetDPSBoostTime()
    {
        return GetSaveManager().GetSaveData("DPSTime");
    }
    /// <summary>
    /// Shows the notification saying that the dps boost will be given for watching ad.
    /// </summary>
    public void WatchVidForDPSBoost()
    {
        GetUIManager().ShowNotification(NotificationType.DPSBoost);
    }
    /// <summary>
    /// Loads the ad for dps boost.
    /// </summary>
    public void ShowVidForDPSBoost()
    {
        if (IsAdReady())
        {
            ShowAdPlacement(AdvertID.DPSBoost);
        }
    }
    /// <summary>
    /// Shows the notification saying that the gold boost will be given for watching ad.
    /// </summary>
    public void WatchVidForGoldBoost()
    {
        GetUIManager().ShowNotification(NotificationType.GoldBoost);
    }
    /// <summary>
    /// Loads the ad for gold boost.
    /// </summary>
    public void ShowVidForGoldBoost()
    {
        if (IsAdReady())
        {
            ShowAdPlacement(AdvertID.GoldBoost);
        }
    }
    /// <summary>
    /// Triggers ad where you gain weekly token.
    /// </summary>
    public void ShowVidForEventToken()
    {
        if (IsAdReady())
        {
            ShowAdPlacement(AdvertID.EventToken);
        }
    }
    /// <summary>
    /// Triggers ad where you gain double offline gold
    /// </summary>
    public void ShowVidForGoldDouble()
    {
        if (IsAdReady())
        {
            ShowAdPlacement(AdvertID.DoubleGold);
        }
    }
    /// <summary>
    /// Called when the reward is given from watching an ad.
    /// Shows appropriate panel after video finishes.
    /// </summary>
    void GiveReward()
    {
        switch (currentAdvertID)
        {
            case AdvertID.DPSBoost:
                GiveDPSBoostReward();
                break;
            case AdvertID.GoldBoost:
                GiveGoldBoostReward();
                break;
            case AdvertID.Normal:
                GiveNormalReward();
                break;
            case AdvertID.DoubleGold:
                GiveDoubleReward();
                break;
            case AdvertID.EventToken:
                GiveEventTokenReward();
                break;
        }
    }
    /// <summary>
    /// gem reward or gold reward depending on random decision.
    /// </summary>
    public void GiveNormalReward()
    {
        if (gemReward)
        {
            // Fixed 10 gems, independent of progress.
            GetGameManager().AddGems(10);
        }
        else
        {
            GetGameManager().AddGold(GetGoldForVideo());
        }
        // Unlike boost rewards, this keeps the video panel open showing it as watched.
        ReturnFromReward();
    }
    /// <summary>
    /// Sets the DPS boost time.
    /// </summary>
    public void GiveDPSBoostReward()
    {
        // 14400 seconds is four hours of boost.
        SaveDPSBoostTime(14400);
        ReturnFromVideo();
    }
    /// <summary>
    /// Sets the gold boost time.
    /// </summary>
    public void GiveGoldBoostReward()
    {
        SaveGoldBoostTime(14400);
        ReturnFromVideo();
    }
    /// <summary>
    /// The gold from doubling offline gold.
    /// </summary>
    public void GiveDoubleReward()
    {
        GetGameManager().AddGold(GetGameManager().GetLastOfflineGoldAmount());
        ReturnFromVideo();
        GetUIManager().ShowNotification(NotificationType.DoubleOfflineGold);
    }
    /// <summary>
    /// token reward for event.
    /// </summary>
    public void GiveEventTokenReward()
    {
        GetWeeklyEventManager().IncreaseWeeklyEventNoCheck(1);
        ReturnFromVideo();
        GetUIManager().ShowNotification(NotificationType.EventTokenAd);
    }
    /// <summary>
    /// Shows the reward UI for all rewards excpet boosts.
    /// </summary>
    public void ReturnFromReward()
    {
        GetUIManager().videoUI.SetWatched(true);
        SetVideoCurrentTime(0);
        GetUIManager().UpdatePanels();
    }
    /// <summary>
    /// check for gold reward amount.
    /// </summary>
    public double GetGoldForVideo()
    {
        // Gold is worth 50 enemies at the current base rate.
        return (GetGameManager().CalculateBaseGoldPerEnemy() * 50f);
    }
    /// <summary>
    /// Link to GooglePlayStore or AmazonStore(if Android-Amazon). Saves current number which stops ad showing up again.
    /// </summary>
    public void RateGame()
    {
        if (IsAmazonBuild())
        {
            Application.OpenURL("amzn://apps/android?p=com.examplestudio.idlearmies");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.idlearmies");
        }
        // Saving the version stops the rate prompt until the version number changes.
        GetSaveManager().SaveDataString("VersionNumberRate", GetGameManager().versionNumber);
        ReturnFromVideo();
    }
    /// <summary>
    /// Used to show rate game panel.
    /// </summary>
    public void ResetRateStep()
    {
        GetSaveManager().SaveData("RateStep", 0);
    }
    /// <summary>
    /// increaser Rate game step by certain amount.Used to show rate game panel.
    /// </summary>
    private void IncreaseStepToShowRatePanel(int newAmount)
    {
        GetSaveManager().SaveData("RateStep", (GetSaveManager().GetSaveData("RateStep") + newAmount));
    }
    /// <summary>
    /// returns true if you should show the rate game panel.
    /// </summary>
    private bool ShouldShowRatePanel()
    {
        if (GetSaveManager().GetSaveData("RateStep") >= 10)
        {
            // Steps are reset only when the panel shows, so on a rated version they keep rising
            // and every check after ten returns false.
            if (GetSaveManager().GetSaveDataString("VersionNumberRate") != GetGameManager().versionNumber)
            {
                return true;

            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Used to set up rate ad. makes the UI change accordingly.
    /// </summary>
    public void SetToRate(bool rateThis)
    {
        rate = rateThis;
    }
    /// <summary>
    /// Checks if we are rating the game.
    /// </summary>
    public bool RateMode()
    {
        return rate;
    }
}
