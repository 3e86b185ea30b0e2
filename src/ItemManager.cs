/*
 * Manages the item lists for the good and villain sides and runs the shop's daily offers,
 * switching lists by InVillainMode. Each side has one item slot and one potion slot. The chosen
 * item IDs, purchase flags and gold costs are stored as save data under keys built from the side
 * and slot names. The refresh path runs from a 25-gem confirmation or Refresh into
 * RefreshItemOfTheDay. That method makes weighted random picks for all four slots, clears both
 * sides' purchase flags, reprices both sides and redraws the UI. CalculateBonuses feeds every
 * item's bonus into the level manager.
 */
using UnityEngine;
using System.Collections;

public class ItemManager : GameClass
{
	/// <summary>
	/// FindRewardById scans this array by rewardItem.itemID; the first match wins, and it returns
	/// null when nothing matches.
	/// </summary>
	public Reward[] rewardItems;
	public Item[] goodAllItems;
	public Item[] evilAllItems;
	public Item[] goodPrestigeItems;
	public Item[] evilPrestigeItems;

	/// <summary>
	/// Pools for the daily picks; each needs at least one item, because an empty pool makes
	/// FindARandomItem return null and DecideNewItemOfTheDay then reads its itemID.
	/// </summary>
	public Item[] goodItemsOfTheDay;
	public Item[] goodPotionsOfTheDay;
	public Item[] evilItemsOfTheDay;
	public Item[] evilPotionsOfTheDay;

	public Item goodBossKillItem;
	public Item evilBossKillItem;

	public Item GetBossKillItem()
	{
		if(InVillainMode())
		{
			return evilBossKillItem;
		}
		else
		{
			return goodBossKillItem;
		}
	}

