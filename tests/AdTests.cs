/*
 * Drives the ad layer end to end. Each test boots the game with a banner list, a rewarded list and
 * a full-screen list of network names, creates the ad component it exercises, and advances
 * simulated time. It then reads which network served each ad from the engine log, or checks
 * component state.
 */
using System;
using System.IO;
using System.Linq;
using EasyMobile;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AdTests : Play
{
    [Fact]
    public void ShowBannerWalksTheBannerListToAdmobAndHideBannerHidesItUntilShownAgain()
    {
        // The banner list puts unityAds before admob, yet an AdMob banner is expected, so showing
        // the banner must move past the first entry to reach it.
        Booted(new[] { "unityAds", "admob" }, new[] { "admob" }, new[] { "admob" });
        GameObject banner = Make<ShowBanner>().gameObject;

        Assert.True(Logged("Show Banner Ad, label=Admob"));
        Assert.True(Logged("EasyMobile shows a AdMob banner"));
        // Deactivating the banner's object hides the ad and sets the current banner to none.
        // Reactivating it shows a second AdMob banner, hence the count of 2.
        banner.SetActive(false);
        Assert.True(Logged("EasyMobile hides the AdMob banner"));
        Assert.Equal(AdmanReader.networks.none, Adman.instance.GetCurrentBanner());
        banner.SetActive(true);
        Assert.Equal(2, EngineHost.log.Count(line => line.Contains("EasyMobile shows a AdMob banner")));
    }

    [Fact]
    public void InterstitialsWaitOutTheCooldownUnlessForcedShowTheCrossPromotionFirstAndStopWithNoAds()
    {
        // time "5" is the interstitial cooldown in seconds, so nothing is shown right after boot.
        Booted(new[] { "admob" }, new[] { "admob" }, new[] { "admob" }, time: "5");
        GameObject ad = Make<OnEnableShowAd>().gameObject;
        Action reshow = () => { ad.SetActive(false); ad.SetActive(true); };
        Assert.False(Logged("Show Interstitial"));

        Seconds(5f);
        // Re-enabling the object asks for an interstitial again. Five seconds in, the
        // cross-promotion ad comes first, and an immediate second try falls inside the restarted
        // cooldown.
        reshow();
        Assert.True(Logged("Show Interstitial, label=ValroTo"));
        reshow();
        Assert.False(Logged("Show Interstitial, label=Admob"));

        Seconds(2f);
        // The forced show ignores the cooldown but restarts it. 3.5 s later is still short of 5,
        // and after 2 s more (5.5 s in all) the AdMob interstitial appears.
        Make<AdmanButtons>().ShowNetworkB();
        Assert.True(Logged("Show Interstitial, label=UnityAds"));
        Seconds(3.5f);
        reshow();
        Assert.False(Logged("EasyMobile shows a AdMob interstitial"));
        Seconds(2f);
        reshow();
        Assert.True(Logged("EasyMobile shows a AdMob interstitial"));

        // Once this value is saved, waiting past the cooldown and re-enabling adds no interstitial
        // line, which is the no-ads state the test name refers to.
        SerializationManager.SaveFile("topsecret", true);
        Seconds(5f);
        int shown = EngineHost.log.Count(line => line.Contains("Show Interstitial"));
        reshow();
        Assert.Equal(shown, EngineHost.log.Count(line => line.Contains("Show Interstitial")));
    }

    [Theory]
    [InlineData("unityAds")]
    [InlineData("admob")]
    public void ACompletedRewardedAdRaisesTheRewardThatAdmanButtonsCounts(string network)
    {
        // Runs once with each rewarded network. The label counting rewards starts at "0" and must
        // read "1" after one completed ad.
        Booted(new[] { "admob" }, new[] { network }, new[] { "admob" });
        Seconds(2f);
        Text label = Make<Text>(t => t.text = "0");
        AdmanButtons buttons = Make<AdmanButtons>(b => b.reward = label);

        buttons.ShowRewardedVideo();

        Assert.Equal("1", label.text);
        Assert.True(Logged("Show Rewarded Ad"));
    }

    [Fact]
    public void TheCrossPromotionAdTakesOverTheScreenUntilClosedOrClicked()
    {
        string notAnImage = new Uri(Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", "GameMessages.txt")).AbsoluteUri;
        string[] links = { "https://play.google.com/store/apps/details?id=com.example.puzzle", "https://play.google.com/store/apps/details?id=com.example.runner", "end" };
        // Rows start at 2 and each column stops at "end". Columns 3 and 4 hold the values 20 and
        // 10, column 8 the image addresses (here a text file's), and columns 10 and 12 the store
        // links.
        string sheet = Sheet(12, new[] { (2, 1, "1") }.Concat(Column(3, 2, "20", "10", "end")).Concat(Column(4, 2, "20", "10", "end"))
            .Concat(Column(8, 2, notAnImage, notAnImage, "end")).Concat(Column(10, 2, links)).Concat(Column(12, 2, links)));
        EventSystem events = Make<EventSystem>();
        Booted(new[] { "admob" }, new[] { "admob" }, new[] { "admob" }, valroToSheet: sheet);
        ValroToManager manager = Adman.instance.GetComponent<ValroToManager>();

        manager.ShowInterstitial();
        Frames();
        // While the ad covers the screen the event system is off, so the rest of the UI takes no
        // input.
        Assert.False(events.enabled);

        // The click at (30, 30) closes the ad, and the rotation moves to the second link. Later,
        // the click at (500, 900) opens that link and the rotation returns to the first.
        EngineHost.Click(new Vector2(30, 30));
        Frames();
        Assert.True(events.enabled);
        Assert.True(Logged("ValroTo action=Close Ad"));
        Assert.Equal(links[1], manager.currentUrl);

        manager.ShowInterstitial();
        EngineHost.Click(new Vector2(500, 900));
        Frames();
        Assert.True(Logged("OpenURL " + links[1]));
        Assert.True(events.enabled);
        Assert.Equal(links[0], manager.currentUrl);
    }
}
