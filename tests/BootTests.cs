/*
 * Exercises start-up. Booting reads the ad sheet, caches it in PlayerPrefs when its version is
 * newer, reports progress through the static Adman.OnSendMsg and then moves to MainMenu. Other
 * tests cover short sheet rows, the offline retry, phrase lookup by language, the cross-promotion
 * list and scene order. Boot adds this instance's lines list to OnSendMsg and Dispose removes it,
 * so each test sees only its own messages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BootTests : Play, IDisposable
{
    readonly List<string> lines = new List<string>();

    void Boot(string admanSheet)
    {
        Boot(admanSheet, ValroToSheet());
        Adman.OnSendMsg += lines.Add;
    }

    /// <summary>
    /// xUnit calls Dispose after each test. Without the removal, the static event would keep
    /// filling the lists of earlier test instances.
    /// </summary>
    public void Dispose() { Adman.OnSendMsg -= lines.Add; }

    [Fact]
    public void ANewerSheetIsDownloadedCachedAndTheNextSceneLoads()
    {
        // With nothing cached, version 2 counts as newer, so its time and three lists are applied.
        // They are also stored under sheetVersion, adTime and numbered keys; fullScreenMediation1
        // holds the list's second entry, admob.
        Boot(AdmanSheet(2, "12", new[] { "admob" }, new[] { "unityAds", "admob" }, new[] { "valroTo", "admob" }));
        Seconds(1f);

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "Loading...", "Downloading data...", "Starting..." }, lines);
        Assert.Equal(12f, AdmanReader.instance.time);
        Assert.Equal(new[] { AdmanReader.networks.admob }, AdmanReader.instance.bannerMediation);
        Assert.Equal(new[] { AdmanReader.networks.unityAds, AdmanReader.networks.admob }, AdmanReader.instance.rewardedMediation);
        Assert.Equal(new[] { AdmanReader.networks.valroTo, AdmanReader.networks.admob }, AdmanReader.instance.fullScreenMediation);
        Assert.Equal(2, PlayerPrefs.GetInt("sheetVersion"));
        Assert.Equal(12f, PlayerPrefs.GetFloat("adTime"));
        Assert.Equal("admob", PlayerPrefs.GetString("fullScreenMediation1"));
        Assert.NotNull(Adman.instance);
    }

    [Fact]
    public void TheSameVersionAgainLoadsTheListsOfTheLastDownload()
    {
        Boot(AdmanSheet(1, "12", new[] { "admob" }, new[] { "unityAds", "admob" }, new[] { "admob" }));
        Seconds(1f);
        // Reset between boots must keep PlayerPrefs, because the last boot is expected to use what
        // the second boot stored.
        EngineHost.Reset();
        Boot(AdmanSheet(2, "12", new[] { "admob" }, new[] { "unityAds" }, new[] { "admob" }));
        Seconds(1f);
        EngineHost.Reset();
        // Version 2 again is not newer, so 45, the empty banner list and this sheet's other lists
        // are ignored and the second download's values stand.
        Boot(AdmanSheet(2, "45", new string[0], new[] { "admob" }, new[] { "valroTo" }));
        Seconds(1f);

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(12f, AdmanReader.instance.time);
        Assert.Equal(new[] { AdmanReader.networks.admob }, AdmanReader.instance.bannerMediation);
        Assert.Equal(new[] { AdmanReader.networks.unityAds }, AdmanReader.instance.rewardedMediation);
        Assert.Equal(new[] { AdmanReader.networks.admob }, AdmanReader.instance.fullScreenMediation);
    }

    [Fact]
    public void ACellPastTheEndOfAShortRowReadsAsEmpty()
    {
        string path = Path.Combine(Application.persistentDataPath, "short.tsv");
        // Row 1 holds version, an empty cell and time, while row 2 holds only "2". Column 3 of row
        // 2 lies past that row's end and must read as an empty string, not fail.
        File.WriteAllText(path, "version\t\ttime\n2\n");
        var values = new List<string>();
        Make<GoSheets>().GetCell(new Uri(path).AbsoluteUri, 3, 2, (url, column, row, value) => values.Add(value));
        Frames(2);

        Assert.Equal(new[] { string.Empty }, values);
    }

    [Fact]
    public void OfflineTheInternetRequiredLineShowsAndInitIsTriedAgain()
    {
        // Offline, 3.5 s allows two attempts, each sending the internet-required line, and the
        // scene stays on Initialize. Once the network is reachable, the next 3.5 s reach MainMenu.
        EngineHost.internetReachability = NetworkReachability.NotReachable;
        Boot(AdmanSheet(1, "30", new[] { "admob" }, new[] { "admob" }, new[] { "admob" }));
        Seconds(3.5f);

        Assert.Equal(2, lines.Count(line => line == "An internet connection is required"));
        Assert.Equal("Initialize", SceneManager.GetActiveScene().name);

        EngineHost.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Seconds(3.5f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("es-ES", "Iniciando...")]
    [InlineData("en-GB", "Starting...")]
    public void SentencesFillATextInTheSystemLanguage(string culture, string expected)
    {
        CultureInfo before = CultureInfo.CurrentUICulture;
        // The UI culture stands for the system language here. Restoring it in finally keeps later
        // tests on this thread unaffected.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            Make<LanguageSetter>(null, typeof(SentencesReader));
            // Phrase 3 is the start line, so the culture alone picks its Spanish or English text.
            Text text = Make<Sentences>(s => s.idPhrase = 3, typeof(Text)).GetComponent<Text>();
            Frames(3);

            Assert.Equal(expected, text.text);
        }
        finally { CultureInfo.CurrentUICulture = before; }
    }

    [Fact]
    public void ALanguageOutOfRangeIsIgnoredAndUnknownsGiveUnknown()
    {
        // Language 0 is out of range, so the saved choice stays 1, which is also the value read
        // back when nothing was saved. Language 3 and phrase 99 have no text, so both give
        // "Unknown".
        SentencesReader reader = Make<LanguageSetter>(l => l.defaultLanguage = 3, typeof(SentencesReader)).GetComponent<SentencesReader>();
        Frames();
        reader.ChangeDefaultLanguage(0);

        Assert.Equal(1, PlayerPrefs.GetInt("LanguageSelected", 1));
        Assert.Equal("Unknown", reader.Translation(3, 3));
        Assert.Equal("Unknown", reader.Translation(99));
    }

    [Fact]
    public void TheCrossPromotionListIsSortedLeavesOutThisGameAndRotates()
    {
        string texture = new Uri(Path.Combine(AppContext.BaseDirectory, "Resources", "Art", "Blank.png")).AbsoluteUri;
        string store = "https://play.google.com/store/apps/details?id=";
        // The third link is this game's own store page and is left out. The rest sort by value,
        // highest first: runner at 30, then puzzle at 20.
        string[] links = { store + "com.example.puzzle", store + "com.example.runner", store + Application.identifier, "end" };
        string sheet = Sheet(12, new[] { (2, 1, "1") }.Concat(Column(3, 2, "20", "30", "10", "end")).Concat(Column(4, 2, "20", "30", "10", "end"))
            .Concat(Column(8, 2, texture, texture, texture, "end")).Concat(Column(10, 2, links)).Concat(Column(12, 2, links)));
        ValroToManager manager = Make<ValroToManager>();
        ValroToReader reader = Make<ValroToReader>(r => r.alternativeUrlSheet = sheet);
        Seconds(1f);

        Assert.Equal(new[] { 30, 20 }, reader.krakenList.Select(ad => ad.adValue));
        Assert.Equal(links[1], manager.currentUrl);
        Assert.Equal(8, manager.currentInterstitial.width);
        // index points at the next ad to show. After runner (position 0) is shown it is 1; LoadAd
        // then shows puzzle and wraps it back to 0.
        Assert.Equal(1, ValroToManager.index);

        manager.LoadAd();
        Assert.Equal(links[0], manager.currentUrl);
        Assert.Equal(0, ValroToManager.index);
    }

    [Fact]
    public void ScenesOpenedOutOfOrderGoBackToSceneZeroAndLoadNextWaitsItsDelay()
    {
        // Opening MainMenu or NoobTournament directly, without the boot, sends the game back to
        // Initialize, scene zero.
        EngineHost.RegisterScene("Initialize", () => { });
        EngineHost.RegisterScene("MainMenu", () => Make<AdmanChecker>());
        EngineHost.RegisterScene("NoobTournament", () => Make<CheckSceneOrder>());

        SceneManager.LoadScene("MainMenu");
        Frames(2);
        Assert.Equal("Initialize", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("NoobTournament");
        Frames(2);
        Assert.Equal("Initialize", SceneManager.GetActiveScene().name);

        // With a 1 s delay, 0.8 s is too early and 1.2 s is past it.
        Make<LoadNext>(l => { l.sceneName = "Credits"; l.time = 1f; });
        Seconds(0.8f);
        Assert.Equal("Initialize", SceneManager.GetActiveScene().name);
        Seconds(0.4f);
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }
}
