/*
 * Shows the two reward-of-the-day items on two sprite renderers and hides each one once it has
 * been bought. Update runs the check again every frame, so a purchase hides its item on the next
 * frame.
 */
using UnityEngine;

public class Shop : GameClass
{
    public SpriteRenderer item1;
    public SpriteRenderer item2;

    public void Start()
    {
        ResetSprites();
    }

    public void ResetSprites()
    {
        // The false flag goes with item1 and the true flag with item2, both here and in the bought
        // checks below.
        Reward rewardOfTheDay1 = GetItemManager().GetRewardOfTheDay(false);
        Reward rewardOfTheDay2 = GetItemManager().GetRewardOfTheDay(true);
        Item itemOfTheDay1 = rewardOfTheDay1 != null ? rewardOfTheDay1.rewardItem : null;
        Item itemOfTheDay2 = rewardOfTheDay2 != null ? rewardOfTheDay2.rewardItem : null;
        // A missing reward or item leaves that renderer in whatever state it was in before.
        if (itemOfTheDay1 != null)
        {
            if (GetItemManager().ItemOfTheDayBought(false))
            {
                item1.gameObject.SetActive(false);
            }
            else
            {
                // The sprite is reassigned on each call, so a new daily item appears without any
                // other setup.
                item1.sprite = itemOfTheDay1.itemIcon;
                item1.gameObject.SetActive(true);
            }
        }
        if (itemOfTheDay2 != null)
        {
            if (GetItemManager().ItemOfTheDayBought(true))
            {
                item2.gameObject.SetActive(false);
            }
            else
            {
                item2.sprite = itemOfTheDay2.itemIcon;
                item2.gameObject.SetActive(true);
            }
        }
    }

    void Update()
    {
        ResetSprites();
    }
}
