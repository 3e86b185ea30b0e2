using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// This is used by the UI in order to claim achievements.
/// </summary>
public class AchievementButton : GameClass
{
    public Achievement activeAchievement;
    public Text achievementDesc;
    public Text achievementRewardAmount;
    public Transform gemIcon;
    public Button upgradeButton;
    /// <summary>
    /// The pressbutton method. Calls to claim the achievement, then rechecks all achievements
    /// and refreshes the main UI.
    /// </summary>
    public void PressButton()
    {
       // The claim check repeats here so a stale button press cannot pay twice.
       if (!activeAchievement.IsAchievementClaimed()){
            activeAchievement.ClaimAchievement();
        }
        // Rechecking lets the next level complete at once if its goal is already met.
        GetAchievementManager().CheckAchievements();
        GetUIManager().coreUI.UpdatePanel();
    }
    /// <summary>
    /// Updates the panel when called.
    /// </summary>
    public void UpdatePanel()
    {
        // Null means this slot has no achievement, for example the empty slots on the last page.
        if (activeAchievement != null)
        {
            achievementRewardAmount.text = "+" + ConvertNumberToNiceNumber(activeAchievement.GetRewardAmount());
            gameObject.SetActive(true);
            achievementDesc.text = activeAchievement.GetDesc();
            if (activeAchievement.IsAchievementClaimed())
            {
                upgradeButton.image.sprite = GetUIManager().tickSprite;
                upgradeButton.interactable = false;
                gemIcon.gameObject.SetActive(false);
            }
            else
            {
                upgradeButton.image.sprite = GetUIManager().blankSprite;
                gemIcon.gameObject.SetActive(true);

                // Claimable only when the current level is completed and not yet claimed.
                if (activeAchievement.IsAchievementCompleted())
                {
                    upgradeButton.interactable = true;
                }
                else
                {
                    upgradeButton.interactable = false;
                }
            }
        }
        else {
            gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// This is updated by the loaded UI method to fill the buttons with relevant data.
    /// </summary>
    /// <param name="number">Number.</param>
    public void Initialize(int number)
    {
        // Index comes from the page number, so this relies on SortList having run first.
        activeAchievement = GetAchievementManager().GetAchievementByOrder(number);
        UpdatePanel();
    }
}
