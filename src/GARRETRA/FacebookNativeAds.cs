using AudienceNetwork;
using UnityEngine;

namespace GARRETRA
{
    /// <summary>
    /// A native ad placed in the scene: its object stays hidden until its ad has loaded and is shown.
    /// </summary>
    public class FacebookNativeAds : MonoBehaviour
    {
        NativeAd Native;
        bool AdLoaded;

        public void LoadAd(string PlacementId)
        {
            Native = new NativeAd(PlacementId);
            Native.Register(gameObject);

            Native.AdDidLoad = delegate
            {
                print("Facebook Native Ad loaded");
                AdLoaded = true;
            };
            Native.AdDidFailWithError = delegate (string error)
            {
                print("Facebook Native Ad failed to load with error: " + error);
                AdLoaded = false;
            };

            Native.LoadAd();
        }

        public void ShowNativeAds()
        {
            if (AdLoaded)
            {
                gameObject.SetActive(true);
            }
        }
    }
}
