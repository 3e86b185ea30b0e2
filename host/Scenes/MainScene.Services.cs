using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>The Main scene's store offers with their product ids and prices, the store panel and the video prompt.</summary>
public static partial class MainScene
{
    /// <summary>A store offer: its product id (also its save key), its text, and what it gives once paid for.</summary>
    public static IAPItem Offer(string id, string title, string desc, bool consumable, params (RewardType type, int amount)[] rewards)
    {
        IAPItem offer = Make<IAPItem>(id, game.iapManager);
        offer.inAppid = id;
        offer.saveString = id;
        offer.title = title;
        offer.desc = desc;
        offer.promotionalText = consumable ? "Best value" : "One time only";
        offer.consumable = consumable;
        offer.rewards = new Reward[rewards.Length];
        for (int i = 0; i < rewards.Length; i++)
            offer.rewards[i] = Reward(offer.transform, id + rewards[i].type, rewards[i].type, rewards[i].amount, CostsType.None);
        return offer;
    }

    /// <summary>A store panel's two buttons, each a child named after the panel: buy through the store, and view what the offer holds.</summary>
    static void StoreButtons(IAPPanel panel)
    {
        panel.mtxButton = Button(panel.name + "BuyButton", panel, panel, nameof(IAPPanel.PressBuyButton));
        Button(panel.name + "ViewButton", panel, panel, nameof(IAPPanel.PressViewButton));
    }

    /// <summary>A store button with its price, under the store panel.</summary>
    static IAPPanel OfferButton(string name, IAPItem offer)
    {
        IAPPanel panel = Make<IAPPanel>(name, ui.mtxUI.mainPanel);
        panel.iapItem = offer;
        StoreButtons(panel);
        panel.expandable = panel.gameObject.AddComponent<Expandable>();
        return panel;
    }

    static partial void Services()
    {
        CompleteProject.IAPManager store = game.iapManager;

        IAPItem starter = Offer("bundle_starter", "Starter Bundle", "Gems and boss points for both armies.", true,
            (RewardType.Gem, 300), (RewardType.Heart, 20), (RewardType.Skull, 20));
        game.newPlayerDealIAP = Offer("new_player_deal", "New Player Deal", "A head start for new players.", false,
            (RewardType.Gem, 500), (RewardType.Heart, 50));
        game.goldenDevilIAP = Offer("gold_doubler", "Golden Devil", "Doubles all gold earned, forever.", false,
            (RewardType.Item, 1), (RewardType.Gem, 100));
        game.goldenDevilIAP.rewards[0].rewardItem = game.goldenDevil;
        game.goldenDevilIAP.rewards[0].rewardItemSide = ItemSide.Good;
        // The week's event brings its own offer under this product id (MainScene.Events.cs).
        IAPItem eventOffer = Offer("weekly_event_pack", "Event Offer", "The offer of this week's event.", true);
        eventOffer.weeklyEvent = true;
        game.seasonalIAP = Offer("seasonal_offer", "Festival Pack", "Gems and skulls while the season lasts.", true,
            (RewardType.Gem, 200), (RewardType.Skull, 30));
        game.seasonalIAP.seasonal = true;
        IAPItem hoard = Offer("bundle_hoard", "Dragon's Hoard", "A mountain of gems and boss points.", true,
            (RewardType.Gem, 1200), (RewardType.Heart, 100), (RewardType.Skull, 100));
        IAPItem gemsSmall = Offer("gems_small", "Pouch of Gems", "100 gems.", true, (RewardType.Gem, 100));
        IAPItem gemsLarge = Offer("gems_large", "Chest of Gems", "550 gems.", true, (RewardType.Gem, 550));

        // bundles[1] and [2] are the one-time offers the store opens on; [3] the event's, [4] the season's.
        store.bundleIAPs = new[] { starter, game.newPlayerDealIAP, game.goldenDevilIAP, eventOffer, game.seasonalIAP, hoard };
        store.products = new[] { starter, game.newPlayerDealIAP, game.goldenDevilIAP, eventOffer, game.seasonalIAP, hoard, gemsSmall, gemsLarge };
        store.prices = new[] { "$1.99", "$2.99", "$9.99", "$4.99", "$3.99", "$19.99", "$0.99", "$4.99" };

        BundleIAP bundle = Prefab<BundleIAP>("BundleIAP");
        StoreButtons(bundle);
        bundle.expandable = bundle.gameObject.AddComponent<Expandable>();
        bundle.rewardAnchors = new RectTransform[3];
        bundle.rewardIcons = new RewardIcon[3];
        for (int i = 0; i < 3; i++)
        {
            bundle.rewardAnchors[i] = Make<RectTransform>("RewardAnchor" + (i + 1), bundle);
            bundle.rewardIcons[i] = Make<RewardIcon>("RewardIcon" + (i + 1), bundle.rewardAnchors[i]);
            Parts(bundle.rewardIcons[i], bundle.rewardIcons[i].transform);
            Wire(bundle.rewardIcons[i], bundle.rewardIcons[i], nameof(RewardIcon.PressViewButton));
        }
        store.bundleIAPTemplate = bundle;

        ui.mtxUI.iapPanels = new[] { OfferButton("GemsSmall", gemsSmall), OfferButton("GemsLarge", gemsLarge) };

        // The watch button holds its text, so hiding it hides both.
        VideoUI video = ui.videoUI;
        video.acceptText.transform.SetParent(video.acceptButton.transform, false);
    }
}
