// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements); the ad service is not rebuilt: ads
// are ready once it is initialized with a game id, and a show prints a line and finishes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static string gameId = "";

        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized && !string.IsNullOrEmpty(gameId);
        }

        public static bool IsReady(string placementId)
        {
            return IsReady();
        }

        public static void Show(ShowOptions options)
        {
            Show("video", options);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: showing " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
