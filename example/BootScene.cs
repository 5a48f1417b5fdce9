using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boot scene "Initialize" as the scene holds it. Both sheet readers are pointed at sheets on
/// this machine, since the outside server cannot be reached.
/// </summary>
public static class BootScene
{
    /// <summary>Creates the objects inactive, sets their fields, then activates them in scene order.</summary>
    public static void Build(string admanSheet, string valroToSheet)
    {
        GameObject adman = Inactive("Adman", typeof(Adman), typeof(UnityAdsManager), typeof(AdmobManager), typeof(ValroToManager));
        adman.GetComponent<Adman>().nextScene = "MainMenu";
        GameObject sentences = Inactive("SentencesReader", typeof(SentencesReader), typeof(LanguageSetter));
        GameObject admanReader = Inactive("AdmanReader", typeof(AdmanReader));
        admanReader.GetComponent<AdmanReader>().alternativeUrlSheet = admanSheet;
        GameObject valroToReader = Inactive("ValroToReader", typeof(ValroToReader));
        valroToReader.GetComponent<ValroToReader>().alternativeUrlSheet = valroToSheet;
        GameObject analytics = Inactive("AnalyticsManager", typeof(AnalyticsManager));
        GameObject services = Inactive("GameServicesManager", typeof(GameServicesManager));
        GameObject purchases = Inactive("InAppPurchaseManager", typeof(InAppPurchaseManager), typeof(OnGetProduct));
        GameObject message = Inactive("Message", typeof(Text), typeof(AdmanMsgSetter));

        // The readers sit under Adman, which outlives the boot scene, so a read still going on when
        // MainMenu loads is finished.
        admanReader.transform.SetParent(adman.transform);
        valroToReader.transform.SetParent(adman.transform);

        foreach (GameObject go in new[] { adman, sentences, analytics, services, purchases, message }) go.SetActive(true);
        admanReader.SetActive(true);
        valroToReader.SetActive(true);
    }

    public static GameObject Inactive(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }
}
