/*
 * Exposes AdsManager's load, show and hide calls as public methods without arguments on a
 * MonoBehaviour, so they can be hooked to UnityEvents such as button clicks. Each method only
 * forwards to the AdsManager singleton and adds no checks of its own.
 */
using UnityEngine;

public class TestAds : MonoBehaviour
{
    #region LoadAds

    public void LoadInterstatial()
    {
        AdsManager.Instance.LoadInterstatial();
    }

    public void LoadBanner()
    {
        AdsManager.Instance.LoadBanner();
    }

    public void LoadNativeAds()
    {
        AdsManager.Instance.LoadNativeAds();
    }
    #endregion

    #region ShowAds

    public void ShowInterstatial()
    {
        AdsManager.Instance.ShowInterstatial();
    }

    public void ShowBanner()
    {
        AdsManager.Instance.ShowBanner();
    }

    public void HideBanner()
    {
        AdsManager.Instance.HideBanner();
    }

    public void ShowFacebookNativeAd()
    {
        AdsManager.Instance.ShowFacebookNativeAd();
    }

    public void ShowUnityAdsRewardedVideo()
    {
        AdsManager.Instance.ShowUnityAdsRewardedVideo();
    }
    #endregion
}
