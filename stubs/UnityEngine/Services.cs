// Stand-in for Unity's scene manager (UnityEngine.SceneManagement), Resources, Unity Analytics
// (UnityEngine.Analytics), Unity Ads (UnityEngine.Advertisements), the social platform types
// (UnityEngine.SocialPlatforms) and Unity IAP's product metadata (UnityEngine.Purchasing).
// Analytics only logs its events; the ad network has an ad ready once initialized and every ad
// it shows is watched to the end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>A load happens at the end of the current frame, as in Unity.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { name = EngineHost.sceneName, buildIndex = EngineHost.activeSceneIndex }; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }

    public interface ILocalUser
    {
        string userName { get; }
        Texture2D image { get; }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) { CustomEvent(customEventName, new Dictionary<string, object>()); }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static string gameId = "1234567";
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId) { isInitialized = true; }
        public static bool IsReady() { return isInitialized; }
        public static bool IsReady(string placementId) { return isInitialized; }
        public static void Show() { Show("video", new ShowOptions()); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads shows " + placementId);
            if (showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString;
    }
}