	/// <summary>
	/// Any nonzero saved value counts as bought; ButItemOfTheDay writes 1 and ResetItemOfTheDay
	/// writes 0.
	/// </summary>
	public bool ItemOfTheDayBought(bool potion)
	{
		string itemOfTheDayName = GetItemOfTheDayName(potion);

		if(GetSaveManager().GetSaveData(itemOfTheDayName) != 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Evil-list items are reset with true and good-list items with false.
	/// </summary>
	public void Reset()
	{
		for(int i = 0; i < goodAllItems.Length; i++)
		{
			goodAllItems[i].Reset(false);
		}

		for(int i = 0; i < evilAllItems.Length; i++)
		{
			evilAllItems[i].Reset(true);
		}
	}

	public void ButItemOfTheDay(bool potion)
	{
		GetSaveManager().SaveData(GetItemOfTheDayName(potion), 1);
	}

	/// <summary>
	/// Clears the slot's purchase for both sides, since the new offers are picked for both.
	/// </summary>
	public void ResetItemOfTheDay(bool potion)
	{
		string slot = potion ? "Potion" : "Item";
		GetSaveManager().SaveData("ItemOfTheDayBoughtGood" + slot, 0);
		GetSaveManager().SaveData("ItemOfTheDayBoughtEvil" + slot, 0);
	}

	/// <summary>
	/// For example, villain mode with potion true builds "ItemOfTheDayBoughtEvilPotion", one of the
	/// keys ResetItemOfTheDay clears.
	/// </summary>
	public string GetItemOfTheDayName(bool potion)
	{
		string itemOfTheDayName = "ItemOfTheDayBought";

		if(InVillainMode())
		{
			itemOfTheDayName += "Evil";
		}
		else
		{
			itemOfTheDayName += "Good";
		}

		if(potion)
		{
			itemOfTheDayName += "Potion";
		}
		else
		{
			itemOfTheDayName += "Item";
		}

		return itemOfTheDayName;
	}

	/// <summary>
	/// Reads the side's stored price, which SetItemOfTheDayGoldCost writes from GameManager's
	/// calculation.
	/// </summary>
	public double GetItemOfTheDayGoldCost(bool evil)
	{
		string side = "Good";
		
		if(evil)
		{
			side = "Evil";
		}
		
		return GetSaveManager().GetSaveDataDouble("ItemOfTheDayGoldCost" + side);
	}

	public void SetItemOfTheDayGoldCost(bool evil)
	{
		string side = "Good";
		
		if(evil)
		{
			side = "Evil";
		}

		GetSaveManager().SaveDataDouble("ItemOfTheDayGoldCost" + side, GetGameManager().CalculateItemOfTheDayPrice(evil));
	}

	/// <summary>
	/// Reads the int saved under "ItemOfTheDay" plus side and slot, casts it to ItemID and returns
	/// the matching reward, or null if none matches.
	/// </summary>
	public Reward GetRewardOfTheDay(bool potion)
	{
		if(InVillainMode())
		{
			if(potion)
			{
				return FindRewardById((ItemID)GetItemOfTheDay("EvilPotion"));
			}
			else
			{
				return FindRewardById((ItemID)GetItemOfTheDay("EvilItem"));
			}
		}
		else
		{
			if(potion)
			{
				return FindRewardById((ItemID)GetItemOfTheDay("GoodPotion"));
			}
			else
			{
				return FindRewardById((ItemID)GetItemOfTheDay("GoodItem"));
			}
		}
	}

	public Reward FindRewardById(ItemID itemID)
	{
		for(int i = 0; i < rewardItems.Length; i++)
		{
			if(rewardItems[i].rewardItem.itemID == itemID)
			{
				return rewardItems[i];
			}
		}

		return null;
	}

	public void StartRefreshItemOfTheDay()
	{
		GetUIManager().ShowNotification(NotificationType.RefreshItemShop);
	}

	public void ConfirmRefreshItemOfTheDay()
	{
		// The 25 gems are deducted before the refresh runs; with fewer gems, nothing changes
		// except a notification.
		if(GetGameManager().GetGems() >= 25)
		{
		GetGameManager().AddGems(-25);

		RefreshItemOfTheDay();
		}
		else
		{
			GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
		}
	}

	public void Refresh () 
	{
		RefreshItemOfTheDay();
		// Refresh also unpresses both shop locations after rerolling.
		GetLevelManager().FindLocationById(LocationID.EvilShop).UnPressLocation();
		GetLevelManager().FindLocationById(LocationID.GoodShop).UnPressLocation();
	}

	public void RefreshItemOfTheDay()
	{
		// New picks are saved first, then purchase flags are cleared so the new offers can be
		// bought, and only then are prices and UI updated.
		DecideNewItemOfTheDay();
		ResetItemOfTheDay(true);
		ResetItemOfTheDay(false);

		SetItemOfTheDayGoldCost(true);
		SetItemOfTheDayGoldCost(false);

		GetUIManager().UpdatePanels();
		GetUIManager().coreUI.SetButtons();
	}

	public void DecideNewItemOfTheDay()
	{
		SaveSpecificItemOfTheDay("GoodItem", FindARandomItem(goodItemsOfTheDay).itemID);
		SaveSpecificItemOfTheDay("GoodPotion", FindARandomItem(goodPotionsOfTheDay).itemID);

		SaveSpecificItemOfTheDay("EvilItem", FindARandomItem(evilItemsOfTheDay).itemID);
		SaveSpecificItemOfTheDay("EvilPotion", FindARandomItem(evilPotionsOfTheDay).itemID);
	}

	public void Initialize()
	{

	}

	public int GetItemOfTheDay(string itemType)
	{
		return GetSaveManager().GetSaveData("ItemOfTheDay" + itemType);
	}

	public void SaveSpecificItemOfTheDay(string itemType, ItemID itemID)
	{
		GetSaveManager().SaveData("ItemOfTheDay" + itemType, (int)itemID);
	}

	public Item FindItemById(ItemID itemID)
	{
		// Only the current side's list is searched, so an ID from the other side returns null.
		Item[] itemsToCheck = goodAllItems;

		if(InVillainMode())
		{
			itemsToCheck = evilAllItems;
		}

		for(int i = 0; i < itemsToCheck.Length; i++)
		{
			if(itemsToCheck[i].itemID == itemID)
			{
				return itemsToCheck[i];
			}
		}	

		return null;
	}

	/// <summary>
	/// Weighted pick: for weights 1, 3 and 5 the total is 9, and Random.Range(0, 9) yields 0 to 8.
	/// Then 0 selects the first item, 1 to 3 the second and 4 to 8 the third. With an empty array
	/// the total is 0 and the method returns null.
	/// </summary>
	public Item FindARandomItem(Item[] itemsToCheck)
	{
		int maxChanceValue = 0;
		int chosenNumber = 0;
		int runningTotal = 0;

		for(int i = 0; i < itemsToCheck.Length; i++)
		{
			maxChanceValue += GetRarityValue(itemsToCheck[i].GetItemRarity());
		}

		chosenNumber = Random.Range(0, maxChanceValue);

		for(int i = 0; i < itemsToCheck.Length; i++)
		{
			runningTotal += GetRarityValue(itemsToCheck[i].GetItemRarity());

			if( runningTotal > chosenNumber)
			{
				return itemsToCheck[i];
			}
		}

		return null;
	}

	public int GetRarityValue(ItemRarity itemRarity)
	{
		// Epic weighs 1 and Rare 3; any other rarity weighs 5.
		if(itemRarity == ItemRarity.Epic)
		{
			return 1;
		}
		else if(itemRarity == ItemRarity.Rare)
		{
			return 3;
		}
		else	
		{
			return 5;
		}
	}

	/// <summary>
	/// number is a zero-based index into the current side's owned items, kept in array order; an
	/// index at or past the owned count gives null.
	/// </summary>
	public Item GetItemByOrder(int number)
	{
		ArrayList ownedItems = new ArrayList();

		Item[] itemsToCheck = goodAllItems;

		if(InVillainMode())
		{
			itemsToCheck = evilAllItems;
		}

		for(int i = 0; i < itemsToCheck.Length; i++)
		{
			if(itemsToCheck[i].IsOwned(InVillainMode()))
			{
				ownedItems.Add(itemsToCheck[i]);
			}
		}	

		if(number < ownedItems.Count && (Item)(ownedItems[number]) != null)
		{
			return (Item)(ownedItems[number]);
		}
		else
		{
			return null;
		}
		
	}

	/// <summary>
	/// Returns how many items on the current side are owned.
	/// </summary>
	public int GetAcitveItemNumber()
	{
		ArrayList ownedItems = new ArrayList();

		int ownedCount = 0;

		
		Item[] itemsToCheck = goodAllItems;
		
		if(InVillainMode())
		{
			itemsToCheck = evilAllItems;
		}
		
		for(int i = 0; i < itemsToCheck.Length; i++)
		{
			if(itemsToCheck[i].IsOwned(InVillainMode()))
			{
				ownedItems.Add(itemsToCheck[i]);
			}
		}	
		
		for(int i = 0; i < ownedItems.Count; i++)
		{
			ownedCount++;
		}

		return ownedCount;
	}

	/// <summary>
	/// Offers the next unowned prestige item through a claim-reward notification using its matching
	/// reward.
	/// </summary>
	public void PurchaseNextPrestigeItem()
	{
		Item item = GetNextPrestigeItem();

		GetUIManager().ShowNotification(NotificationType.ClaimReward, FindRewardById(item.itemID));
	}

	/// <summary>
	/// Returns the first unowned prestige item, so array order sets purchase order; returns null
	/// once all are owned.
	/// </summary>
	public Item GetNextPrestigeItem()
	{
		Item[] itemsToCheck = goodPrestigeItems;

		if(InVillainMode())
		{
			itemsToCheck = evilPrestigeItems;
		}

		for(int i = 0; i < itemsToCheck.Length; i++)
		{
			if(!itemsToCheck[i].IsOwned(InVillainMode()))
			{
				return itemsToCheck[i];
			}
		}

		return null;
	}

	public void CalculateBonuses(bool evil)
	{
		// Both item lists add their bonuses to the chosen side's totals; itemEvil tells
		// GetBonusAmount which list each item came from.
		CalculateBonus(goodAllItems, evil, false);
		CalculateBonus(evilAllItems, evil, true);
	}

	public void CalculateBonus(Item[] itemToCheck, bool sideEvil, bool itemEvil)
	{
		for(int i = 0; i < itemToCheck.Length; i++)
		{
			GetLevelManager().IncreaseBonusAmount(itemToCheck[i].bonusID, itemToCheck[i].GetBonusAmount(sideEvil, itemEvil), sideEvil);
		}	
	}

}
