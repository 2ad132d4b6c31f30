using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The bottom banner: shown from Start, hidden and shown again through Show.
/// </summary>
public class AdmobBanner : SingletonMonoBehaviour<AdmobBanner> {
    [SerializeField] private string androidBannerId;

    private BannerView bannerView;

    void Start() {
        Banner();
    }

    private BannerView Banner() {
        if(bannerView == null) {
            bannerView = new BannerView(androidBannerId, AdSize.Banner, AdPosition.Bottom);
            bannerView.LoadAd(new AdRequest.Builder().Build());
        }
        return bannerView;
    }

    public void Show(bool show) {
        if(show) {
            Banner().Show();
        } else {
            Banner().Hide();
        }
    }
}
