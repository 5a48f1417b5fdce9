/*
 * Checks the in-app purchase path after a full boot. Purchase widgets send their codes to
 * InAppPurchaseManager, whose OnFinishedPurchase event reports each outcome. A paid outcome grants
 * currency, and no_ads sets a state that other widgets read when activated. Here the store answers
 * every purchase as unpaid, so grants are seen only by calling NotifyFinishedPurchase directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests : Play
{
    [Fact]
    public void PurchasesReachTheStoreWhichAnswersUnpaidSoNothingIsGranted()
    {
        Booted(new[] { "admob" }, new[] { "admob" }, new[] { "admob" });
        var results = new List<string>();
        // Records code and outcome; removed before the asserts so later purchases do not add to
        // this list.
        InAppPurchaseManager.EventHandlerResult record = (success, id) => results.Add(id + " " + success);
        InAppPurchaseManager.OnFinishedPurchase += record;
        Text buttonPrice = Make<Text>(), shopPrice = Make<Text>();
        Button button = Make<PurchaseButton>(p => { p.code = PurchaseIds.codes.gold1; p.price = buttonPrice; }, typeof(Button)).GetComponent<Button>();
        Button shop = Make<PurchaseItemShopSetter>(s => { s.code = "gold2"; s.amountLab = Make<Text>(); s.iconImg = Make<Image>(); s.price = shopPrice; }, typeof(Button)).GetComponent<Button>();
        Button restore = Make<RestorePurchases>(null, typeof(Button)).GetComponent<Button>();
        Text localized = Make<ShowLocalizatedPrice>(p => { p.code = PurchaseIds.codes.no_ads; p.prefix = "Only "; p.suffix = "!"; }, typeof(Text)).GetComponent<Text>();
        Text offer = Make<PriceSetter>(null, typeof(Text)).GetComponent<Text>();
        Frames();

        // Each click comes back unpaid, so no hard coins are granted, and the restore button logs
        // that nothing was restored.
        button.onClick.Invoke();
        shop.onClick.Invoke();
        restore.onClick.Invoke();
        InAppPurchaseManager.OnFinishedPurchase -= record;

        Assert.Equal(new[] { "gold1 False", "gold2 False" }, results);
        Assert.Equal(0, GuiManager.hardCoins);
        Assert.True(Logged("InAppPurchasing restored nothing"));
        // Each widget shows its code's store price; the localized one wraps it in prefix and
        // suffix.
        Assert.Equal("$0.99", buttonPrice.text);
        Assert.Equal("$1.99", shopPrice.text);
        Assert.Equal("Only $2.99!", localized.text);
        Assert.Equal("FOR ONLY $2.99\nAND GET", offer.text);
    }

    [Fact]
    public void APaidPurchaseGrantsItsCurrencyAndNoAdsStopsThePurchasePopUp()
    {
        Booted(new[] { "admob" }, new[] { "admob" }, new[] { "admob" });
        GameObject popUp = new GameObject("PopUp");
        popUp.SetActive(false);
        GameObject opener = Inactive("Opener");
        OpenPurchasePopUp open = opener.AddComponent<OpenPurchasePopUp>();
        open.popUp = popUp;
        open.times = 3;
        // Enables the opener six times, counting the enables that opened the pop-up and closing
        // both after each; with times 3, two of the six open it.
        System.Func<int> opensInSixEnables = () =>
        {
            int opens = 0;
            for (int i = 0; i < 6; i++)
            {
                opener.SetActive(true);
                if (popUp.activeSelf) opens++;
                popUp.SetActive(false);
                opener.SetActive(false);
            }
            return opens;
        };
        Assert.Equal(2, opensInSixEnables());

        // gold3 grants 500 hard coins and leaves topsecret false, so a new HideBrunoButton stays
        // active.
        InAppPurchaseManager.NotifyFinishedPurchase(true, "gold3");
        Assert.Equal(500, GuiManager.hardCoins);
        Assert.False(SerializationManager.ReadFileBool("topsecret"));
        Assert.True(Make<HideBrunoButton>().gameObject.activeSelf);

        // no_ads adds 6000 coins and 50 hard coins; afterwards a new HideBrunoButton hides itself
        // and the opener never opens the pop-up.
        InAppPurchaseManager.NotifyFinishedPurchase(true, "no_ads");
        Assert.Equal(6000, GuiManager.coins);
        Assert.Equal(550, GuiManager.hardCoins);
        Assert.False(Make<HideBrunoButton>().gameObject.activeSelf);
        Assert.Equal(0, opensInSixEnables());
    }
}
