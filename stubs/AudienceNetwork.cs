// Stand-in for the Facebook Audience Network SDK; the ad service is not rebuilt: a load fills
// when the placement id is set and there is a network, and a show prints a line.
using System;
using UnityEngine;
using GoogleMobileAds.Common;

namespace AudienceNetwork
{
    public enum AdPosition { BOTTOM }

    /// <summary>What the ad objects share: the load, with its fill rule, and its two callbacks.</summary>
    public abstract class Ad
    {
        protected readonly string PlacementId;
        private GameObject handler;
        private bool disposed;

        public Action AdDidLoad;
        public Action<string> AdDidFailWithError;

        protected Ad(string placementId)
        {
            PlacementId = placementId;
        }

        /// <summary>The object that the callbacks come through; none come once it is destroyed.</summary>
        public void Register(GameObject gameObject)
        {
            handler = gameObject;
        }

        /// <summary>Releases the ad: it no longer loads or reports.</summary>
        public void Dispose()
        {
            disposed = true;
        }

        public void LoadAd()
        {
            if (disposed || handler != null && !handler.alive)
                return;
            string error = AdClient.LoadError(PlacementId);
            if (error == null)
                AdDidLoad?.Invoke();
            else
                AdDidFailWithError?.Invoke(error);
        }
    }

    public class AdView : Ad
    {
        public AdView(string placementId) : base(placementId)
        {
        }

        public void Show(AdPosition position)
        {
            Debug.Log("Audience Network: showing banner " + PlacementId + " at " + position);
        }

        public void Hide()
        {
            Debug.Log("Audience Network: hiding banner " + PlacementId);
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string placementId) : base(placementId)
        {
        }

        public void Show()
        {
            Debug.Log("Audience Network: showing interstitial " + PlacementId);
        }
    }

    public class NativeAd : Ad
    {
        public NativeAd(string placementId) : base(placementId)
        {
        }
    }
}
