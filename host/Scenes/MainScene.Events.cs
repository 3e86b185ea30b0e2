using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>The Main scene's weekly events, seasonal track, redeem codes and cheats, and their tabs.</summary>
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

    /// <summary>A row of reward icons under a panel, numbered from 0 (an event tier's number); showCost adds each price. "Claimed" shows only where the icon says so.</summary>
    public static RewardIcon[] RewardIcons(string name, Transform under, int count, bool showCost)
    {
        RewardIcon[] icons = new RewardIcon[count];
        for (int i = 0; i < count; i++)
        {
            icons[i] = Make<RewardIcon>(name + (i + 1), under);
            icons[i].gameObject.AddComponent<RectTransform>();
            icons[i].showCost = showCost;
            icons[i].rewardNumber = i;
            Parts(icons[i], icons[i].transform);
            Wire(icons[i], icons[i], nameof(RewardIcon.PressViewButton));
            Text claimed = Blanks(icons[i], icons[i].transform).rewardClaimed;
            claimed.text = "Claimed";
            claimed.gameObject.SetActive(false);
        }
        return icons;
    }

    /// <summary>A look kept out of the scene: a body of 12 parts whose sprites are named after it.</summary>
    public static Skeleton Look(string name)
    {
        Skeleton look = Prefab<Skeleton>(name);
        Body(look);
        look.SetSkeleton();
        foreach (SpriteRenderer part in look.GetComponentsInChildren<SpriteRenderer>())
            part.sprite = new Sprite { name = name + part.name };
        return look;
    }

    /// <summary>A weekly event: its type, its text, how much action earns a token, and its reward tiers in tokens.</summary>
    public static WeeklyEvent WeeklyEvent(WeeklyEventType type, string title, string desc, string forAction, int subAmount, params int[] tierCosts)
    {
        WeeklyEvent weeklyEvent = Make<WeeklyEvent>(type + "Event", game.weeklyEventManager);
        weeklyEvent.weeklyEventType = type;
        weeklyEvent.eventTitle = title;
        weeklyEvent.eventDesc = desc;
        weeklyEvent.eventAmountForAction = forAction;
        weeklyEvent.subAmountToCheck = subAmount;
        weeklyEvent.eventCurrencyIcon = new Sprite { name = type + "Token" };
        weeklyEvent.eventButton = new Sprite { name = type + "Button" };
        Transform tiers = weeklyEvent.transform;
        weeklyEvent.eventRewards = new[]
        {
            Reward(tiers, type + "Tier1", RewardType.Gem, 25, CostsType.EventTokens, tierCosts[0]),
            Reward(tiers, type + "Tier2", RewardType.Heart, 20, CostsType.EventTokens, tierCosts[1]),
            Reward(tiers, type + "Tier3", RewardType.Skull, 20, CostsType.EventTokens, tierCosts[2]),
            Reward(tiers, type + "Tier4", RewardType.Gem, 100, CostsType.EventTokens, tierCosts[3]),
        };

        // The week's offer: one store product whose contents follow the event.
        IAPItem offer = Make<IAPItem>(type + "Offer", weeklyEvent);
        offer.title = title + " Pack";
        offer.desc = "Gems and tokens for " + title + ".";
        offer.promotionalText = "This week only";
        offer.inAppid = "weekly_event_pack";
        offer.weeklyEvent = true;
        offer.rewards = new[]
        {
            Reward(offer.transform, type + "OfferGems", RewardType.Gem, 200, CostsType.None),
            Reward(offer.transform, type + "OfferTokens", RewardType.EventTokens, 10, CostsType.None),
        };
        weeklyEvent.iapItem = offer;
        return weeklyEvent;
    }

    /// <summary>Picked by the week number in this order. Battles and boss kills pass no sub amount, so each one is a token.</summary>
    static void WeeklyEvents()
    {
        game.weeklyEventManager.weeklyEvents = new[]
        {
            WeeklyEvent(WeeklyEventType.Distance, "Long March", "Walk to earn event tokens.", "1 token every 10 steps", 10, 5, 10, 20, 40),
            WeeklyEvent(WeeklyEventType.Battles, "Warlords", "Win final battles to earn event tokens.", "1 token a battle won", 0, 1, 2, 3, 5),
            WeeklyEvent(WeeklyEventType.BossKills, "Boss Hunt", "Beat bosses to earn event tokens.", "1 token a boss beaten", 0, 2, 4, 6, 10),
        };
    }

    static void EventTabs()
    {
        EventUI eventUI = core.eventUI;
        eventUI.rewardIcons = RewardIcons("tierIcon", eventUI.panel, 4, true);
        eventUI.allPrizesClaimed.text = "All prizes claimed!";

        BundleIAP offer = Make<BundleIAP>("eventBundle", core.eventInAppUI.panel);
        StoreButtons(offer);
        offer.rewardIcons = RewardIcons("offerIcon", offer.transform, 2, false);
        offer.rewardAnchors = offer.rewardIcons.Select(icon => (RectTransform)icon.transform).ToArray();
        core.eventInAppUI.eventBundle = offer;
    }

    /// <summary>A seasonal skin, after the hero's own skins (skin 0, the hero's own look, is always owned).</summary>
    static Reward SeasonalSkin(PlayerEntity hero, string name, string desc, CostsType costType, int cost)
    {
        if (hero.altSkins == null || hero.altSkins.Length == 0)
            hero.altSkins = new[] { Skin(hero, hero.entityName, hero.desc, null) };
        hero.altSkins = hero.altSkins.Append(Skin(hero, name, desc, Look(name.Replace(" ", "")))).ToArray();
        Reward reward = Reward(core.seasonalUI.transform, hero.entityID + "SeasonalSkin", RewardType.Skin, 1, costType, cost);
        reward.rewardPlayerEntity = hero;
        reward.rewardAltSkinNumber = hero.altSkins.Length - 1;
        return reward;
    }

    static AltSkin Skin(PlayerEntity hero, string name, string desc, Skeleton look)
    {
        AltSkin skin = Make<AltSkin>(name.Replace(" ", "") + "Skin", hero);
        skin.altSkinName = name;
        skin.altSkinDesc = desc;
        skin.skeleton = look;
        return skin;
    }

    /// <summary>A seasonal item, among its side's items (before the last, as Economy lays them out); the reward Item() made for it is the track's.</summary>
    static Reward SeasonalItem(ItemID id, string name, BonusID bonus, double effect, CostsType costType, int cost)
    {
        Item item = Item(id, name, ItemType.Passive, ItemRarity.Epic, bonus, effect, costType, cost);
        ItemManager items = game.itemManager;
        if (id.ToString().StartsWith("Evil"))
            items.evilAllItems = items.evilAllItems.Take(items.evilAllItems.Length - 1).Append(item).Append(items.evilAllItems.Last()).ToArray();
        else
            items.goodAllItems = items.goodAllItems.Take(items.goodAllItems.Length - 1).Append(item).Append(items.goodAllItems.Last()).ToArray();
        items.rewardItems = itemRewards.ToArray();
        return itemRewards[itemRewards.Count - 1];
    }

    static void Seasonal()
    {
        game.currentSeasonalEvent = SeasonalEvent.Halloween;
        PlayerEntity goodMain = game.entityManager.goodPlayers[0];
        PlayerEntity evilMain = game.entityManager.evilPlayers[0];
        SeasonalUI seasonalUI = core.seasonalUI;
        seasonalUI.seasonalRewards = new[]
        {
            SeasonalSkin(goodMain, "Pumpkin Knight", "A knight with a lantern for a head.", CostsType.Steps, 50),
            SeasonalItem(ItemID.GoodLantern, "Jack-o'-Lantern", BonusID.BonusGold, 30, CostsType.Gems, 50),
            SeasonalSkin(evilMain, "Bone King", "A crown of bones for the dark lord.", CostsType.Steps, 150),
            SeasonalItem(ItemID.EvilCauldron, "Witch's Cauldron", BonusID.BonusDPS, 30, CostsType.Gems, 100),
            SeasonalItem(ItemID.GoodCandyBag, "Candy Bag", BonusID.BonusTapDamage, 40, CostsType.Steps, 300),
            SeasonalItem(ItemID.EvilBroom, "Broomstick", BonusID.BonusSpeed, 20, CostsType.Steps, 500),
        };

        // Each card is its own claim button; the skin's name, text and icon sit on a panel that
        // hides for items.
        foreach (SeasonalRewardButton card in new[] { seasonalUI.seasonalRewardButton1, seasonalUI.seasonalRewardButton2 })
        {
            card.claimButton = Wire(card.gameObject.AddComponent<Button>(), card, nameof(SeasonalRewardButton.ClaimReward));
            card.characterPanel = Node("characterPanel", card);
            card.characterIcon.transform.SetParent(card.characterPanel, false);
            card.characterName = Make<Text>("characterName", card.characterPanel);
            card.characterDesc = Make<Text>("characterDesc", card.characterPanel);
            card.claimedText = Make<Text>("claimedText", card);
            card.claimedText.text = "Claimed";
        }
    }

    /// <summary>A redeem code: the symbols to enter, and what it pays once.</summary>
    public static Code Code(string symbols, RewardType type, double amount)
    {
        Code code = Make<Code>("Code" + symbols, core.codeUI);
        code.cheatCode = symbols;
        code.rewardType = type;
        code.rewardAmount = amount;
        return code;
    }

    static void Codes()
    {
        CodeUI codeUI = core.codeUI;
        codeUI.codeNumbers = new[] { "A", "B", "C", "D", "E", "F", "G", "H" };
        codeUI.codeButtons = Enumerable.Range(1, 4).Select(i => Make<CodeButton>("codeButton" + i, codeUI.panel)).ToArray();
        // Each symbol wheel turns with its own up and down buttons.
        for (int i = 0; i < codeUI.codeButtons.Length; i++)
        {
            Button("codeUpButton" + (i + 1), codeUI.codeButtons[i], codeUI.codeButtons[i], nameof(CodeButton.PressUpButton));
            Button("codeDownButton" + (i + 1), codeUI.codeButtons[i], codeUI.codeButtons[i], nameof(CodeButton.PressDownButton));
        }
        codeUI.codes = new[]
        {
            Code("HEAD", RewardType.Gem, 50),
            Code("FADE", RewardType.Gold, 100),
            Code("BEAD", RewardType.Heart, 25),
            Code("DEAF", RewardType.Skull, 25),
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
        CheatManager cheats = game.cheatManager;
        cheats.crown = new Sprite { name = "Crown" };
        cheats.lightsabers = new[] { new Sprite { name = "RedLightsaber" }, new Sprite { name = "BlueLightsaber" } };
        cheats.furries = new[] { new Sprite { name = "BearHood" }, new Sprite { name = "FoxHood" } };
        if (game.entityManager.sheepSkeleton == null)
            game.entityManager.sheepSkeleton = Look("Sheep");
        Cheat sheep = Cheat(CheatID.CheatSheep, "Sheep", 100, "Every hero turns into a sheep.");
        sheep.skeleton = game.entityManager.sheepSkeleton;
        cheats.cheats = new[]
        {
            Cheat(CheatID.CheatCrown, "Crowns", 80, "Every hero wears a crown."),
            Cheat(CheatID.CheatFurries, "Furries", 80, "Every hero wears an animal hood."),
            Cheat(CheatID.CheatBigHead, "Big Heads", 50, "Every hero gets a big head."),
            Cheat(CheatID.CheatTiny, "Tiny Heroes", 50, "Every hero shrinks."),
            Cheat(CheatID.CheatStarwars, "Light Swords", 150, "Every hero holds a light sword."),
            Cheat(CheatID.CheatCheekyMode, "Cheeky", 150, "A cheeky look."),
            sheep,
            Cheat(CheatID.CheatUpsideDown, "Upside Down", 100, "The world turns over."),
        };

        // Each card is its own buy and toggle button, showing a lock, tick or cross; the price
        // sits on a holder that hides once bought.
        foreach (CheatButton card in new[] { core.cheatUI.cheatButton1, core.cheatUI.cheatButton2 })
        {
            card.upgradeButton = Wire(card.gameObject.AddComponent<Button>(), card, nameof(CheatButton.PressButton));
            card.gameObject.AddComponent<Image>();
            card.cheatHolder = Node("cheatHolder", card);
            card.cheatCost = Make<Text>("cheatCost", card.cheatHolder);
        }
    }

    static partial void Events()
    {
        WeeklyEvents();
        EventTabs();
        Seasonal();
        Codes();
        Cheats();
    }
}
