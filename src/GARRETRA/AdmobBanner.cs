/*
 * Wraps one banner view with an availability flag. The constructor keeps the unit id and position
 * and reads the stored consent value. RequestBanner builds a fresh view and starts its load, and
 * the two load handlers set or clear the flag that ShowBanner checks. RequestBanner must run
 * before ShowBanner or HideBanner, since only it sets Banner.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace GARRETRA
{
    public class AdmobBanner
    {
        BannerView Banner;
        string AdmobBannerId;
        AdPosition Position;
        bool BannerAvailable;
        int consentvalue;

        /// <summary>
        /// Consent is read once here, as in AdmobInterstatial.
        /// </summary>
        public AdmobBanner(string ID, AdPosition position)
        {
            AdmobBannerId = ID;
            Position = position;
            consentvalue = PlayerPrefs.GetInt("Consent");
        }

        public void RequestBanner()
        {
            Banner = new BannerView(AdmobBannerId, AdSize.Banner, Position);

            Banner.OnAdLoaded += HandleOnAdLoaded;
            Banner.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            // The "npa" extra carries the consent value as text, and it is "0" when no consent was
            // ever stored, because GetInt then returns 0.
            AdRequest request = new AdRequest.Builder().AddExtra("npa", consentvalue.ToString()).Build();

            Banner.LoadAd(request);
        }

        public void HandleOnAdLoaded(object sender, System.EventArgs args)
        {
            MonoBehaviour.print("HandleBannerLoaded event received");
            BannerAvailable = true;
        }

        public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            MonoBehaviour.print("HandleBannerFailedToLoad event received with message: " + args.Message);
            BannerAvailable = false;
        }

        public bool IsBannerAvailable()
        {
            return BannerAvailable;
        }

        public void ShowBanner()
        {
            if (BannerAvailable)
            {
                Banner.Show();
            }
        }

        public void HideBanner()
        {
            Banner.Hide();
        }
    }
}
