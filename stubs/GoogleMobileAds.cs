// Stand-in for the Google Mobile Ads (AdMob) SDK; the ad service is not rebuilt: a load fills
// when the ad unit id is set and there is a network, and a show prints a line.
using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>What the ad objects share: the load, with its fill rule, and the load events.</summary>
    public abstract class AdClient
    {
        protected readonly string AdUnitId;
        /// <summary>Set when the ad is destroyed: it no longer loads, shows or reports.</summary>
        protected bool Destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected AdClient(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (Destroyed)
                return;
            string error = LoadError(AdUnitId);
            if (error == null)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
        }

        /// <summary>Why an ad with this id can't load now, or null when it fills.</summary>
        internal static string LoadError(string id)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return "No network";
            return string.IsNullOrEmpty(id) ? "No ad id" : null;
        }
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("AdMob: initialized " + appId);
        }
    }

    public class AdRequest
    {
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();

        public class Builder
        {
            private readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class InterstitialAd : Common.AdClient
    {
        public event EventHandler<EventArgs> OnAdOpening, OnAdClosed, OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public void Show()
        {
            if (Destroyed)
                return;
            Debug.Log("AdMob: showing interstitial " + AdUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            Destroyed = true;
        }
    }

    public class BannerView : Common.AdClient
    {
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
            this.position = position;
        }

        public void Show()
        {
            Debug.Log("AdMob: showing banner " + AdUnitId + " at " + position);
        }

        public void Hide()
        {
            Debug.Log("AdMob: hiding banner " + AdUnitId);
        }
    }
}
