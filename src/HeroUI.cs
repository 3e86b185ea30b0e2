/*
 * Shows heroes three to a page through three upgrade buttons and relabels the tab "Villains" in
 * villain mode. While enabled, it subscribes to the game manager's updateCurrency event to re-text
 * the buttons, and it unsubscribes when disabled.
 */
using UnityEngine;

public class HeroUI : UITab {

	public UpgradeButton upgradeButton1;
	public UpgradeButton upgradeButton2;
	public UpgradeButton upgradeButton3;

	public override string GetTabName(){

		if (InVillainMode ()) {
			return "Villains";
		}

		return tabName;
	}

	void OnEnable(){
		if (GetGameManager () != null) {
			GetGameManager ().updateCurrency += UpdateHeroText;
		}
	}

	void OnDisable() {
		GetGameManager ().updateCurrency -= UpdateHeroText;
	}

	public override int GetMaxPageNumber(){
		// Integer division: 7 active heroes give 7 / 3 = 2, so page 2 starts at hero index 6.
		return GetEntityManager ().GetAcitveHeroNumber () / 3;
	}

	public override void SetButtons(){
		upgradeButton1.Initialize (pageNumber * 3);
		upgradeButton2.Initialize (pageNumber * 3 + 1);
		upgradeButton3.Initialize (pageNumber * 3 + 2);
	}
		
	public override void UpdatePanel (){
		upgradeButton1.UpdateButton ();
		upgradeButton2.UpdateButton ();
		upgradeButton3.UpdateButton ();

	}
	public void UpdateHeroText(){
		upgradeButton1.UpdateText ();
		upgradeButton2.UpdateText ();
		upgradeButton3.UpdateText ();
	}
}
