/*
 * Drives a rewarded-video button through AdsManager's events. It shows the button when a video
 * becomes available. When a video completes, it hides the button, adds a random coin reward in
 * steps, saves, and asks for the next video.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardedVideo : MonoBehaviour
{
    public GameObject Button;

    private void OnEnable() 
    {
        // Subscribing here and unsubscribing in OnDisable means a disabled object gets no
        // callbacks.
        AdsManager.Instance.OnRewardedVideoCompleted += VideoCompleted;
        AdsManager.Instance.OnRewardedVideoAvailable += VideoAvailaible;
    }

    private void OnDisable() 
    {
        AdsManager.Instance.OnRewardedVideoCompleted -= VideoCompleted;
        AdsManager.Instance.OnRewardedVideoAvailable -= VideoAvailaible;
    }

    void VideoCompleted()
    {
        Button.SetActive(false);
        Debug.Log("Giving Coins");
        StartCoroutine(CoinsAdding(UnityEngine.Random.Range(100,500)));
    }

    void VideoAvailaible()
    {
        Button.SetActive(true);
    }

    public void ShowRewardedVideo()
    {
        AdsManager.Instance.ShowUnityAdsRewardedVideo();
    }

    IEnumerator CoinsAdding(int amount)
    {
        int added = 0;
        // Coins go up in steps of 30 until the running total passes the amount. For 100 that is
        // 30, 60, 90, 120, so 120 coins are added. Random.Range with ints excludes 500, so amounts
        // run 100 to 499.
        while(added<=amount)
        {
            added += 30;
            GameManager_Game.Instance.Coins+=30;
            // A wait this short still yields at least one frame, so about one step is added per
            // frame.
            yield return new WaitForSeconds(0.0005f);
        }
        SaveLoad.Save();
        AdsManager.Instance.LoadRewardedVideo();
    }
}
