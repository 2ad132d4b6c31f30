using GoogleMobileAds.Api;
using System;
using UnityEngine;

/// <summary>
/// Wraps the AdMob interstitial: loads one at Start and again after each close, and runs the
/// caller's callback when the shown ad closes, or at once when none is loaded.
/// </summary>
public class AdmobInterstitial : MonoBehaviour {
    public delegate void FinishedInterstitial();
    private FinishedInterstitial callback;

    [SerializeField] private string androidInterstitialId;

    private InterstitialAd interstitial;

    static AdmobInterstitial admobInterstitial = null;
    public static AdmobInterstitial Instance() {
        if(!admobInterstitial) {
            admobInterstitial = FindObjectOfType(typeof(AdmobInterstitial)) as AdmobInterstitial;
            if(!admobInterstitial) {
                Debug.LogError("There is need at least one gameobject AdmobInterstitial in your scene");
            }
        }
        return admobInterstitial;
    }

    void Start() {
        RequestInterstitial();
    }

    private void RequestInterstitial() {
        interstitial = new InterstitialAd(androidInterstitialId);
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void HandleInterstitialClosed(object sender, EventArgs args) {
        AdmobLog.Log("Interstitial closed");
        FinishedInterstitial finished = callback;
        callback = null;
        if(finished != null) {
            finished();
        }
        RequestInterstitial();//閉じたら再度ロードする
    }

    //インタースティシャルの表示
    public void ShowInterstitialWithFinishedCallback(FinishedInterstitial callback) {
        if(interstitial != null && interstitial.IsLoaded()) {
            this.callback = callback;
            interstitial.Show();
        } else if(callback != null) {
            callback();
        }
    }
}
