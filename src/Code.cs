/*
 * Data for one redeemable code: the text to match, and the reward type and amount it grants.
 */
using UnityEngine;

public class Code : GameClass 
{
    public string cheatCode;
    public RewardType rewardType;
    public double rewardAmount;
}
