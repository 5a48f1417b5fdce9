// Stand-in for the EasyMobile plug-in: advertising (AdMob), game services, in-app purchasing and
// local notifications. No ad network, store or game service is reached: an ad is ready once
// loaded and is watched to the end when shown; sign-in gives this machine's user; the billing
// stand-in always answers unpaid; notifications are kept in memory. Each call is logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

namespace EasyMobile
{
    public enum AdLocation { Default }
    public enum BannerAdNetwork { AdMob }
    public enum InterstitialAdNetwork { AdMob }
    public enum RewardedAdNetwork { AdMob }
    public enum BannerAdPosition { Top, Bottom }
    public enum BannerAdSize { SmartBanner, Banner }

    /// <summary>The runtime object that carries the ads' state; it is created when first asked for.</summary>
    public class Advertising : MonoBehaviour
    {
        static Advertising instance;
        bool interstitialLoaded;
        bool rewardedLoaded;

        public static event Action<InterstitialAdNetwork, AdLocation> InterstitialAdCompleted;
#pragma warning disable 67 // every ad is watched to the end
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdSkipped;
#pragma warning restore 67
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;

        public static Advertising Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("EasyMobile").AddComponent<Advertising>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }

        /// <summary>
        /// Banners only log in this stub; no banner is created, and the position and size arguments
        /// go unused.
        /// </summary>
        public static void ShowBannerAd(BannerAdNetwork network, BannerAdPosition position, BannerAdSize size) { Debug.Log("EasyMobile shows a " + network + " banner"); }
        public static void HideBannerAd(BannerAdNetwork network) { Debug.Log("EasyMobile hides the " + network + " banner"); }
        public static void DestroyBannerAd(BannerAdNetwork network) { Debug.Log("EasyMobile destroys the " + network + " banner"); }

        public static bool IsInterstitialAdReady() { return Instance.interstitialLoaded; }
        /// <summary>
        /// Loading makes the ad ready at once in this stub, while EasyMobile waits for the ad
        /// network to deliver one.
        /// </summary>
        public static void LoadInterstitialAd(InterstitialAdNetwork network, AdLocation location) { Instance.interstitialLoaded = true; }

        public static void ShowInterstitialAd(InterstitialAdNetwork network, AdLocation location)
        {
            if (!Instance.interstitialLoaded) return;
            Instance.interstitialLoaded = false;
            Debug.Log("EasyMobile shows a " + network + " interstitial");
            // The completed event is raised inside this call, before it returns, whereas with a
            // real network it comes when the player closes the ad.
            if (InterstitialAdCompleted != null) InterstitialAdCompleted(network, location);
        }

        public static bool IsRewardedAdReady(RewardedAdNetwork network, AdLocation location) { return Instance.rewardedLoaded; }
        public static void LoadRewardedAd(RewardedAdNetwork network, AdLocation location) { Instance.rewardedLoaded = true; }

