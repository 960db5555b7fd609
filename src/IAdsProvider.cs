/// <summary>
/// Every event carries the provider's ID in aParam[0].
/// </summary>
public delegate void AdsEventHandler(object[] aParam);

public enum AdsBannerPosition { Bottom }

/// <summary>
/// One ad network, as CAdsManager drives it.
/// </summary>
public interface IAdsProvider {

    event AdsEventHandler BannerHandleOnAdLoaded;
    event AdsEventHandler BannerHandleOnAdFailedToLoad;
    event AdsEventHandler InterstitialHandleOnAdLoaded;
    event AdsEventHandler InterstitialHandleOnAdFailedToLoad;
    event AdsEventHandler InterstitialHandleOnAdClosed;

    void startUpdateBanner();
    void startUpdateInterstitial();
    void showBanner();
    void hideBanner();
    bool isBannerVisible();
    void showInterstitial();
    void hideInterstitial();
    void update();
}
