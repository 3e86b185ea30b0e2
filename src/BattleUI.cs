/*
 * Fills the end-of-battle panel from the level's outcome. The winning side gets "Victory" and its
 * percentage win bonus, while the losing side gets "Defeat" and a blank bonus line. Both sides
 * then show the first player skeleton of their side and their unearned boss points as a "+"
 * reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleUI : UITab 
{
    public Text evilOutcomeText;
    public Text goodOutcomeText;
    public Text evilReward;
    public Text goodReward;
    public Text evilBonus;
    public Text goodBonus;

    public UICharacterIcon evilIcon;
    public UICharacterIcon goodIcon;

	public override void UpdatePanel()
    {
		// GetVictoryBonus and GetFirstPlayerSkeleton take true for the evil side and false for the
		// good side.
		if (GetLevelManager ().EvilVictory ()) 
		{
            evilBonus.text = "+" + GetGameManager().GetVictoryBonus(true).ToString() + "% win bonus";
			goodBonus.text = string.Empty;
			evilOutcomeText.text = "Victory";
			goodOutcomeText.text = "Defeat";
		} 
		else 
		{
			goodBonus.text = "+" + GetGameManager().GetVictoryBonus(false).ToString() + "% win bonus";
			evilBonus.text = string.Empty;
			evilOutcomeText.text = "Defeat";
			goodOutcomeText.text = "Victory";
		}
		evilIcon.SetImage (GetEntityManager ().GetFirstPlayerSkeleton (true));
		goodIcon.SetImage (GetEntityManager ().GetFirstPlayerSkeleton (false));
		evilReward.text = "+" + ConvertNumberToNiceNumber(GetGameManager().GetUnearnedEvilBossPoints());
		goodReward.text = "+" + ConvertNumberToNiceNumber(GetGameManager().GetUnearnedGoodBossPoints());
    }
}