        public static void ShowRewardedAd(RewardedAdNetwork network, AdLocation location)
        {
            if (!Instance.rewardedLoaded) return;
            Instance.rewardedLoaded = false;
            Debug.Log("EasyMobile shows a " + network + " rewarded ad");
            if (RewardedAdCompleted != null) RewardedAdCompleted(network, location);
        }
    }

    class LocalUser : ILocalUser
    {
        /// <summary>
        /// The signed-in name is the operating-system account name, and the avatar is a blank 96 by
        /// 96 texture.
        /// </summary>
        public string userName { get { return Environment.UserName; } }
        public Texture2D image { get; } = new Texture2D(96, 96);
    }

    public static class GameServices
    {
        internal static ILocalUser user;

        public static event Action UserLoginSucceeded;
#pragma warning disable 67 // signing in never fails
        public static event Action UserLoginFailed;
#pragma warning restore 67

        public static ILocalUser LocalUser { get { return user; } }

        public static bool IsInitialized() { return user != null; }

        /// <summary>Signs in this machine's user.</summary>
        public static void ManagedInit()
        {
            user = new LocalUser();
            Debug.Log("GameServices signed in " + user.userName);
            if (UserLoginSucceeded != null) UserLoginSucceeded();
        }

        public static void SignOut()
        {
            user = null;
            Debug.Log("GameServices signed out");
        }

        public static void ShowAchievementsUI() { Debug.Log("GameServices shows the achievements"); }
        public static void ShowLeaderboardUI() { Debug.Log("GameServices shows the leaderboards"); }
        public static void ShowLeaderboardUI(string leaderboardName) { Debug.Log("GameServices shows the leaderboard " + leaderboardName); }
        public static void ShowLeaderboardUI(string leaderboardName, TimeScope timeScope) { Debug.Log("GameServices shows the leaderboard " + leaderboardName + " for " + timeScope); }
        public static void UnlockAchievement(string achievementName) { Debug.Log("GameServices unlocks " + achievementName); }
        public static void ReportAchievementProgress(string achievementName, double progress) { Debug.Log("GameServices reports " + achievementName + " at " + progress); }
        public static void ReportScore(long score, string leaderboardName) { Debug.Log("GameServices reports " + score + " to " + leaderboardName); }
    }

    public class IAPProduct
    {
        public string Id { get { return Name; } }
        public string Name { get; internal set; }
        internal string price;
    }

    /// <summary>The catalogue is the game's settings file EasyMobile/Products: one "name|price" a line.</summary>
    public static class InAppPurchasing
    {
#pragma warning disable 67 // nothing is ever paid, so no purchase completes
        public static event Action<IAPProduct> PurchaseCompleted;
#pragma warning restore 67
        public static event Action<IAPProduct> PurchaseFailed;

        public static IAPProduct[] GetAllIAPProducts()
        {
            TextAsset settings = Resources.Load<TextAsset>("EasyMobile/Products");
            if (settings == null) return new IAPProduct[0];
            return settings.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Split('|')).Select(columns => new IAPProduct { Name = columns[0], price = columns[1] }).ToArray();
        }

        /// <summary>
        /// Ready here means only that the catalogue file lists at least one product; no store is
        /// contacted.
        /// </summary>
        public static bool IsInitialized() { return GetAllIAPProducts().Length > 0; }

        public static ProductMetadata GetProductLocalizedData(string productName)
        {
            IAPProduct product = GetAllIAPProducts().FirstOrDefault(p => p.Name == productName);
            return product == null ? null : new ProductMetadata { localizedPriceString = product.price };
        }

        /// <summary>The billing stand-in never takes a payment: every purchase fails.</summary>
        public static void Purchase(string productName)
        {
            Debug.Log("InAppPurchasing declines " + productName + ": unpaid");
            // The failure is raised inside this call, and a name missing from the catalogue hands
            // the handler null.
            if (PurchaseFailed != null) PurchaseFailed(GetAllIAPProducts().FirstOrDefault(p => p.Name == productName));
        }

        public static void RestorePurchases() { Debug.Log("InAppPurchasing restored nothing"); }
    }

    public class NotificationContent
    {
        public string title;
        public string body;
    }

    public static class Notifications
    {
        internal static readonly Dictionary<string, NotificationContent> pending = new Dictionary<string, NotificationContent>();
        static int lastId;

        public static string ScheduleLocalNotification(DateTime triggerDate, NotificationContent content)
        {
            // Ids count up from 1 and keep counting after EngineHost.Reset, which clears only the
            // pending set.
            string id = (++lastId).ToString();
            pending[id] = content;
            Debug.Log("Notification " + id + " scheduled for " + triggerDate.ToString("u") + ": " + content.title);
            return id;
        }

        public static void CancelPendingLocalNotification(string id)
        {
            if (pending.Remove(id)) Debug.Log("Notification " + id + " cancelled");
        }

        public static void CancelAllPendingLocalNotifications()
        {
            pending.Clear();
            Debug.Log("All notifications cancelled");
        }
    }
}
