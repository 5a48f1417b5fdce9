/*
 * Drives the shop, research-slot, chest, daily-reward and ad-reward screens through their buttons
 * and clocks, and checks the resulting coins, gold, energy and cards. Each test sets the static
 * GuiManager balances it depends on and builds the components with the Play helpers. It then
 * advances frames or seconds so Start and Update run, invokes button handlers directly, and
 * asserts on labels, skins, logged messages and static state. Clocks are pushed past their period
 * by moving startedTime into the past instead of waiting. Pack rewards are checked against ranges,
 * since opening a pack yields coins within a range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
    /// <summary>
    /// Looks up a booster pack definition by id; the tests pass ids such as "common", "rare" and
    /// "epic".
    /// </summary>
    static BoosterPackInfo Pack(string id) { return GuiManager.GetBoosterPackById(id); }

    /// <summary>
    /// Sums amount over every entry in GuiManager.cards, so the cards a pack adds can be read as
    /// the difference between two calls.
    /// </summary>
    static int CardsOwned() { return GuiManager.cards.Sum(c => c.amount); }

    [Fact]
    public void TheCardShopStocksOnFirstRunAndOnItsClockAndSellsOneOrAll()
    {
        // The starting 1000 coins is the base that every balance check below subtracts from.
        GuiManager.coins = 1000;
        // The item is given Common rarity and a maxStock of 3; after the first frames it holds a
        // card of that rarity, priced at that card's base price.
        ShopItemManager item = Wired<ShopItemSetter>(s =>
        {
            ShopItemManager manager = s.GetComponent<ShopItemManager>();
            manager.id = "A";
            manager.rarity = CardInfo.Rarities.Common;
            manager.maxStock = 3;
        }, typeof(ShopItemManager)).GetComponent<ShopItemManager>();
        BuyPopUpSetter popUp = Wired<BuyPopUpSetter>();
        // hours = 6 is the restock period; the timer label shows this clock, and two frames in it
        // reads 5h 59mins, the remainder of the six hours.
        ClockManager clock = Make<ShopManager>(m => { m.hours = 6; m.items = new List<ShopItemManager> { item }; m.GetComponent<ClockManager>().clockName = "Shop"; }, typeof(ClockManager)).GetComponent<ClockManager>();
        Text timer = Make<ShopTimerSetter>(t => t.clock = clock, typeof(Text)).GetComponent<Text>();
        Frames(2);

        CardInfo card = GuiManager.GetCardById(item.cardId);
        Assert.Equal(CardInfo.Rarities.Common, card.rarity);
        Assert.Equal(card.price.ToString(), item.GetComponent<ShopItemSetter>().price.text);
        Assert.StartsWith("New items will appear in 5h 59mins", timer.text);

        // The pop-up shows x3 left and a buy-all price of 6 × price, because the three copies cost
        // 1, 2 and 3 times the base price in turn.
        item.GetComponent<ShopItemSetter>().button.onClick.Invoke();
        Assert.True(popUp.popUp.activeSelf);
        Assert.Equal("x3", popUp.cardLeft.text);
        Assert.Equal((6 * card.price).ToString(), popUp.buyAllPrice.text);
        int owned = card.amount;
        // Buying one copy costs the base price and raises the next to 2 × price, so buy-all pays
        // the remaining 2 + 3 = 5 multiples: the balance ends at 1000 − 6 × price, the card gains
        // 3 copies and stock is 0.
        popUp.buttonBuyOne.onClick.Invoke();
        Assert.Equal(1000 - card.price, GuiManager.coins);
        Assert.Equal(2 * card.price, item.GetCurrentPriceForOneCard());
        popUp.buttonBuyAll.onClick.Invoke();
        Assert.Equal(1000 - 6 * card.price, GuiManager.coins);
        Assert.Equal(owned + 3, card.amount);
        Assert.Equal(0, item.currentStock);

        // Moving the start seven hours back passes the six-hour period, so the next frame restocks
        // the item to its maxStock of 3.
        clock.startedTime = DateTime.Now.AddHours(-7);
        Frames();
        Assert.Equal(3, item.currentStock);
    }

    [Fact]
    public void ClassicItemShopSetterTradesGoldForEnergyRefillsAndRedsAnUnaffordablePrice()
    {
        // With 8 gold and a price of 5 only the first click can pay, leaving 3 gold; the second
        // fails, and since 3 < 5 the price label turns from white to red. Energy is asserted at 3
        // afterwards.
        GuiManager.hardCoins = 8;
        ClassicItemShopSetter offer = Wired<ClassicItemShopSetter>(c => { c.amount = 2; c.price = 5; }, typeof(Button));
        Button button = offer.GetComponent<Button>();
        Frames();
        Assert.Equal(Color.white, offer.priceLab.color);

        button.onClick.Invoke();
        button.onClick.Invoke();
        Assert.Equal(3, EnergySetter.energyAmount);
        Assert.Equal(3, GuiManager.hardCoins);
        Assert.Equal(Color.red, offer.priceLab.color);
    }

    [Fact]
    public void MoreCoinsAndMoreGoldTradeOneCurrencyForTheOtherAndRewardAWatchedAd()
    {
        Booted(new[] { "admob" }, new[] { "unityAds" }, new[] { "admob" });
        GuiManager.hardCoins = 10;
        // The coin offer's change button trades changePrice 10 gold for 200 coins, taking gold
        // from 10 to 0; its watched ad then adds watchAmount 50, giving 250 coins with gold
        // unchanged.
        MoreCoinsSetter coins = Wired<MoreCoinsSetter>(m => { m.watchAmount = 50; m.changeAmount = 200; m.changePrice = 10; });
        MoreHardCoinsSetter gold = Wired<MoreHardCoinsSetter>(m => { m.watchAmount = 5; m.changeAmount = 3; m.changePrice = 150; });
        Frames();

        coins.changeButton.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, GuiManager.hardCoins);
        coins.watchButton.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(250, GuiManager.coins);
        Assert.Equal(0, GuiManager.hardCoins);

        // The gold offer trades the other way: 150 coins for 3 gold gives 250 − 150 = 100 coins,
        // and its ad adds 5 gold for a total of 8.
        gold.changeButton.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(100, GuiManager.coins);
        Assert.Equal(3, GuiManager.hardCoins);
        gold.watchButton.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(100, GuiManager.coins);
        Assert.Equal(8, GuiManager.hardCoins);
    }

    [Fact]
    public void ResearchSlotsTimeAPackAndOpenItForGoldOrOnceTheClockHasFinished()
    {
        Make<ContentSetter>();
        OpenSlotPopUpSetter opened = Wired<OpenSlotPopUpSetter>(o => o.cardSetters = Several<CardSetter>(3));
        SlotPopUpSetter popUp = Wired<SlotPopUpSetter>();
        // The slot's clock and manager share the name "Slot0"; the added button is the one pressed
        // below to open the slot pop-up.
        SlotSetter setter = Wired<SlotSetter>(s =>
        {
            s.GetComponent<ClockManager>().clockName = "Slot0";
            s.GetComponent<SlotManager>().slotId = "Slot0";
            s.buttons.Add(Make<Button>());
        }, typeof(ClockManager), typeof(SlotManager));
        SlotManager slot = setter.GetComponent<SlotManager>();
        Frames();

        // A filled rare pack shows the start skin; its pop-up offers Start with a 3h duration and
        // 6 cards.
        slot.FillSlot(Pack("rare"));
        Assert.True(setter.startSkin.activeSelf);
        setter.buttons[0].onClick.Invoke();
        Assert.Equal("Start", popUp.actionButton.GetComponentInChildren<Text>().text);
        Assert.Equal("3h", popUp.timeText.text);
        Assert.Equal("x6", popUp.cardsText.text);
        // Starting schedules the "Your research is ready!" notification and sets the open-early
        // price to 180 gold while 2:59 remains; reopening the pop-up hides Start and shows the
        // open-now button.
        popUp.actionButton.onClick.Invoke();
        Frames(2);
        Assert.True(setter.workingSkin.activeSelf);
        Assert.True(Logged("scheduled") && Logged("Your research is ready!"));
        Assert.Equal("180", setter.priceText.text);
        Assert.Equal("180", popUp.openNowPrice.text);
        Assert.StartsWith("02:59:", setter.timeText.text);
        setter.buttons[0].onClick.Invoke();
        Assert.False(popUp.actionButton.gameObject.activeSelf);
        Assert.True(popUp.openNowButton.transform.parent.gameObject.activeSelf);
        Assert.Equal("Rare Pack", popUp.title.text);

        // 200 gold pays the 180 open-now price, and the rare pack returns 2 to 5 gold and 60 to
        // 149 coins. It adds its 6 cards, shows them in the opened pop-up, cancels the
        // notification and empties the slot.
        GuiManager.hardCoins = 200;
        int cards = CardsOwned();
        popUp.openNowButton.onClick.Invoke();
        Assert.InRange(GuiManager.hardCoins, 200 - 180 + 2, 200 - 180 + 5);
        Assert.InRange(GuiManager.coins, 60, 149);
        Assert.Equal(cards + 6, CardsOwned());
        Assert.True(opened.popUp.activeSelf);
        Assert.Equal("Rare Pack", opened.title.text);
        Assert.True(Logged("cancelled"));
        Assert.True(setter.emptySkin.activeSelf);

        // A common pack is started and its clock moved two hours back; after one frame the slot is
        // in Claim, and pressing it adds 3 cards and returns the slot to Empty.
        slot.FillSlot(Pack("common"));
        slot.SlotButtton();
        slot.GetComponent<ClockManager>().startedTime = DateTime.Now.AddHours(-2);
        Frames();
        Assert.Equal(SlotManager.slotStates.Claim, slot.slotState);
        slot.SlotButtton();
        Assert.Equal(cards + 9, CardsOwned());
        Assert.Equal(SlotManager.slotStates.Empty, slot.slotState);
    }

    [Fact]
    public void TheFreeRewardChestOpensThenWaitsItsHours()
    {
        Make<ContentSetter>();
        // The manager and the chest share the clock name "Free"; the chest's clock is given one
        // hour.
        Make<FreeRewardManager>(f => { f.boosterPack = Pack("common"); f.GetComponent<ClockManager>().clockName = "Free"; }, typeof(ClockManager));
        FreeRewardSetter chest = Wired<FreeRewardSetter>(s => { s.GetComponent<ClockManager>().clockName = "Free"; s.GetComponent<ClockManager>().hours = 1; }, typeof(ClockManager));
        Frames();
        Assert.True(chest.openSkin.activeSelf);

        // Opening grants the common pack's 20 to 59 coins and schedules the next notification; the
        // chest switches to its waiting skin with the timer at 59 minutes and some seconds.
        chest.openButton.onClick.Invoke();
        Seconds(1f);
        Assert.InRange(GuiManager.coins, 20, 59);
        Assert.True(Logged("Your free reward is ready!"));
        Assert.True(chest.nextInSkin.activeSelf && !chest.openSkin.activeSelf);
        Assert.StartsWith("59:", chest.time.text);
    }

    [Fact]
    public void TheGloryChestFillsWithMatchPointsAndOpensAtItsRequirement()
    {
        GuiManager.currentGameMode = GuiManager.GameModes.None;
        Make<ContentSetter>();
        Make<RewardManager>();
        Make<GloryRewardManager>(g => { g.boosterPack = Pack("epic"); g.gloryPointsRequired = 5; g.GetComponent<ClockManager>().clockName = "Glory"; }, typeof(ClockManager));
        Frames();
        // The two match results together bring glory points to the requirement of 5, so the chest
        // reads 5/5 and shows its open skin.
        GuiManager.EndGame(1);
        GuiManager.EndGame(2);
        GloryRewardSetter chest = Wired<GloryRewardSetter>(s => s.GetComponent<ClockManager>().clockName = "Glory", typeof(ClockManager));
        Frames();
        Assert.Equal("5/5", chest.amount.text);
        Assert.True(chest.openSkin.activeSelf);

        // Opening the epic pack gives at least 150 coins and starts the chest's wait; a match
        // finished during the wait leaves gloryPoints at 0.
        chest.openButton.onClick.Invoke();
        Seconds(1f);
        Assert.True(GuiManager.coins >= 150);
        Assert.True(chest.nextInSkin.activeSelf);
        GuiManager.EndGame(1);
        Assert.Equal(0, GloryRewardManager.instance.gloryPoints);
    }

    [Fact]
    public void TheDailyRewardKeepsAStreakUnderTheTwentyFourAndFortyEightHourRules()
    {
        // showed is static and keeps its value between tests, so it is reset here for the panel to
        // appear after the first frame.
        DailyRewardManager.showed = false;
        DailyRewardManager daily = Make<DailyRewardManager>(d => d.dailyRewardPanel = Inactive("Panel"));
        DailyRewardSetter setter = Wired<DailyRewardSetter>(s =>
        {
            s.codeRewards = new List<string> { "500Coins", "10Gold", "1000Coins", "Boxer" };
            s.buttons = Several<Button>(4);
            s.images = Several<Image>(4);
            s.labels = Several<Text>(4);
        });
        // On a fresh streak only the first day's button is active.
        Frames();
        Assert.True(daily.dailyRewardPanel.activeSelf);
        Assert.Equal(new[] { true, false, false, false }, setter.buttons.Select(b => b.gameObject.activeSelf));

        // Claiming day one adds 500 coins and marks it Completed; a second press adds nothing.
        setter.buttons[0].onClick.Invoke();
        Assert.Equal(500, GuiManager.coins);
        Assert.Equal("Completed", setter.labels[0].text);
        setter.buttons[0].onClick.Invoke();
        Assert.Equal(500, GuiManager.coins);

        // A last claim 30 hours ago lies between 24 and 48 hours, so day two becomes claimable and
        // pays 10 gold.
        daily.lastDay = DateTime.Now.AddHours(-30);
        Frames();
        setter.buttons[1].onClick.Invoke();
        Assert.Equal(10, GuiManager.hardCoins);

        // 50 hours exceeds 48, so the streak fails; pressing day one clears failed, resets
        // poolDays to 0, restores the Claim label and schedules the next notification.
        daily.lastDay = DateTime.Now.AddHours(-50);
        Frames();
        Assert.True(daily.failed);
        setter.buttons[0].onClick.Invoke();
        Assert.False(daily.failed);
        Assert.Equal(0, daily.poolDays);
        Assert.Equal("Claim", setter.labels[0].text);
        Assert.True(Logged("Your Daily reward is ready!"));
    }

    [Fact]
    public void WatchedAdsGrantALimitedPackAndAnEnergyRefill()
    {
        Booted(new[] { "admob" }, new[] { "unityAds" }, new[] { "admob" });
        Make<ContentSetter>();
        LimitedReward limited = Make<LimitedReward>(l => l.pack = Pack("common"));
        // CastGetReward before any ShowVideoReward leaves coins at 0; after ShowVideoReward the
        // common pack pays 20 to 59 coins.
        Adman.CastGetReward();
        Assert.Equal(0, GuiManager.coins);
        limited.ShowVideoReward();
        Assert.InRange(GuiManager.coins, 20, 59);

        StageSetter stage = Wired<StageSetter>();
        // Given a stage, the energy reward sets energy to 2, hides its own object and loads that
        // stage's scene, NoobTournament.
        EnergyExtraReward energy = Make<EnergyExtraReward>(e => e.stage = stage);
        energy.ShowVideoReward();
        Frames();
        Assert.Equal(2, EnergySetter.energyAmount);
        Assert.False(energy.gameObject.activeSelf);
        Assert.Equal("NoobTournament", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
