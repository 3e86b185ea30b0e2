/*
 * Defines a reward that can be bought or claimed, and a UI slot that displays one. Reward pairs
 * what is granted (rewardType plus the fields that type reads) with what it costs (costType and
 * costAmount). GiveReward checks ownership, then affordability, deducts spendable currencies,
 * grants the reward, advances the weekly event claim counter for token-cost rewards, and refreshes
 * panels. RewardIcon takes a Reward and draws its name, icon, cost, claimed marker and a pulsing
 * animation for the next claimable event reward. Both classes reach the game, UI, item, save and
 * weekly event managers through inherited GameClass accessors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Reward : GameClass
{
	/// <summary>
	/// rewardType picks which fields below are read: Item reads rewardItem and rewardItemSide, Skin
	/// reads rewardPlayerEntity and rewardAltSkinNumber, NewCharacter reads rewardPlayerEntity, and
	/// Chest reads rewardChest with rewardAmount.
	/// </summary>
	public RewardType rewardType;
	public CostsType costType;
	/// <summary>
	/// costAmount is the price or threshold for Gems, Steps, EventTokens, BossPoints and Wins; Gold
	/// takes its price from the item manager, and ChestCount and None ignore it.
	/// </summary>
	public int costAmount;
	public int rarityValue;

	// item
	public Item rewardItem;
    /// <summary>
    /// Quantity granted for Gem, Skull, Heart, EventTokens and Chest rewards, and the number
    /// RewardIcon puts in front of those names.
    /// </summary>
    public int rewardAmount;
    // item
    public ItemSide rewardItemSide;
    // playerentity
    public PlayerEntity rewardPlayerEntity;
    // chest
    public Chest rewardChest;
    // altskin
    public int rewardAltSkinNumber;

    // used for item of the day, can ignore for seasonal
    public bool itemOfTheDay;

    /// <summary>
    /// Both resolves to the current mode, so the same reward is evil in villain mode and good
    /// otherwise; Good is the only other value that reaches the final false.
    /// </summary>
    public bool IsItemSideEvil()
    {
        if (rewardItemSide == ItemSide.Both)
        {
            return InVillainMode();
        }
        if (rewardItemSide == ItemSide.Evil)
        {
            return true;
        }
        // else its good
        return false;
    }

    /// <summary>
    /// Gold ignores costAmount and uses the item-of-the-day gold price for the current mode; every
    /// other type returns costAmount, widened to double so both kinds of price share one return
    /// type.
    /// </summary>
    public double GetCost()
    {
        if (costType == CostsType.Gold)
        {
            return GetItemManager().GetItemOfTheDayGoldCost(InVillainMode());
        }
        return costAmount;
    }

    /// <summary>
    /// Steps and Wins are goals to reach rather than payments, and EventTokens and ChestCount are
    /// claims; Gems, Gold, BossPoints and None all fall to "Buy?".
    /// </summary>
    public string GetPurchaseConfirmText()
    {
        switch (costType)
        {
            case CostsType.Steps:
                return "Reach";
            case CostsType.Wins:
                return "Win";
            case CostsType.EventTokens:
                return "Claim?";
            case CostsType.ChestCount:
                return "Claim?";
            default:
                return "Buy?";
        }
    }

    /// <summary>
    /// Only the three spendable currencies raise a notification; threshold costs such as Steps or
    /// Wins show nothing here.
    /// </summary>
    public void ShowCantAffordNotification()
    {
        if (costType == CostsType.Gold)
        {
            GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gold);
        }
        else if (costType == CostsType.Gems)
        {
            GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
        }
        else if (costType == CostsType.BossPoints)
        {
            GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.BossPoints);
        }
    }

    // returns true if successful purchase
    public bool GiveReward()
    {
        // cant give already unlocked rewards
        // unless its a one time event reward, where the event increases, but stays unlocked
        if (IsUnlocked() && costType != CostsType.EventTokens)
        {
            // IsUnlocked can only be true for Skin and Item rewards, so every other type can be
            // given again; returning here deducts nothing.
            return false;
        }
        // check if affordable
        bool affordable = CanAfford();
        if (!affordable)
        {
            // Returning before the deductions below means a failed check leaves every balance
            // untouched.
            return false;
        }

        // deduct cost
        if (costType == CostsType.Gems)
        {
            // GetCost is a double, so gems and boss points are cast to int before negating;
            // costAmount 50 gems becomes AddGems(-50). Steps, Wins, EventTokens, ChestCount and
            // None deduct nothing because they are thresholds.
            GetGameManager().AddGems(-1 * (int)GetCost());
        }
        if (costType == CostsType.Gold)
        {
            GetGameManager().AddGold(-1 * GetCost());
        }
        if (costType == CostsType.BossPoints)
        {
            GetGameManager().AddEarnedBossPoints(-1 * (int)GetCost());
        }

        // give the reward
        switch (rewardType)
        {
            case RewardType.Gem:
                GetGameManager().AddGems(rewardAmount);
                break;
            case RewardType.Skin:
                rewardPlayerEntity.UnlockAltSkin(rewardAltSkinNumber);
                break;
            case RewardType.Skull:
                // Skulls feed the evil boss point pool and Hearts the good one, matching the
                // castles named in GetDesc.
                GetGameManager().AddEvilEarnedBossPoints(rewardAmount);
                break;
            case RewardType.Heart:
                GetGameManager().AddGoodEarnedBossPoints(rewardAmount);
                break;
            case RewardType.NewCharacter:
                rewardPlayerEntity.PurchasePlayer();
                // Besides PurchasePlayer, an unlock flag of 1 is saved under the entity's ID
                // followed by "Unlocked".
                GetSaveManager().SaveData(rewardPlayerEntity.entityID + "Unlocked", 1);
                break;
            case RewardType.Item:
                // Purchases the same side that IsUnlocked checks, so ownership and purchase agree
                // for Both-side items.
                rewardItem.Purchase(this.itemOfTheDay, IsItemSideEvil());
                break;
            case RewardType.EventTokens:
                GetWeeklyEventManager().IncreaseWeeklyEventNoCheck(rewardAmount);
                break;
            case RewardType.Chest:
                // A Chest reward with no chest assigned grants nothing here but still reaches the
                // true return.
                if (rewardChest != null)
                {
                    rewardChest.AddChestAmount(rewardAmount);
                }
                break;
        }
        // Token costs are never spent; instead the claimed-reward counter rises by one, for
        // example from 2 to 3. RewardIcon compares that counter with its rewardNumber to pick the
        // next slot to animate, and this is why token rewards skip the unlocked check above.
        if (costType == CostsType.EventTokens)
        {
            // increase reward claimed
            GetWeeklyEventManager().SaveWeeklyEventReward(GetWeeklyEventManager().GetWeeklyEventReward() + 1);
        }

        // Refreshing after the balances change lets open panels show the new amounts and claimed
        // states.
        GetUIManager().UpdatePanels();

        return true;
    }

    // can be unlocked, or bought
    public bool IsUnlocked()
    {
        // Only skins and items record ownership; every other type reports false.
        bool unlocked = false;
        switch (rewardType)
        {
            case RewardType.Skin:
                unlocked = rewardPlayerEntity.IsAltSkinUnlocked(rewardAltSkinNumber);
                break;
            case RewardType.Item:
                unlocked = rewardItem.IsUnlocked(IsItemSideEvil());
                break;
        }
        return unlocked;
    }

    /// <summary>
    /// Every threshold uses &gt;=, so an exact match is enough: 100 gems afford costAmount 100.
    /// Gold is checked against the same price GetCost returns, Wins counts victories for the
    /// current mode, and unlisted types fall through to false.
    /// </summary>
    public bool CanAfford()
    {
        switch (costType)
        {
            case CostsType.Gems:
                if (GetGameManager().GetGems() >= costAmount)
                {
                    return true;
                }
                break;
            case CostsType.Steps:
                if (GetGameManager().GetDistance() >= costAmount)
                {
                    return true;
                }
                break;
            case CostsType.EventTokens:
                if (GetWeeklyEventManager().GetWeeklyEventAmount() >= costAmount)
                {
                    return true;
                }
                break;
            case CostsType.Gold:
                if (GetGameManager().GetGold() >= GetItemManager().GetItemOfTheDayGoldCost(InVillainMode()))
                {
                    return true;
                }
                break;
            case CostsType.BossPoints:
                if (GetGameManager().GetEarnedBossPoints() >= costAmount)
                {
                    return true;
                }
                break;
            case CostsType.Wins:
                if (GetGameManager().GetVictoryCount(InVillainMode()) >= costAmount)
                {
                    return true;
                }
                break;
            case CostsType.ChestCount:
                // checking if a chest counter has been exceeded, can release from that chest
                if (rewardChest.ChestCounterExceeded())
                {
                    return true;
                }
                break;
            case CostsType.None:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Types not listed, and a Chest with no chest assigned, return an empty string.
    /// </summary>
    public string GetDesc()
    {
        string desc = string.Empty;
        switch (rewardType)
        {
            case RewardType.Gem:
                desc = "Spend Gems on all sorts of useful benefits!";
                break;
            case RewardType.Skin:
                // The skin number must match an existing alt skin, since its description is read
                // straight from the lookup.
                desc = rewardPlayerEntity.GetAltSkinByNumber(rewardAltSkinNumber).altSkinDesc;
                break;
            case RewardType.Skull:
                desc = "Spend Skulls in the Evil Castle.";
                break;
            case RewardType.Heart:
                desc = "Spend Hearts in the Good Castle.";
                break;
            case RewardType.EventTokens:
                desc = "Tokens unlock event rewards.";
                break;
            case RewardType.Chest:
                if (rewardChest != null)
                {
                    desc = rewardChest.chestDesc;
                }
                break;
            case RewardType.NewCharacter:
                if (rewardPlayerEntity.IsEvil())
                {
                    desc = rewardPlayerEntity.GetPlayerDesc();
                }
                else
                {
                    desc = rewardPlayerEntity.GetPlayerDesc();
                }
                break;
            case RewardType.Item:
                desc = rewardItem.GetDesc();
                break;
        }
        return desc;
    }

    /// <summary>
    /// Counted types return a plural unit that RewardIcon prefixes with the amount, so rewardAmount
    /// 1500 with Gem shows the nice form of 1500 followed by " Gems"; skins add " Skin" and chests
    /// " Chests".
    /// </summary>
    public string GetRewardName()
    {
        string rewardName = string.Empty;
        switch (rewardType)
        {
            case RewardType.EventTokens:
                rewardName = "Tokens";
                break;
            case RewardType.Gem:
                rewardName = "Gems";
                break;
            case RewardType.Skin:
                rewardName = rewardPlayerEntity.GetAltSkinByNumber(rewardAltSkinNumber).altSkinName + " Skin";
                break;
            case RewardType.Skull:
                rewardName = "Skulls";
                break;
            case RewardType.Heart:
                rewardName = "Hearts";
                break;
            case RewardType.Chest:
                if (rewardChest != null)
                {
                    rewardName = rewardChest.chestName + " Chests";
                }
                break;
            case RewardType.NewCharacter:
                if (rewardPlayerEntity.IsEvil())
                {
                    rewardName = rewardPlayerEntity.GetEntityName();
                }
                else
                {
                    rewardName = rewardPlayerEntity.GetEntityName();
                }
                break;
            case RewardType.Item:
                rewardName = rewardItem.itemName;
                break;
        }
        return rewardName;
    }

    /// <summary>
    /// Items and chests carry their own sprites; all other types share the UI manager's icon for
    /// their rewardType.
    /// </summary>
    public Sprite GetRewardIcon()
    {
        if (rewardType == RewardType.Item)
        {
            return rewardItem.itemIcon;
        }
        else if (rewardType == RewardType.Chest)
        {
            return rewardChest.chestIcon;
        }
        else
        {
            // return skin, gem, heart, skull icon
            return GetUIManager().GetRewardIcon(rewardType);
        }

    }
}


/// <summary>
/// One UI slot showing a Reward; the view button passes the stored reward into a notification.
/// </summary>
public class RewardIcon : GameClass
{
    /// <summary>
    /// These flags let the same slot hide its cost section or claimed marker depending on where it
    /// is used.
    /// </summary>
    public bool showCost;
    public bool showClaimed;

    public Text rewardName;
    public Image rewardIcon;
    public UICharacterIcon rewardCharacterIcon;
    public Expandable expandable;

    // cost section
    public Transform costHolder;
    public Text costAmount;
    public Text rewardClaimed;
    public Image costIcon;

    // saving the active reward, to show details of upon clicking
    public Reward activeReward;

    /// <summary>
    /// Position of this slot in the weekly event reward sequence, compared with the claimed count
    /// to decide claimed and pulsing states.
    /// </summary>
    public int rewardNumber;

    public void PressViewButton()
    {
        GetUIManager().ShowNotification(NotificationType.ViewReward, activeReward);
    }

    /// <summary>
    /// A null reward clears both icons and hides the cost section but leaves the claimed marker as
    /// it was.
    /// </summary>
    public void UpdateRewardIcon(Reward newReward)
    {
        activeReward = newReward;
        ChangeIcon();
        if (activeReward != null)
        {
            // Items, skins and new characters are single things, so their names get no amount
            // prefix.
            if (activeReward.rewardType == RewardType.Item || activeReward.rewardType == RewardType.Skin || activeReward.rewardType == RewardType.NewCharacter)
            {
                rewardName.text = activeReward.GetRewardName();
            }
            else
            {
                rewardName.text = ConvertNumberToNiceNumber(activeReward.rewardAmount) + " " + activeReward.GetRewardName();
            }
        }
        if (showClaimed && newReward != null)
        {
            if (newReward.IsUnlocked())
            {
                rewardClaimed.gameObject.SetActive(true);
            }
            else
            {
                rewardClaimed.gameObject.SetActive(false);
            }
        }
        // hide or show the cost holder; a cleared icon shows no cost
        if (!showCost || activeReward == null)
        {
            if (costHolder != null)
            {
                costHolder.gameObject.SetActive(false);
            }
        }
        else
        {
            if (costHolder != null)
            {
                costHolder.gameObject.SetActive(true);
            }
            // costIcon and costAmount are used without a null check, unlike costHolder, so any
            // slot with showCost set needs them assigned.
            costIcon.sprite = GetUIManager().GetCostIcon(activeReward.costType);
            costAmount.text = ConvertNumberToNiceNumber(activeReward.GetCost());

            // check if its an event reward, if so hide it if claimed
            if (activeReward.costType == CostsType.EventTokens)
            {
                // For token-cost rewards, claimed state comes from the weekly event manager by
                // rewardNumber and overrides the marker set from IsUnlocked above.
                if (GetWeeklyEventManager().IsEventRewardClaimed(rewardNumber))
                {
                    rewardClaimed.gameObject.SetActive(true);
                    costIcon.gameObject.SetActive(false);
                    // stop the expanding animation
                    expandable.StopConstantExpand();
                }
                else
                {
                    rewardClaimed.gameObject.SetActive(false);
                    costIcon.gameObject.SetActive(true);
                    // Only the slot that is both affordable and next in sequence pulses: with 30
                    // tokens and 2 rewards claimed, slot 2 costing 25 pulses, but slot 3 costing
                    // 20 does not because it is not next.
                    if (activeReward.GetCost() <= GetWeeklyEventManager().GetWeeklyEventAmount() && rewardNumber == GetWeeklyEventManager().GetWeeklyEventReward())
                    {
                        // start the expanding animation
                        expandable.StartConstantExpand();
                    }
                    else
                    {
                        // stop the expanding animation
                        expandable.StopConstantExpand();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Skins and new characters draw their skeleton in the character icon; every other type uses a
    /// plain sprite.
    /// </summary>
    void ChangeIcon()
    {
        // reset all icons to they are off, then turn on necessary
        HideIcons();
        if (activeReward != null)
        {
            if (activeReward.rewardType == RewardType.Skin)
            {
                rewardCharacterIcon.gameObject.SetActive(true);
                rewardCharacterIcon.SetImage(activeReward.rewardPlayerEntity.GetAltSkinByNumber(activeReward.rewardAltSkinNumber).GetSkeleton());
            }
            else if (activeReward.rewardType == RewardType.NewCharacter)
            {
                rewardCharacterIcon.gameObject.SetActive(true);
                rewardCharacterIcon.SetImage(activeReward.rewardPlayerEntity.GetSkeleton());
            }
            else
            {
                // item, vfx, skull, heart, gem, will have their native icon
                rewardIcon.gameObject.SetActive(true);
                rewardIcon.sprite = activeReward.GetRewardIcon();
            }
        }
    }

    /// <summary>
    /// Called first in ChangeIcon, so switching a slot from a character reward to a gem reward
    /// never leaves both icons showing.
    /// </summary>
    void HideIcons()
    {
        rewardIcon.gameObject.SetActive(false);
        rewardCharacterIcon.gameObject.SetActive(false);
    }
}
