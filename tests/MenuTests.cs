/*
 * Drives the main-menu widgets through the Play base class. Each test builds widgets with Make or
 * Wired, lets a frame pass where start-up work is needed, then changes static GuiManager or
 * PlayerManager values or clicks buttons. It then checks the text, fill, activity and selection
 * that follow. Most checks come straight after a change with no frame in between, so they hold
 * only if widgets update as the value is assigned. Boxers are GuiManager.items, read by index
 * through Boxer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Puts setter T on a new active object beside a Text and returns that Text, which is what the
    /// assertions read.
    /// </summary>
    static Text Label<T>() where T : Component { return Make<T>(null, typeof(Text)).GetComponent<Text>(); }

    /// <summary>
    /// Four separate wired card widgets, one per card slot the carousel and main item display fill.
    /// </summary>
    static List<CardSetter> Cards(int count) { return Enumerable.Range(0, count).Select(i => Wired<CardSetter>()).ToList(); }

    static ItemInfo Boxer(int index) { return GuiManager.items[index]; }

    [Fact]
    public void ProfileLabelsShowTheSavedValuesAndFollowTheirChanges()
    {
        // Set before any label exists, so the first check shows what each label reads on
        // activation; the other five labels keep the fresh store's defaults.
        GuiManager.coins = 40;
        PlayerManager.playerName = "Kid";
        Text coins = Label<CoinsSetter>(), gold = Label<HardCoinsSetter>(), level = Label<PlayerLevelSetter>(), px = Label<PlayerPxSetter>();
        Text rank = Label<RankSetter>(), name = Label<PlayerNameSetter>(), team = Label<PlayerTeamSetter>();
        Image bar = Make<PlayerPxBarSetter>(null, typeof(Image)).GetComponent<Image>();
        Assert.Equal(new[] { "40", "0", "1", "0/60", "0", "Kid", "New Team" }, new[] { coins, gold, level, px, rank, name, team }.Select(t => t.text));

        // No frame runs before the next check, so each label must follow its value as it is
        // assigned; 40 - 15 leaves 25.
        GuiManager.coins -= 15;
        GuiManager.hardCoins = 7;
        GuiManager.rank = 5;
        PlayerManager.teamName = "Reds";
        GuiManager.playerPx += 30;
        Assert.Equal(new[] { "25", "7", "1", "30/60", "5", "Kid", "Reds" }, new[] { coins, gold, level, px, rank, name, team }.Select(t => t.text));
        // 30 of the 60 px needed at level 1 fills the bar to half.
        Assert.Equal(0.5f, bar.fillAmount);

        // Total px is now 70: 60 completes level 1, leaving 10 of the 143 level 2 needs.
        GuiManager.playerPx += 40;
        Assert.Equal(new[] { "2", "10/143" }, new[] { level.text, px.text });

        // Total px is 470: 60 and 143 pass levels 1 and 2, 241 passes level 3, and the remaining
        // 26 counts toward the 349 of level 4.
        GuiManager.playerPx += 400;
        Assert.Equal(new[] { "4", "26/349" }, new[] { level.text, px.text });
    }

    [Fact]
    public void TheCarouselWrapsSelectsUnlockedBoxersAndSellsLockedOnes()
    {
        MsgSetter message = Wired<MsgSetter>();
        ItemArrowSetter carousel = Wired<ItemArrowSetter>(a => { a.items = GuiManager.items; a.cardSetters = Cards(4); });
        Frames();
        // Boxer 0 starts unlocked, so the unlock panel stays hidden, and card widget 3 holds its
        // fourth card.
        Assert.Equal("1/2", carousel.order.text);
        Assert.False(carousel.unlockPanel.activeSelf);
        Assert.Same(Boxer(0).cards[3], carousel.cardSetters[3].card);

        // Boxer 1 is locked: its price of 150 shows, and with 0 hard coins the buy button takes
        // the ButtonBad sprite.
        carousel.arrowRight.onClick.Invoke();
        Assert.Equal("2/2", carousel.order.text);
        Assert.True(carousel.unlockPanel.activeSelf);
        Assert.Equal("150", carousel.priceText.text);
        Assert.Same(Resources.Load<Sprite>("UIReferences/ButtonBad"), carousel.buyButton.GetComponent<Image>().sprite);
        // Right from the last boxer wraps to the first, and left from the first wraps to the last.
        carousel.arrowRight.onClick.Invoke();
        Assert.Equal("1/2", carousel.order.text);
        carousel.arrowLeft.onClick.Invoke();
        Assert.Equal("2/2", carousel.order.text);

        carousel.buyButton.onClick.Invoke();
        Assert.Equal("You don't have enough gold!", message.msg.text);
        Assert.False(Boxer(1).unlocked);

        // 200 hard coins cover the 150 price, leaving 50; the boxer is unlocked and selected at
        // once and the unlock panel closes.
        GuiManager.hardCoins = 200;
        carousel.buyButton.onClick.Invoke();
        Assert.True(Boxer(1).unlocked);
        Assert.Same(Boxer(1), GuiManager.GetSelectedBoxer());
        Assert.Equal(50, GuiManager.hardCoins);
        Assert.False(carousel.unlockPanel.activeSelf);
    }

    [Fact]
    public void UnlockingByAdAppliesTheSkinAndShowsTheNewBoxersAlertOnce()
    {
        Booted(new[] { "admob" }, new[] { "admob" }, new[] { "admob" });
        Seconds(2f);
        ItemArrowSetter carousel = Wired<ItemArrowSetter>(a => { a.items = GuiManager.items; a.cardSetters = Cards(4); });
        GameObject ufc = new GameObject("UFC"), boxer = new GameObject("Boxer");
        // The skin switcher follows the carousel: ufc shows for boxer 0 and boxer for boxer 1, one
        // active at a time.
        Make<SkinArrowSetter>(s =>
        {
            s.boxer = carousel;
            SkinSetter skin = s.GetComponent<SkinSetter>();
            skin.skin = GuiManager.skins[0];
            skin.models = new List<GameObject> { ufc, boxer };
        }, typeof(SkinSetter));
        AlertSetter alert = Wired<AlertSetter>(a => a.boxer = carousel);
        Frames();
        Assert.True(ufc.activeSelf && !boxer.activeSelf);

        carousel.arrowRight.onClick.Invoke();
        Assert.True(boxer.activeSelf && !ufc.activeSelf);
        // The unlock button grants and selects boxer 1; the new-boxer alert appears, not the
        // upgrade alert.
        carousel.unlockButton.onClick.Invoke();
        Assert.True(Boxer(1).unlocked);
        Assert.Same(Boxer(1), GuiManager.GetSelectedBoxer());
        Assert.True(alert.alertSelectBoxer.activeSelf);
        Assert.False(alert.alertUpgradeBar.activeSelf);

        // Leaving boxer 1 and coming back hides the alert, so it shows only once.
        carousel.arrowRight.onClick.Invoke();
        carousel.arrowLeft.onClick.Invoke();
        Assert.False(alert.alertSelectBoxer.activeSelf);
        NoErrors();
    }

    [Fact]
    public void ItemSetterShowsUseLockedOrSelectedAndSelectsOnClick()
    {
        // mainA and mainB are the selected-item displays; mainB also shows the selected boxer's
        // cards.
        ItemSetter first = Wired<ItemSetter>(s => s.item = Boxer(0)), second = Wired<ItemSetter>(s => s.item = Boxer(1));
        ItemSetter mainA = Wired<ItemSetter>(s => { s.item = Boxer(0); s.isMainA = true; });
        ItemSetter mainB = Wired<ItemSetter>(s => { s.item = Boxer(0); s.isMainB = true; s.cardSetters = Cards(4); });
        Make<StatsSetter>();
        Frames();
        NoErrors();
        Assert.Equal(new[] { "Use", "Locked", "Selected" }, new[] { first, second, mainA }.Select(s => s.buttonText.text));

        // Clicking a locked boxer leaves boxer 0 selected; once unlocked, the same click selects
        // boxer 1 for both A and B, and mainB's cards switch to it.
        second.button.onClick.Invoke();
        Assert.Same(Boxer(0), GuiManager.GetSelectedBoxer());
        Boxer(1).unlocked = true;
        second.button.onClick.Invoke();
        Assert.Same(Boxer(1), ItemSetter.GetSelectedItemA());
        Assert.Same(Boxer(1), ItemSetter.GetSelectedItemB());
        Assert.Equal("Use", second.buttonText.text);
        Assert.Same(Boxer(1).cards[0], mainB.cardSetters[0].card);
    }

    [Fact]
    public void CardSetterShowsProgressAndUpgradesWhenCardsAndCoinsSuffice()
    {
        MsgSetter message = Wired<MsgSetter>();
        CardInfo card = Boxer(0).cards[0];
        // Left null even if Wired filled it, so the setter runs without that widget.
        CardSetter setter = Wired<CardSetter>(c => { c.card = card; c.amountOfCards = null; });
        Frames();
        // Level 1 holding 1 of the 2 cards needed gives a half-full bar and no upgrade button.
        Assert.Equal("1", setter.level.text);
        Assert.Equal("1/2", setter.amount.text);
        Assert.Equal(0.5f, setter.bar.fillAmount);
        Assert.False(setter.upgradeButton.gameObject.activeSelf);

        card.Upgrade();
        Assert.Equal("You don´t have enought cards.", message.msg.text);
        // Reaching 2 cards updates the setter at once: the bar's parent hides and the upgrade
        // button shows a cost of 5 coins.
        card.amount = 2;
        Assert.True(setter.upgradeButton.gameObject.activeSelf);
        Assert.False(setter.bar.transform.parent.gameObject.activeSelf);
        Assert.Equal("5", setter.upgradeCost.text);
        setter.upgradeButton.onClick.Invoke();
        Assert.Equal("You don´t have enought coins.", message.msg.text);

        // Exactly 5 coins pays the upgrade, leaving 0; both cards are spent and level 2 needs 4.
        GuiManager.coins = 5;
        setter.upgradeButton.onClick.Invoke();
        Assert.Equal("2", setter.level.text);
        Assert.Equal("0/4", setter.amount.text);
        Assert.Equal(0, GuiManager.coins);
    }

    [Fact]
    public void SettingsSwitchMusicAndEffectsAndAudioSettersMuteTheirSources()
    {
        SettingsSetter settings = Wired<SettingsSetter>();
        AudioSource music = Make<AudioSetter>(a => a.audioType = AudioSetter.AudioTypes.Music, typeof(AudioSource)).GetComponent<AudioSource>();
        AudioSource effects = Make<AudioSetter>(a => a.audioType = AudioSetter.AudioTypes.SFx, typeof(AudioSource)).GetComponent<AudioSource>();
        Frames();

        // Each switch mutes only AudioSetters of its own type, so effects keep playing when music
        // is turned off.
        settings.musicButton.GetComponent<Button>().onClick.Invoke();
        Assert.True(music.mute && !effects.mute);
        Assert.Equal("Off", settings.musicText.text);
        Assert.Equal("On", settings.sFxText.text);

        settings.sFxButton.GetComponent<Button>().onClick.Invoke();
        Assert.True(effects.mute);
        Assert.Same(Resources.Load<Sprite>("UIReferences/ButtonBad"), settings.sFxButton.sprite);
    }

    [Fact]
    public void MsgManagerShowsMsgSettersPanelWithTheText()
    {
        MsgSetter message = Wired<MsgSetter>();
        // No frame is needed: the message reaches the MsgSetter as it is sent.
        MsgManager.SendMsg("Welcome!");

        Assert.True(message.MsgPanel.activeSelf);
        Assert.Equal("Welcome!", message.msg.text);
    }
}
