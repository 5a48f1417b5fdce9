/*
 * Tests the platform services reached from the menu: game-services sign-in and its button, the
 * player-name pop-up, notifications, analytics, the rate-me panel and the privacy link. Most
 * results are read from the engine log, so checks look for the lines each service writes.
 * GameServicesManager.isConnected is static and set false before each sign-in test, so no earlier
 * connection carries over.
 */
using System.Collections.Generic;
using System.Linq;
using EasyMobile;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : Play
{
    [Fact]
    public void GameServicesSignInByThemselvesReportOnlyWhenConnectedAndTheButtonLogsOutAndBackIn()
    {
        GameServicesManager.isConnected = false;
        Booted(new[] { "admob" }, new[] { "admob" }, new[] { "admob" });
        GameObject achievements = new GameObject("Achievements"), leaderboards = new GameObject("Leaderboards");
        ButtonServices buttons = Make<ButtonServices>(b => { b.achievementsButtton = achievements; b.leaderboardsButton = leaderboards; });
        // Reported before sign-in finishes, so nothing is logged and the achievements button stays
        // hidden.
        GameServicesManager.instance.ReportAchievement("FirstWin");
        Frames();
        Assert.False(Logged("unlocks FirstWin"));
        Assert.False(achievements.activeSelf);

        // Two seconds later sign-in has connected by itself, both buttons show, and reports are
        // logged.
        Seconds(2f);
        Assert.True(GameServicesManager.isConnected);
        Assert.True(achievements.activeSelf && leaderboards.activeSelf);
        GameServicesManager.instance.ReportAchievement("FirstWin");
        GameServicesManager.instance.SubmitScore("Rank", 7);
        buttons.ButtonMoreGames();
        Assert.True(Logged("unlocks FirstWin"));
        Assert.True(Logged("reports 7 to Rank"));
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/dev?id="));
        // Logged as unlocked though this test never reports it by name.
        Assert.True(Logged("unlocks Kraken"));
        Assert.Same(GameServices.LocalUser.image, Make<AvatarSetter>(null, typeof(RawImage)).GetComponent<RawImage>().texture);

        // Each call flips the connection and stores it in GSLogin: 0 after signing out, 1 after
        // signing back in.
        buttons.ButtonLogInOut();
        Assert.True(Logged("GameServices signed out"));
        Assert.False(GameServicesManager.isConnected);
        Assert.Equal(0, PlayerPrefs.GetInt("GSLogin"));
        buttons.ButtonLogInOut();
        Assert.True(GameServicesManager.isConnected);
        Assert.Equal(1, PlayerPrefs.GetInt("GSLogin"));
    }

    [Fact]
    public void NoSignInWhileGSLoginIsZeroUntilTheButtonLogsIn()
    {
        GameServicesManager.isConnected = false;
        // GSLogin 0 stops the automatic sign-in, so three seconds pass with game services not
        // initialized until the button signs in.
        PlayerPrefs.SetInt("GSLogin", 0);
        Booted(new[] { "admob" }, new[] { "admob" }, new[] { "admob" });
        Seconds(3f);
        Assert.False(GameServicesManager.instance.IsInitialized());

        Make<ButtonServices>(b => { b.achievementsButtton = new GameObject(); b.leaderboardsButton = new GameObject(); }).ButtonLogInOut();
        Assert.True(GameServicesManager.isConnected);
        Assert.Equal(1, PlayerPrefs.GetInt("GSLogin"));
    }

    [Fact]
    public void FieldNamesSetterAsksForANameSavesATypedOneAndKeepsItOnAnEmptyField()
    {
        GameObject popUp = new GameObject("PopUp");
        popUp.SetActive(false);
        InputField input = Make<InputField>();
        Button button = Make<Button>();
        Make<FieldNamesSetter>(f => { f.popUp = popUp; f.nameInput = input; f.button = button; f.buttonPanel = Make<Button>(); });
        // From a fresh store the setter opens the pop-up on its first frame.
        Frames();
        Assert.True(popUp.activeSelf);

        input.text = "Kid Dynamite";
        button.onClick.Invoke();
        // Submitting an empty field keeps the name saved by the earlier submit.
        input.text = string.Empty;
        button.onClick.Invoke();
        Assert.Equal("Kid Dynamite", PlayerManager.playerName);

        // Once game services are initialized, a new setter takes the local user's name; the pop-up
        // is hidden first so this setter starts as the first did.
        GameServices.ManagedInit();
        popUp.SetActive(false);
        Make<FieldNamesSetter>(f => { f.popUp = popUp; f.nameInput = input; f.button = Make<Button>(); f.buttonPanel = Make<Button>(); });
        Frames();
        Assert.Equal(GameServices.LocalUser.userName, PlayerManager.playerName);
    }

    [Fact]
    public void NotificationsAreScheduledUnderAKeyAndCancelledByIt()
    {
        NotificationsManager.CreateNotification("FreeReward", "Your free reward is ready!", "Collect it.", 60);
        // The id is stored under LocalNotification_ plus the key, and cancelling by key finds that
        // same id.
        string id = PlayerPrefs.GetString("LocalNotification_FreeReward");
        Assert.True(Logged("Notification " + id + " scheduled"));

        NotificationsManager.CancelNotification("FreeReward");
        Assert.True(Logged("Notification " + id + " cancelled"));
    }

    [Fact]
    public void AnalyticsLeavesOutAnEmptyLabelAndANegativeValue()
    {
        AnalyticsManager analytics = Make<AnalyticsManager>();
        analytics.SendEvent("Shop", "Buy", "Card", 3);
        Make<AnalyticsButton>(b => { b.category = "Menu"; b.action = "Play"; }, typeof(Button)).GetComponent<Button>().onClick.Invoke();

        // The full event logs label and value; the button, given only category and action, logs
        // the action alone.
        Assert.Equal(new[] { "Analytics Shop action=Buy, label=Card, value=3", "Analytics Menu action=Play" }, EngineHost.log.FindAll(line => line.StartsWith("Analytics ")));
    }

    [Fact]
    public void RateMeCountsTheStarsAndOpensTheStoreOnlyAtEnoughStars()
    {
        GameObject panel = new GameObject("RateMe");
        var stars = new List<Toggle>();
        // Make runs the setup before returning, so each star is named with the i of its own pass.
        for (int i = 0; i < 5; i++) stars.Add(Make<Toggle>(t => { t.name = "Star" + i; t.isOn = false; }));
        stars[0].isOn = true;
        Button rate = Make<Button>(), later = Make<Button>();
        Make<RateMeManager>(r => { r.rateMePanel = panel; r.starsToggles = stars; r.rateButton = rate; r.laterButton = later; });
        Frames();

        // With two stars on, rating hides the panel, opens no store page and saves 1 as RateValue;
        // with three on it opens the store page of Application.identifier.
        stars[1].isOn = true;
        rate.onClick.Invoke();
        Assert.False(panel.activeSelf);
        Assert.False(Logged("OpenURL"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateValue"));

        stars[2].isOn = true;
        rate.onClick.Invoke();
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier));

        panel.SetActive(true);
        later.onClick.Invoke();
        Assert.False(panel.activeSelf);

        GameObject checkmark = new GameObject("Checkmark");
        checkmark.transform.SetParent(stars[3].transform);
        stars[2].isOn = false;
        stars[4].isOn = true;
        // A pointer entering a Checkmark under star 3 fires that star's first trigger; stars 0 to
        // 2 end on and 3 and 4 off, whatever they were before.
        stars[3].GetComponent<EventTrigger>().triggers[0].callback.Invoke(new PointerEventData { pointerEnter = checkmark });
        Assert.Equal(new[] { true, true, true, false, false }, stars.Select(star => star.isOn));
    }

    [Fact]
    public void OnEnableShowRateShowsThePanelAfterItsWaitOnce()
    {
        GameObject panel = new GameObject("RateMe");
        panel.SetActive(false);
        Make<RateMeManager>(r => { r.rateMePanel = panel; r.rateButton = Make<Button>(); r.laterButton = Make<Button>(); });
        // With waitTimes 1, the first enable shows nothing, the second shows the panel after a
        // second, and later enables no longer show it.
        GameObject asker = Make<OnEnableShowRate>(o => o.waitTimes = 1).gameObject;
        Seconds(1f);
        Assert.False(panel.activeSelf);

        asker.SetActive(false);
        asker.SetActive(true);
        Seconds(1f);
        Assert.True(panel.activeSelf);

        panel.SetActive(false);
        asker.SetActive(false);
        asker.SetActive(true);
        Seconds(1f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void PrivacyPolicyButtonOpensItsLink()
    {
        Make<PrivacyPolicyButton>(null, typeof(Button)).GetComponent<Button>().onClick.Invoke();

        Assert.True(Logged("OpenURL http://studio.example/terms-and-privacy-policy/"));
    }
}
