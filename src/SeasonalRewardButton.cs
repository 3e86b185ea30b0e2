/*
 * Displays one seasonal reward with its claim button. Initialize stores the reward and draws it,
 * and UpdateButton can be called again to refresh it. Skins fill a character panel and items fill
 * an item button; then either the claimed state shows or the cost label and an affordability-gated
 * claim button appear. Claiming opens a notification carrying the reward rather than granting it
 * here.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonalRewardButton : GameClass
{
    public Reward activeSeasonalReward;

    public ItemButton itemButton;
    public Transform characterPanel;
    public Text characterName;
    public Text characterDesc;
    public UICharacterIcon characterIcon;

    public Text gemAmount;
    public Text stepsDistance;
    public Text claimedText;
    public Button claimButton;

    /// <summary>
    /// Nothing happens without a reward, and only Skin and Item rewards switch panel visibility;
    /// other types keep whatever was shown before.
    /// </summary>
    public void UpdateButton()
    {
        if (activeSeasonalReward != null)
        {
            if (activeSeasonalReward.rewardType == RewardType.Skin)
            {
                itemButton.gameObject.SetActive(false);
                characterPanel.gameObject.SetActive(true);
                // skins
                if (activeSeasonalReward.rewardPlayerEntity != null)
                {
                    AltSkin skin = activeSeasonalReward.rewardPlayerEntity.GetAltSkinByNumber(activeSeasonalReward.rewardAltSkinNumber);
                    if (skin != null)
                    {
                        characterIcon.SetImage(skin.GetSkeleton());
                        characterName.text = skin.altSkinName;
                        characterDesc.text = skin.altSkinDesc;
                    }
                }
            }
            else if (activeSeasonalReward.rewardType == RewardType.Item)
            {
                itemButton.gameObject.SetActive(true);
                characterPanel.gameObject.SetActive(false);
                if (activeSeasonalReward.rewardItem != null)
                {
                    itemButton.activeItem = activeSeasonalReward.rewardItem;
                    itemButton.SetUpButton();
                }
                // item
                if (!activeSeasonalReward.rewardItem.affectsBoth)
                {
                    if (activeSeasonalReward.IsItemSideEvil())
                    {
                        itemButton.itemActiveText.text = "Evil";
                    }
                    else
                    {
                        itemButton.itemActiveText.text = "Good";
                    }
                }
            }


            // An owned reward hides both cost labels and disables claiming whatever the balance.
            if (activeSeasonalReward.IsUnlocked())
            {
                // is unlocked
                claimedText.gameObject.SetActive(true);
                stepsDistance.gameObject.SetActive(false);
                gemAmount.gameObject.SetActive(false);
                claimButton.interactable = false;
            }
            else
            {
                // not unlocked
                if (activeSeasonalReward.CanAfford())
                {
                    claimButton.interactable = true;
                }
                else
                {
                    claimButton.interactable = false;
                }
                // Only Gems and Steps costs get a label, showing the raw costAmount; 5000 steps
                // shows the nice form of 5000 followed by the steps unit inside a size-20
                // rich-text tag.
                if (activeSeasonalReward.costType == CostsType.Gems)
                {
                    stepsDistance.gameObject.SetActive(false);
                    gemAmount.gameObject.SetActive(true);
                    gemAmount.text = ConvertNumberToNiceNumber(activeSeasonalReward.costAmount);
                }
                else if (activeSeasonalReward.costType == CostsType.Steps)
                {
                    stepsDistance.gameObject.SetActive(true);
                    gemAmount.gameObject.SetActive(false);
                    stepsDistance.text = ConvertNumberToNiceNumber(activeSeasonalReward.costAmount) + " <size=20>" + GetStepsText(activeSeasonalReward.costAmount) + "</size>";
                }
                claimedText.gameObject.SetActive(false);
            }
        }
    }

    public void ClaimReward()
    {
        if (activeSeasonalReward != null)
        {
            // The notification is handed the reward; any purchase happens after the player
            // confirms there.
            GetUIManager().ShowNotification(NotificationType.ClaimReward, activeSeasonalReward);
        }
    }

    public void Initialize(Reward seasonalReward)
    {
        activeSeasonalReward = seasonalReward;
        UpdateButton();
    }
}
