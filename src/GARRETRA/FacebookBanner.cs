/*
 * Wraps one banner view. RequestFacebookBanner builds a fresh view bound to a handler object, and
 * its load callbacks set or clear the flag that ShowBanner checks, so a banner is shown only after
 * a successful load. ShowBanner and HideBanner need a request first, since only it sets Banner.
 */
using AudienceNetwork;
using UnityEngine;

namespace GARRETRA
{
    public class FacebookBanner
    {
        AdView Banner;
        string FacebookBannerId;
        AdPosition Position;
        bool BannerAvailable;

        public FacebookBanner(string ID, AdPosition position)
        {
            FacebookBannerId = ID;
            Position = position;
        }

        /// <summary>
        /// The SDK reports through Handler; with ShowOnLoad the banner is shown as soon as it loads.
        /// </summary>
        public void RequestFacebookBanner(bool ShowOnLoad, GameObject Handler)
        {
            Banner = new AdView(FacebookBannerId);
            Banner.Register(Handler);

            Banner.AdDidLoad = delegate
            {
                MonoBehaviour.print("Facebook Banner loaded");
                BannerAvailable = true;
                // The delegate captures ShowOnLoad, so the choice made at request time decides
                // whether this load shows the banner.
                if (ShowOnLoad)
                {
                    ShowBanner();
                }
            };
            Banner.AdDidFailWithError = delegate (string error)
            {
                MonoBehaviour.print("Facebook Banner failed to load with error: " + error);
                BannerAvailable = false;
            };

            Banner.LoadAd();
        }

        public bool IsBannerAvailable()
        {
            return BannerAvailable;
        }

        public void ShowBanner()
        {
            if (BannerAvailable)
            {
                Banner.Show(Position);
            }
        }

        public void HideBanner()
        {
            Banner.Hide();
        }
    }
}
