/*
 * Handles code entry. Each button picks a symbol from codeNumbers, and CheckCode joins the chosen
 * symbols in button order and compares the result with every known code. A code not yet claimed
 * grants its reward and is marked as claimed in save data. An already claimed code shows a
 * duplicate notice, and no match at all shows a no-codes notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class CodeUI : UITab
{
    public CodeButton[] codeButtons;
    public string[] codeNumbers;
    public Code[] codes;
    
	public override void UpdatePanel()
	{
		for (int a = 0; a < codeButtons.Length; a++) {
			codeButtons [a].UpdateButton ();
		}
    }

    public int UpdateCodeNumber(int number)
    {
        // Wraps the index; for example, with ten symbols, 10 becomes 0 and -1 becomes 9.
        if (number >= codeNumbers.Length)
        {
            number = 0;
        }
        else if (number < 0)
        {
            number = codeNumbers.Length - 1;
        }
        return number;
    }

    public string GetCodeNumber(int number)
    {
        return codeNumbers[number];
    }

    public void CheckCode()
    {
        string enteredCode = string.Empty;
        for (int a = 0; a < codeButtons.Length; a++)
        {
            enteredCode += codeNumbers[codeButtons[a].GetCodeNumber()];
        }
        
        bool codeFound = false;
        for (int a = 0; a < codes.Length; a++)
        {
            if (enteredCode == codes[a].cheatCode)
            {
                codeFound = true;
                // Claim state is stored under "Code" plus the code text, so each code pays out
                // once per save.
                if (GetSaveManager().GetSaveData("Code" + codes[a].cheatCode) == 0)
                {
                    GetUIManager().ShowNotification(NotificationType.ClaimCode, codes[a]);
                    GetSaveManager().SaveData("Code" + codes[a].cheatCode, 1);
                    if (codes[a].rewardType == RewardType.Gem)
                    {
                        // Gem, heart and skull amounts are stored as doubles and cast to int.
                        GetGameManager().AddGems((int)codes[a].rewardAmount);
                    } else if (codes[a].rewardType == RewardType.Gold)
                    {
                        // Gold rewards are multiples of the base gold per enemy; for example, an
                        // amount of 50 pays 50 times that base.
                        GetGameManager().AddGold(codes[a].rewardAmount * GetGameManager().CalculateBaseGoldPerEnemy());
                    } else if (codes[a].rewardType == RewardType.Heart)
                    {
                        GetGameManager().AddGoodEarnedBossPoints((int)codes[a].rewardAmount);
                    } else if (codes[a].rewardType == RewardType.Skull)
                    {
                        GetGameManager().AddEvilEarnedBossPoints((int)codes[a].rewardAmount);
                    }
                }
                else
                {
                    GetUIManager().ShowNotification(NotificationType.DuplicateCode);
                }
            }
        }
        if (codeFound == false)
        {
            GetUIManager().ShowNotification(NotificationType.NoCodes);
        }
    }
}
