using GoogleMobileAds.Api;
using System;
using UnityEngine;

/// <summary>
/// Wraps the AdMob rewarded video so one caller at a time can show it and learn whether the viewer
/// earned a reward.
/// </summary>
public class AdmobRewardVideo : MonoBehaviour {
    public delegate void FinishedVideoWithStatus(bool isRewarded);
    public FinishedVideoWithStatus callback;

    [SerializeField] private string androidRewardId;
    [SerializeField] private string iOSRewardId;

    private string adUnitId;
    private bool isRewarded;
    private RewardBasedVideoAd rewardBasedVideo;

    static AdmobRewardVideo admobRewardVideo = null;
    /// <summary>
    /// Finds the scene's instance on first use and caches it; returns null and logs an error when
    /// none is present.
    /// </summary>
    public static AdmobRewardVideo Instance() {
        if(!admobRewardVideo) {
            admobRewardVideo = FindObjectOfType(typeof(AdmobRewardVideo)) as AdmobRewardVideo;
            if(!admobRewardVideo) {
                Debug.LogError("There is need at least one gameobject AdmobRewardVideo in your scene");
            }
        }
        return admobRewardVideo;
    }

    // Start is called before the first frame update
    void Start() {
#if UNITY_IOS
        adUnitId = iOSRewardId;
#else
        adUnitId = androidRewardId;
#endif
        InitializeRewardVideo();
    }

    private void OnDestroy() {
        UnsubscribeCallback();
    }

    private void InitializeRewardVideo() {
        // Get singleton reward based video ad reference.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        // Called when an ad request failed to load.
        // Called when the user should be rewarded for interacting with the ad.
        // Called when the ad is closed.
        SubscribeCallback();

        //ロード
        LoadRewardVideoAd();
    }

    private void SubscribeCallback() {
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    private void UnsubscribeCallback() {
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    /// <summary>
    /// The callback is cleared after firing so a later close or load event cannot invoke the same
    /// caller twice.
    /// </summary>
    private void TriggerCallback() {
        if(callback != null) {
            callback(isRewarded);
        }
        callback = null;
    }

    //ビデオのロード
    void LoadRewardVideoAd() {
        // The reward flag is reset before each load so a reward from the previous video cannot
        // carry over to the next one.
        isRewarded = false;
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    //ビデオの表示
    public void ShowVideoWithCallback(FinishedVideoWithStatus callback) {
        // If no video is loaded yet, the callback stays stored and HandleRewardBasedVideoLoaded
        // shows the video once loading finishes.
        this.callback = callback;
        if(rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {
        AdmobLog.Log("Video Loaded");
        // A pending callback means a show was requested before the video was ready, so the video
        // is shown as soon as it loads.
        if(callback != null) {
            rewardBasedVideo.Show();
        }
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        AdmobLog.Log("Video Loading failed");
        // Failed loads retry immediately, with no delay or retry limit.
        LoadRewardVideoAd();
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args) {
        AdmobLog.Log("Video Opened");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args) {
        AdmobLog.Log("Video Started");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        // The callback must run before the reload, because LoadRewardVideoAd resets isRewarded to
        // false.
        TriggerCallback();
        LoadRewardVideoAd();//広告を閉じても再度ロードする
        AdmobLog.Log("Video closed");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        // This runs before the close event, which reads this flag when it reports back to the
        // caller.
        isRewarded = true;
        AdmobLog.Log("Video get reward");
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
        AdmobLog.Log("Video ad left app");
    }
}
