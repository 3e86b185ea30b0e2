using UnityEngine;
using static Scene;

/// <summary>The Main scene's weekly events, seasonal track, redeem codes and cheats.</summary>
public static partial class MainScene
{
    /// <summary>A reward: what it gives, and what it costs in which currency.</summary>
    public static Reward Reward(Transform holder, string name, RewardType type, int amount, CostsType costType = CostsType.Gold, int cost = 0)
    {
        Reward reward = Make<Reward>(name, holder);
        reward.rewardType = type;
        reward.rewardAmount = amount;
        reward.costType = costType;
        reward.costAmount = cost;
        return reward;
    }

    /// <summary>A weekly event: its type, its text and its reward tiers.</summary>
    public static WeeklyEvent WeeklyEvent(WeeklyEventType type, string title, string desc, int subAmount)
    {
        WeeklyEvent weeklyEvent = Make<WeeklyEvent>(type + "Event", game.weeklyEventManager);
        weeklyEvent.weeklyEventType = type;
        weeklyEvent.eventTitle = title;
        weeklyEvent.eventDesc = desc;
        weeklyEvent.subAmountToCheck = subAmount;
        weeklyEvent.eventRewards = new[]
        {
            Reward(weeklyEvent.transform, type + "Tier1", RewardType.Gem, 10, CostsType.EventTokens, 5),
            Reward(weeklyEvent.transform, type + "Tier2", RewardType.Gold, 5000, CostsType.EventTokens, 15),
            Reward(weeklyEvent.transform, type + "Tier3", RewardType.Gem, 50, CostsType.EventTokens, 30),
        };
        return weeklyEvent;
    }

    static partial void Events()
    {
        Cheats();
        game.weeklyEventManager.weeklyEvents = new[]
        {
            WeeklyEvent(WeeklyEventType.Distance, "Long March", "Walk to earn event tokens.", 10),
            WeeklyEvent(WeeklyEventType.Battles, "Warlords", "Win final battles to earn event tokens.", 1),
            WeeklyEvent(WeeklyEventType.BossKills, "Boss Hunt", "Beat bosses to earn event tokens.", 1),
        };
    }

    /// <summary>A cosmetic cheat: its id, name and gem price.</summary>
    public static Cheat Cheat(CheatID id, string name, int cost, string desc)
    {
        Cheat cheat = Make<Cheat>(id.ToString(), game.cheatManager);
        cheat.cheatID = id;
        cheat.itemName = name;
        cheat.itemCost = cost;
        cheat.desc = desc;
        cheat.effectValue = new double[] { 1 };
        return cheat;
    }

    static void Cheats()
    {
        game.cheatManager.cheats = new[]
        {
            Cheat(CheatID.CheatBigHead, "Big Heads", 50, "Every hero gets a big head."),
            Cheat(CheatID.CheatTiny, "Tiny Heroes", 50, "Every hero shrinks."),
            Cheat(CheatID.CheatSheep, "Sheep", 75, "Every enemy looks like a sheep."),
            Cheat(CheatID.CheatUpsideDown, "Upside Down", 75, "The world turns over."),
            Cheat(CheatID.CheatCrown, "Crowns", 100, "Every hero wears a crown."),
            Cheat(CheatID.CheatFurries, "Furries", 100, "Every hero wears fur."),
            Cheat(CheatID.CheatStarwars, "Light Swords", 150, "Swords glow."),
            Cheat(CheatID.CheatCheekyMode, "Cheeky", 150, "A cheeky look."),
        };
    }
}
