/*
 * Holds one interstitial at a time. LoadInterstitial disposes any earlier ad, builds a new one
 * bound to a handler object and starts its load, and the load callbacks set or clear the
 * availability flag. ShowInterstitial shows the ad only while that flag is set, then clears it.
 */
using AudienceNetwork;
using UnityEngine;

namespace GARRETRA
{
    public class FacebookInterstatial
    {
        InterstitialAd Interstatial;
        string FacebookInterstatialId;
        bool InterstatialAvailable;

        public FacebookInterstatial(string ID)
        {
            FacebookInterstatialId = ID;
        }

        /// <summary>
        /// An ad is shown once; it stays unavailable until the next load.
        /// </summary>
        public bool IsAdAvailable
        {
            get
            {
                return InterstatialAvailable;
            }
        }

        public void LoadInterstitial(GameObject Handler)
        {
            // The ad that this load replaces is disposed, as AdmobInterstatial destroys its own.
            if (Interstatial != null)
                Interstatial.Dispose();
            Interstatial = new InterstitialAd(FacebookInterstatialId);
            Interstatial.Register(Handler);

            // Both callbacks are set before LoadAd, so a load that reports during that call still
            // reaches them.
            Interstatial.AdDidLoad = delegate
            {
                MonoBehaviour.print("Facebook Interstatial loaded");
                InterstatialAvailable = true;
            };
            Interstatial.AdDidFailWithError = delegate (string error)
            {
                MonoBehaviour.print("Facebook Interstatial failed to load with error: " + error);
                InterstatialAvailable = false;
            };

            Interstatial.LoadAd();
        }

        public void ShowInterstitial()
        {
            Debug.Log("Showing Facebook Interstatial from GARRETRA => FacebookInterstatial");
            // When nothing is loaded this call only logs, so a caller has to load again after each
            // show before another can appear.
            if (InterstatialAvailable)
            {
                Interstatial.Show();
                InterstatialAvailable = false;
            }
        }
    }
}
