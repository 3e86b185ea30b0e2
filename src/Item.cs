using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Defines one shop item and keeps its per-side state in the save manager, under keys joining
/// itemID, "Quantity", "Power" or "Unlocked", and "Good" or "Evil". Consumables track a stock and
/// an applied power count; other items are unlocked once. Purchase, UseItem and GetBonusAmount read
/// and write those keys, then refresh UI buttons and recalculate level bonuses.
/// </summary>
public class Item : GameClass {

	public ItemID itemID;
	public ItemType itemType;
	public ItemRarity itemRarity;
	public ItemClass itemClass;
	public bool affectsBoth;

	public string itemName;
	public string itemDesc;
	public Sprite itemIcon;

	public BonusID bonusID;
	public double effectValue;

	public ItemRarity GetItemRarity(){
		return itemRarity;
	}

	public string GetRarityText(){
		if (itemRarity == ItemRarity.Common) {
			return "<color=#10CDFFFF>Common</color>";
		} else if (itemRarity == ItemRarity.Rare) {
			return "<color=#FF0000FF>Rare</color>";
		} else if (itemRarity == ItemRarity.Epic) {
			return "<color=#DD00F5FF>Epic</color>";
		}

		return string.Empty;
	}

	public string GetActiveText(){
		if (itemType == ItemType.Active) {
			return "Activate";
		}else if (itemType == ItemType.Consumable) {
			return "Consume";
		}else if (itemType == ItemType.Passive) {
			return "Passive";
		}

		return string.Empty;
	}

	public void Purchase(bool purchaseItemOfTheDay,bool side){	
		// Does nothing if this side is already unlocked; consumables are added to stock rather
		// than unlocked, so each call adds one. The item-of-the-day call is told whether the item
		// is a potion.
		if (!IsUnlocked (side) ) {
			if (itemType == ItemType.Consumable) {
				AddItemQuantity (1, side);
			} else {
				Unlock (side);
			}

			if(purchaseItemOfTheDay){
				if (itemClass == ItemClass.Potion) {
					GetItemManager ().ButItemOfTheDay (true);
				} else {
					GetItemManager ().ButItemOfTheDay (false);
				}
			}
				
			GetUIManager ().UpdatePanels ();
			GetUIManager ().coreUI.SetButtons ();
			GetLevelManager ().CalculateBonuses ();
		} 
	}

	public string GetDesc(){

		return itemDesc;
	}

	public double GetEffectValue(){
		return effectValue;
	}

	public double GetBonusAmount(bool isSideEvil, bool isItemEvil){
		// Returns zero for an item of the other side unless affectsBoth is set. A consumable with
		// effectValue 0.1 and power 3 gives 0.3; other items give effectValue once unlocked on the
		// item's own side.
		if (isItemEvil != isSideEvil && affectsBoth == false) {
			return 0;
		}

		if (itemType == ItemType.Consumable) {
			return GetItemPowerBonus (isSideEvil);
		} else {

			if (IsUnlocked (isItemEvil)) {
				return GetEffectValue ();
			}
		}
	
		return 0;
	}

	public void AddItemQuantity(int amount, bool evil){
		SetItemQuantity (GetItemQuantity (evil) + amount, evil);
	}

	public void SetItemQuantity(int amount, bool evil){
		
		// Good and evil stocks are stored under separate keys, so each side keeps its own count.
		string side = "Good";
		if (evil) {
			side = "Evil";
		}

		GetSaveManager ().SaveData (itemID + "Quantity" + side, amount);
	}

	public int GetItemQuantity(bool evil){
		if (itemType != ItemType.Consumable) {
			return 0;
		}

		string side = "Good";
		if (evil) {
			side = "Evil";
		}

		return GetSaveManager ().GetSaveData (itemID + "Quantity" + side);
	}

	public bool IsUnlocked(bool evil){
		string side = "Good";
		if (evil) {
			side = "Evil";
		}

		if (GetSaveManager ().GetSaveData (itemID + "Unlocked" + side) == 1) {
			return true;
		}

		return false;
	}

	public void Unlock(bool evil){
		string side = "Good";
		if (evil) {
			side = "Evil";
		}

		GetSaveManager ().SaveData (itemID + "Unlocked" + side, 1);
	}

	public bool IsOwned(bool evil){

		if (itemType == ItemType.Consumable) {
			if (GetItemQuantity (evil) > 0) {
				return true;
			}
		} else {
			if (IsUnlocked (evil)) {
				return true;
			}
		}

		return false;
	}

	public void UseItem(){

		// The side follows the current mode. One stock unit becomes one power level, then bonuses
		// are recalculated. Non-consumables and empty stock do nothing.
		bool evil = InVillainMode ();

		if (itemType == ItemType.Consumable) {
			if (GetItemQuantity (evil) > 0) {
				AddItemPower (1, evil);
				AddItemQuantity (-1, evil);

				GetUIManager ().coreUI.SetButtons ();
				GetLevelManager ().CalculateBonuses ();
			}
		} 
	}

	public double GetItemPowerBonus(bool evil){
		return effectValue * GetItemPower (evil);
	}

	public void AddItemPower(int amount, bool evil){
		SetItemPower (GetItemPower (evil) + amount, evil);
	}

	public void SetItemPower(int amount, bool evil){

		string side = "Good";
		if (evil) {
			side = "Evil";
		}

		GetSaveManager ().SaveData (itemID + "Power" + side, amount);
	}

	public int GetItemPower(bool evil){
		if (itemType != ItemType.Consumable) {
			return 0;
		}
		string side = "Good";
		if (evil) {
			side = "Evil";
		}

		return GetSaveManager ().GetSaveData (itemID + "Power" + side);
	}

	public void Reset(bool evil){
		// Clears only the applied power; stock quantity and unlock flags stay as they are.
		SetItemPower (0, evil);
	}

}
