/*
 * Fills a shop panel for one bundle. The buy button shows the store price when the store is open,
 * "Buy" and disabled when it is closed, and "Owned" and disabled once the bundle is unlocked. It
 * then copies the title, description and promotional text and shows one reward icon per reward.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class BundleIAP : IAPPanel
{
    public Text title;
    public Text desc;
    public Text promotionalText;
	
	/// <summary>
	/// Returns true when the bundle is already unlocked.
	/// </summary>
	bool IsLocked()
	{
		if(iapItem.AlreadyUnlocked())
		{
			return true;
		}
		
		return false;
	}
    
	public override void UpdatePanel()
	{	
        if(GetIAPManager().IsStoreOpen())
        {
            string price = GetIAPManager().GetPrice(iapItem.inAppid);
            mtxButton.interactable = true;
            mtxPrice.text = GetIAPManager().GetPrice(iapItem.inAppid);
        }
        else
        {
            mtxButton.interactable = false;
            mtxPrice.text = "Buy";
        }

        // Runs after the store check so that ownership overrides any price.
        if(IsLocked())
		{
			mtxPrice.text = "Owned";
			mtxButton.interactable = false;
		}

        // Two rewards are spread 240 units apart; any other count keeps the anchors where they
        // were placed.
        if(iapItem.GetIAPItem().rewards.Length == 2)
        {
            rewardAnchors[0].anchoredPosition = new Vector2(-120, 0);
            rewardAnchors[1].anchoredPosition = new Vector2(120, 0);
        }

        IAPItem iapItemActual = iapItem.GetIAPItem();

        title.text = iapItemActual.title;
        desc.text = iapItemActual.desc;
        promotionalText.text = iapItemActual.promotionalText;
        UpdateRewardIcons();
	}

    public RewardIcon[] rewardIcons;
    public RectTransform[] rewardAnchors;
    public void UpdateRewardIcons()
    {
        Reward[] rewards = iapItem.GetIAPItem().rewards;
        // Icons beyond the number of rewards are hidden.
        for(int i = 0; i < rewardIcons.Length; i++)
        {
            if(rewards.Length > i)
            {
                rewardIcons[i].gameObject.SetActive(true);
                rewardIcons[i].UpdateRewardIcon(rewards[i]);
            }
            else
            {
                rewardIcons[i].gameObject.SetActive(false);
            }
        }
    }
}
