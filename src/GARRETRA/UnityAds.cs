/*
 * Wraps Unity Ads for default-placement ads and a "rewardedVideo" placement. RequestUnityAds
 * initializes the SDK with the stored game ID, and CheckRewardedVideoLoaded polls that placement
 * until it is ready, then raises a static availability event. Both show methods register result
 * callbacks; after a finished or failed show, these run RequestUnityAds again when nothing is
 * ready. A finished rewarded video also raises the static completion event. The delegates are
 * static, so every instance raises the same subscriber lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

namespace GARRETRA
{
    public class UnityAds
    {
        private string UnityAdsID;
        /// <summary>
        /// Only the rewarded-video calls use this placement; IsAdAvailable and ShowUnityAds use the
        /// default placement.
        /// </summary>
        private string placementId = "rewardedVideo";
        bool UnityAdsRewardedVideoAvailable;

        public delegate void UnityAdsRewardedVideoAvailaible();
        public delegate void UnityAdsRewardedVideoCompleted();

        /// <summary>
        /// Null while nothing is subscribed, which is why each raise site checks for null first.
        /// </summary>
        public static UnityAdsRewardedVideoCompleted OnUnityAdsRewardedVideoCompleted;
        public static UnityAdsRewardedVideoAvailaible OnUnityAdsRewardedVideoAvailaible;

        public UnityAds(string ID)
        {
            UnityAdsID = ID;
        }

        public bool IsAdAvailable
        {
            get
            {
                // With no argument IsReady asks about the default placement, so this can be false
                // while the rewarded placement is ready.
                return Advertisement.IsReady();
            }
        }

        public void RequestUnityAds()
        {
            if (Advertisement.isSupported) // Platform supported, run ad code
            {
                Debug.Log("Requesting Unity Ads");
                // The second argument turns test mode off.
                Advertisement.Initialize(UnityAdsID, false);
            }
        }

        public IEnumerator CheckRewardedVideoLoaded()
        {
            // Checks every half second and never finishes if the placement never becomes ready.
            // This class is not a MonoBehaviour, so a component must run it with StartCoroutine.
            while (!Advertisement.IsReady(placementId))
                yield return new WaitForSeconds(0.5f);
            UnityAdsRewardedVideoAvailable = Advertisement.IsReady(placementId);
            if (OnUnityAdsRewardedVideoAvailaible != null)
            {
                OnUnityAdsRewardedVideoAvailaible();
            }
            Debug.Log(UnityAdsRewardedVideoAvailable + "video available");
        }

        void HandleShowResultRewardedVideo (ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");

                    if (OnUnityAdsRewardedVideoCompleted != null)
                    {
                        // Subscribers run before the readiness check and the re-request below.
                        OnUnityAdsRewardedVideoCompleted();
                    }
                    UnityAdsRewardedVideoAvailable = Advertisement.IsReady(placementId);

                    if (!Advertisement.IsReady(placementId))
                    {
                        // Running initialization again is how this class asks for more ads.
                        RequestUnityAds();
                    }
                    break;
                // A skipped video raises no completion event and requests nothing.
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    // A failed show gives no reward and only re-requests when the placement is not
                    // ready.
                    if (!Advertisement.IsReady(placementId))
                    {
                        RequestUnityAds();
                    }
                    break;
            }
        }

        void HandleShowResult (ShowResult result) // when ad is finished, completed, success or not
        {
            switch (result)
            {
                case ShowResult.Finished:
                    if (!Advertisement.IsReady())
                    {
                        RequestUnityAds();
                    }
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    if (!Advertisement.IsReady())
                    {
                        RequestUnityAds();
                    }
                    break;
            }
        } 

        public void ShowUnityAds()
        {
            
            Debug.Log("Showing Unity Ads from GARRETRA => Unity Ads");
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;

            // This checks initialization, not readiness. When the SDK is not initialized it only
            // logs, and nothing is queued to show later.
            if (Advertisement.isInitialized)
            {
                Debug.Log("Showing Unity Ads");
                Advertisement.Show(options);
            }
            else
            {
                Debug.Log("Loading Unity Ads");
            }
        }

        public void ShowUnityAdsRewardedVideo()
        {
            Debug.Log("Showing Unity Ads Rewarded Video from GARRETRA => Unity Ads");
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultRewardedVideo;

            // When the placement is not ready the call does nothing, and no callback runs.
            if (Advertisement.IsReady(placementId))
            {
                Advertisement.Show(placementId, options);
            }
        }
    }
}
