/*
 * Runs ads for a Unity game as one persistent instance that creates AdMob, Unity Ads and Facebook
 * Audience Network objects at startup and, when online, requests every network's ads one second
 * later. Interstitials follow an inspector-set order: loading requests every listed network plus a
 * failover, while showing stops at the first ready one and then reloads them all. Banners use one
 * configured network, native ads go to a list of scene components, and rewarded videos come only
 * from Unity Ads, whose static events are forwarded to public delegates. The HideAds flag, set
 * through RemoveAds, blocks the public interstitial and banner calls and turns native ads off, but
 * rewarded video ignores it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using Sirenix.OdinInspector;
using GARRETRA;

public class AdsManager : MonoBehaviour
{
    public delegate void RewardedVideoAvailable();
    public delegate void RewardedVideoComplete();

    /// <summary>
    /// Chooses the store that OpenRateUs and OpenMoreApps target; any value other than Google or
    /// Amazon makes both do nothing.
    /// </summary>
    [SerializeField] private PublishingType Type;
    /// <summary>
    /// Set by the first Awake only; a later copy keeps running but never creates its network
    /// objects, so callers have to go through Instance.
    /// </summary>
    public static AdsManager Instance;

    /// <summary>
    /// Read by the public interstitial, banner and native-ad methods; LoadAllOnce and the rewarded
    /// video methods never check it.
    /// </summary>
    [SerializeField] private bool HideAds;

    [SerializeField] private string BundleIdentifier;
    [Header("Sequence")]
    [SerializeField] private BannerSequence Banner;
    /// <summary>
    /// Networks in Sequence are tried in array order when showing, then FailOver; all of them are
    /// requested when loading.
    /// </summary>
    [SerializeField] private AdSequence Interstatial;
    [SerializeField] private AdSequence RewardedVideo;

    [Header("Google Id's")]
    [SerializeField] private string AdmobAppID = string.Empty;
    [SerializeField] private string AdmobInterstatialId = "ca-app-pub-3940256099942544/1033173712";
    [SerializeField] private string AdmobBannerId = "ca-app-pub-3940256099942544/6300978111";
    [SerializeField] private AdPosition BannerPosition;

    [SerializeField] private string UnityAdsId = "YOUR_UNITY_ADS_GAME_ID";

    [SerializeField] private string FbBannerID = "YOUR_FB_BANNER_PLACEMENT_ID";
    [SerializeField] private AudienceNetwork.AdPosition FbBannerPosition = AudienceNetwork.AdPosition.BOTTOM;
    [SerializeField] private string FbNativeID = "YOUR_FB_NATIVE_PLACEMENT_ID";
    [SerializeField] private string FbInterstatialID = "YOUR_FB_INTERSTITIAL_PLACEMENT_ID";

    [Header("URL")]
    [SerializeField] private string URL_Facebook;
    [SerializeField] private string URL_Youtube;
    [SerializeField] private string URL_MoreApps_Google;
    [SerializeField] private string URL_MoreApps_Amazon;

    private const string GoogleAddress = "http://play.google.com/store/apps/details?id=";
    private const string AmazonAddress = "http://www.amazon.com/gp/mas/dl/android?p=";




    /// <summary>
    /// Filled in the inspector; null entries are allowed and skipped by the load and show loops.
    /// </summary>
    public List<FacebookNativeAds> NativeAds;

    //Ad Networks

    private AdmobBanner admobBanner;
    private AdmobInterstatial admobInterstatial;
    private UnityAds unityAd;
    private FacebookBanner FbBanner;
    private FacebookInterstatial FbInterstatial;

    /// <summary>
    /// These stay null until the game subscribes, which is why the forwarding methods check for
    /// null before calling.
    /// </summary>
    public RewardedVideoAvailable OnRewardedVideoAvailable;
    public RewardedVideoComplete OnRewardedVideoCompleted;

    private void Awake()
    {
        // Only the first instance becomes Instance, survives scene loads and initializes the ads.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            Initialize();
            // Unity Ads reports through static events; they are forwarded to the delegates of
            // Instance, which the game subscribes to.
            UnityAds.OnUnityAdsRewardedVideoCompleted += RewardedVideoCompleted;
            UnityAds.OnUnityAdsRewardedVideoAvailaible += RewardedVideoAvailablee;
        }
    }

    public void Initialize()
    {
        Debug.Log("Initializing Ads");
        // The network objects are created even without internet access, as the Load and Show
        // methods below rely on them when the connection comes back; offline, only LoadAllOnce
        // is skipped.
        AdmobInitialize();
        UnityAdsInitialize();
        FBAdsInitialize();

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Failed to Initialize Ads Manager because there is not internet access");
            return;
        }

        // Invoke finds the method by name, so renaming LoadAllOnce silently stops the startup
        // load.
        Invoke("LoadAllOnce", 1);
    }

    private void UnityAdsInitialize()
    {
        unityAd = new UnityAds(UnityAdsId);
    }

    private void FBAdsInitialize()
    {
        FbBanner = new FacebookBanner(FbBannerID, FbBannerPosition);
        FbInterstatial = new FacebookInterstatial(FbInterstatialID);
    }

    private void AdmobInitialize()
    {
        // The SDK is initialized only when an app ID was entered; the banner and interstitial
        // objects are created either way.
        if (AdmobAppID != string.Empty) MobileAds.Initialize(AdmobAppID);

        admobBanner = new AdmobBanner(AdmobBannerId, BannerPosition);
        admobInterstatial = new AdmobInterstatial(AdmobInterstatialId);
    }

    /// <summary>
    /// Requests every network regardless of HideAds and of the configured sequences, so networks
    /// not listed anywhere are loaded too.
    /// </summary>
    private void LoadAllOnce()
    {
        LoadAdmobInterstatial();
        LoadAdmobBanner();
        LoadUnityAds();
        LoadFbBanner();
        LoadFbNativeAds();
        LoadFbInterstatial();
    }

    public void LoadInterstatial()
    {
        if (!HideAds)
        {
            // Every listed network is requested, not just the first, so whichever becomes ready
            // can be shown later; a network listed twice, or also set as FailOver, is requested
            // twice.
            for (int i = 0; i < Interstatial.Sequence.Length; i++)
            {

                _LoadInterstatial(Interstatial.Sequence[i]);
            }
            _LoadInterstatial(Interstatial.FailOver);
        }
    }

    private void _LoadInterstatial(AdsNetwork Network)
    {
        // Enum values without a case here are ignored without any log.
        switch (Network)
        {
            case AdsNetwork.Admob:
                LoadAdmobInterstatial();
                print("Loading Admob Interstatial");
                break;
            case AdsNetwork.FaceBook:
                LoadFbInterstatial();
                print("Loading Facebook Interstatial");
                break;
            case AdsNetwork.Unity:
                LoadUnityAds();
                print("Loading Unity Ads Interstatial");
                break;
        }

    }

    public void LoadBanner()
    {
        if (!HideAds)
        {
            _LoadBanner(Banner.Sequence);
        }
    }

    private void _LoadBanner(BannerNetwork Network)
    {
        switch (Network)
        {
            case BannerNetwork.Admob:
                LoadAdmobBanner();
                print("Loading Admob Banner");
                break;
            case BannerNetwork.FaceBook:
                LoadFbBanner();
                print("Loading Facebook Banner");
                break;
        }
    }

    public void LoadNativeAds()
    {
        if (!HideAds)
        {
            LoadFbNativeAds();
        }
    }

    /// <summary>
    /// No HideAds check, so rewarded video stays available after RemoveAds(true).
    /// </summary>
    public void LoadRewardedVideo()
    {
        LoadUnityAds();
    }

    #region Load

    private void LoadAdmobInterstatial()
    {
        admobInterstatial.RequestInterstatial();
    }

    private void LoadAdmobBanner()
    {
        admobBanner.RequestBanner();
    }

    private void LoadUnityAds()
    {
        // Unlike the other load methods this checks connectivity itself. Each online call starts
        // another CheckRewardedVideoLoaded coroutine on this component, which stops if the object
        // is destroyed or deactivated.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            unityAd.RequestUnityAds();
            StartCoroutine(unityAd.CheckRewardedVideoLoaded());
        }
    }

    private void LoadFbBanner()
    {
        FbBanner.RequestFacebookBanner(false, this.gameObject);
    }

    private void LoadFbNativeAds()
    {
        // TrimExcess only releases spare capacity and removes no null entries, which is why the
        // loop still checks each one.
        NativeAds.TrimExcess();
        for (int i = 0; i < NativeAds.Count; i++)
        {
            if (NativeAds[i] != null)
            {
                NativeAds[i].LoadAd(FbNativeID);
            }
        }
    }

    private void LoadFbInterstatial()
    {
        FbInterstatial.LoadInterstitial(this.gameObject);
    }
    #endregion

    #region Show
    public void ShowInterstatial()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && !HideAds)
        {
            // Example: with Sequence [Unity, Admob] and FailOver FaceBook, Unity not ready and
            // Admob ready, Admob is shown, the loop breaks, FaceBook is never checked, then all
            // three are reloaded. With an empty Sequence only FailOver is tried.
            bool Shown = false;
            for (int i = 0; i < Interstatial.Sequence.Length; i++)
            {
                Shown = CheckInterstatial(Interstatial.Sequence[i]);

                if (Shown)
                    break;
            }

            if (!Shown && !CheckInterstatial(Interstatial.FailOver))
                Debug.Log("We Couldn't Show Any Interstatial Ad");

            // Runs whether or not an ad was shown, so the network just used is requested again and
            // the others get another attempt.
            LoadInterstatial();
        }

    }

    /// <summary>
    /// Returns true only when the network reported a ready ad and its show call was made; unready
    /// networks and unhandled enum values fall through to false.
    /// </summary>
    private bool CheckInterstatial(AdsNetwork Network)
    {
        switch (Network)
        {
            case AdsNetwork.Admob:
                if (admobInterstatial.IsInterstatialAvailable())
                {
                    admobInterstatial.ShowInterstatial();
                    print("Showing Admob Interstatial");
                    return true;
                }
                break;
            case AdsNetwork.FaceBook:
                if (FbInterstatial.IsAdAvailable)
                {
                    FbInterstatial.ShowInterstitial();
                    print("Showing Facebook Interstatial");
                    return true;
                }

                break;
            case AdsNetwork.Unity:
                if (unityAd.IsAdAvailable)
                {
                    unityAd.ShowUnityAds();
                    print("Showing Unity Ads Interstatial");
                    return true;
                }
                break;
        }
        return false;
    }

    public void ShowBanner()
    {
        // Offline or with HideAds set nothing happens, and a banner that is not ready yet is
        // skipped with no retry, so it has to be loaded again before another ShowBanner.
        if (Application.internetReachability != NetworkReachability.NotReachable && !HideAds)
        {
            switch (Banner.Sequence)
            {
                case BannerNetwork.Admob:
                    if (admobBanner.IsBannerAvailable())
                    {
                        admobBanner.ShowBanner();
                        print("Showing Admob Banner");
                    }
                    break;
                case BannerNetwork.FaceBook:
                    if (FbBanner.IsBannerAvailable())
                    {
                        FbBanner.ShowBanner();
                        print("Showing Facebook Banner");
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Hide the banner of the configured banner network
    /// </summary>
    public void HideBanner()
    {
        // Unlike ShowBanner this ignores HideAds, so a banner can still be hidden after
        // RemoveAds(true); offline the banner is left as it is.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            switch (Banner.Sequence)
            {
                case BannerNetwork.Admob:
                    admobBanner.HideBanner();
                    print("Hiding Admob Banner");
                    break;
                case BannerNetwork.FaceBook:
                    FbBanner.HideBanner();
                    print("Hiding Facebook Banner");
                    break;
            }
        }
    }

    /// <summary>
    /// Show all Facebook native ads, or hide them when ads are removed
    /// </summary>
    public void ShowFacebookNativeAd()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (!HideAds)
            {
                for (int i = 0; i < NativeAds.Count; i++)
                {
                    if (NativeAds[i] != null)
                        NativeAds[i].ShowNativeAds();
                }
            }

            else
            {
                // Deactivates the whole native ad GameObjects, which also removes any ad content
                // already on screen.
                for (int i = 0; i < NativeAds.Count; i++)
                {
                    if (NativeAds[i] != null)
                        NativeAds[i].gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Only stores the flag; a banner or native ad already on screen stays until HideBanner or
    /// ShowFacebookNativeAd is called.
    /// </summary>
    public void RemoveAds(bool value)
    {
        HideAds = value;
    }

    #region Button

    public void OpenRateUs()
    {
        if (Type == PublishingType.Google)
        {
            // The store link is the fixed prefix with BundleIdentifier appended, so the field has
            // to hold the published package name.
            Application.OpenURL(GoogleAddress + BundleIdentifier);
        }
        else if (Type == PublishingType.Amazon)
        {
            Application.OpenURL(AmazonAddress + BundleIdentifier);
        }
    }

    public void OpenYouTube()
    {
        Application.OpenURL(URL_Youtube);
    }

    public void OpenFacebook()
    {
        Application.OpenURL(URL_Facebook);
    }

    public void OpenMoreApps()
    {
        if (Type == PublishingType.Google)
        {
            Application.OpenURL(URL_MoreApps_Google);
        }
        else if (Type == PublishingType.Amazon)
        {
            Application.OpenURL(URL_MoreApps_Amazon);
        }
    }
    #endregion


    /// <summary>
    /// No connectivity, HideAds or availability check is made here; completion is reported later
    /// through OnRewardedVideoCompleted.
    /// </summary>
    public void ShowUnityAdsRewardedVideo()
    {
        unityAd.ShowUnityAdsRewardedVideo();
    }

    void RewardedVideoCompleted()
    {

        // With no subscriber the event is dropped, so any reward logic has to be registered before
        // the video ends.
        if (OnRewardedVideoCompleted != null)
            OnRewardedVideoCompleted();
    }

    void RewardedVideoAvailablee()
    {

        if (OnRewardedVideoAvailable != null)
            OnRewardedVideoAvailable();
    }
}
