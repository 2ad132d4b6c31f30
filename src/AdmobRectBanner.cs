/*
 * Keeps one medium-rectangle ad view in the centre of the screen. It is created on first use and
 * hidden straight after loading. SetShow shows or hides it, creating it first if Start has not run
 * yet.
 */
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The rectangle banner: loaded hidden, shown and hidden through SetShow.
/// </summary>
public class AdmobRectBanner : SingletonMonoBehaviour<AdmobRectBanner> {
    [SerializeField] private string androidRectBannerId;

    private BannerView bannerView;

    void Start() {
        Banner();
    }

    private BannerView Banner() {
        if(bannerView == null) {
            bannerView = new BannerView(androidRectBannerId, AdSize.MediumRectangle, AdPosition.Center);
            bannerView.LoadAd(new AdRequest.Builder().Build());
            // Hiding here keeps the loaded ad invisible until SetShow(true).
            bannerView.Hide();
        }
        return bannerView;
    }

    public void SetShow(bool show) {
        if(show) {
            Banner().Show();
        } else {
            Banner().Hide();
        }
    }
}
