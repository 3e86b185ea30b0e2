/*
 * Refreshes the gem tab. Each of the three power buttons is disabled while its matching level mode
 * is running. The captions show the gold-rain payout and the doom and dash durations, each a
 * 15-second base plus the level manager's bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemUI : UITab {

	public Button goldRainButton;
	public Button doomButton;
	public Button dashButton;

	public Text goldText;
	public Text doomText;
	public Text dashText;

	public override void UpdatePanel(){
		if (GetLevelManager ().GoldRainMode ()) {
			goldRainButton.interactable = false;
		} else {
			goldRainButton.interactable = true;
		}

		if (GetLevelManager ().DashMode ()) {
			dashButton.interactable = false;
		} else {
			dashButton.interactable = true;
		}

		if (GetLevelManager ().DoomMode ()) {
			doomButton.interactable = false;
		} else {
			doomButton.interactable = true;
		}

		goldText.text = "Rain " + ConvertNumberToNiceNumber (GetGameManager ().GetGoldForGoldRain ()) + " gold from the sky.";
		// A doom-length bonus of 5 makes this read "for 20 secs."
		doomText.text = "Rain fire, gain x25 damage for " +(15d + GetLevelManager ().GetBonus (BonusID.BonusDoomLength))+ " secs.";
		dashText.text =  "Move at x3 normal speed for " +(15d + GetLevelManager ().GetBonus (BonusID.BonusDashLength))+ " secs.";
	}
}
