/*
 * Describes one in-app purchase: its texts, rewards and save key. Non-consumable items store their
 * unlock as "IAP" + saveString + "Unlocked" = 1 in the save manager, and AlreadyUnlocked reads
 * that back. Consumables always report not unlocked.
 */
using UnityEngine;

public class IAPItem : GameClass {

	public string title;
	public string desc;
	public string promotionalText;
	public string inAppid;
	public bool consumable = true;
	public bool weeklyEvent;
	public bool seasonal;

	public Reward[] rewards;

	public string saveString;

	private string amazonPrice = string.Empty;

	public void SetAmazonPrice(string newPrice){
		amazonPrice = newPrice;
	}

	public string GetAmazonPrice(){
		return amazonPrice;
	}

	public void SetSaveString(){
		GetSaveManager ().SaveData ("IAP" + saveString + "Unlocked", 1);
	}

	public void ResetSaveString(){
		GetSaveManager ().SaveData ("IAP" + saveString + "Unlocked", 0);
	}

	public bool AlreadyUnlocked(){
		if (consumable) {
			return false;
		}

		if (GetSaveManager ().GetSaveData ("IAP" + saveString + "Unlocked") == 1) {
			return true;
		}

		return false;
	}

	public void ClaimReward(){

		// Character and skin rewards are granted on every claim and reset the players. Other
		// rewards are skipped once a non-consumable is unlocked; the flag is written only after
		// this loop.
		for (int i = 0; i < rewards.Length; i++) {
			if (rewards [i].rewardType == RewardType.NewCharacter || rewards [i].rewardType == RewardType.Skin) {
				rewards [i].GiveReward ();
				GetEntityManager ().ResetPlayers ();
			} else if(!AlreadyUnlocked()) {
				rewards [i].GiveReward ();
			}
		}

		if (!consumable) {
			SetSaveString ();
		}
	}

	public IAPItem GetIAPItem(){
		if (weeklyEvent) {
			return GetWeeklyEventManager ().GetActiveWeeklyEvent ().GetIAPItem ();
		}

		return this;
	}
}
