/*
 * Wraps one AdMob interstitial ad unit. RequestInterstatial destroys any previous ad, builds a new
 * one, attaches its event handlers and loads it with the stored consent value sent as the "npa"
 * extra. The load handlers set the flag that IsInterstatialAvailable reports and ShowInterstatial
 * checks. Closing a shown ad starts the next request, but a failed load starts none.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace GARRETRA
{
    public class AdmobInterstatial
    {
        InterstitialAd Interstatial;
        string AdmobInterstatialId;
        bool InterstatialAvailable;
        /// <summary>
        /// Read once from PlayerPrefs in the constructor; GetInt gives 0 when the "Consent" key is
        /// absent.
        /// </summary>
        int consentvalue;

        public AdmobInterstatial(string ID)
        {
            AdmobInterstatialId = ID;
            // A consent change saved later reaches only instances constructed after it, because
            // requests reuse this cached value.
            consentvalue = PlayerPrefs.GetInt("Consent");
        }

        public void RequestInterstatial()
        {
            // A new ad object is built on every request, and its handlers are attached before
            // loading. The one it replaces is destroyed, and no ad is ready until the new one
            // loads.
            if (Interstatial != null)
                Interstatial.Destroy();
            InterstatialAvailable = false;
            Interstatial = new InterstitialAd(AdmobInterstatialId);

            Interstatial.OnAdLoaded += HandleOnAdLoaded;
            Interstatial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            Interstatial.OnAdOpening += HandleOnAdOpened;
            Interstatial.OnAdClosed += HandleOnAdClosed;
            Interstatial.OnAdLeavingApplication += HandleOnAdLeavingApplication;
            // The integer goes out as its decimal text, so a stored 1 is sent as "1".
            AdRequest request = new AdRequest.Builder().AddExtra("npa", consentvalue.ToString()).Build();

            Interstatial.LoadAd(request);
        }

        public void HandleOnAdLoaded(object sender, System.EventArgs args)
        {
            MonoBehaviour.print("HandleAdLoaded event received");
            InterstatialAvailable = true;
        }

        public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
            // Nothing retries here, so no ad becomes ready until RequestInterstatial is called
            // again.
            InterstatialAvailable = false;
        }

        public void HandleOnAdOpened(object sender, System.EventArgs args)
        {
            MonoBehaviour.print("HandleAdOpened event received");
        }

        public void HandleOnAdClosed(object sender, System.EventArgs args)
        {
            MonoBehaviour.print("HandleAdClosed event received");
            // The request destroys the ad that was just shown and clears the flag until the
            // replacement loads.
            RequestInterstatial();
        }

        public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
        {
            MonoBehaviour.print("HandleAdLeavingApplication event received");
        }

        public bool IsInterstatialAvailable()
        {
            return InterstatialAvailable;
        }

        public void ShowInterstatial()
        {
            Debug.Log("Showing Admob Interstatial from GARRETRA => AdmobInterstatial");
            // Stays false until a load succeeds, so Show is never reached before the latest request
            // has loaded.
            if (InterstatialAvailable)
            {
                // The flag is set only by a load event of the object that RequestInterstatial
                // created, so Interstatial is not null here.
                Interstatial.Show();
            }
        }
    }
}
