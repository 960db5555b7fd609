/*
 * Wraps Google Mobile Ads banner and interstitial ads behind IAdsProvider and re-raises each SDK
 * ad event as an AdsEventHandler event carrying this provider's id. Loading is driven by update().
 * startUpdateBanner and startUpdateInterstitial arm a flag, and update accumulates frame time
 * until it passes the current threshold. It then disarms the flag and calls RequestBanner or
 * RequestInterstitial. A load failure doubles the threshold up to a cap, and a successful load
 * resets it to the minimum, so failed retries back off. Re-arming after a failure is left to the
 * caller. The constructor arms both, so the first requests go out after the minimum delays.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class CAdMob : IAdsProvider {

    #region events declarations

    /// <summary>
    /// Each event starts with an empty delegate, so raising it never hits null even when nobody has
    /// subscribed.
    /// </summary>
    public event AdsEventHandler BannerHandleOnAdLoaded = delegate(object[] a){return ;};
    public event AdsEventHandler BannerHandleOnAdFailedToLoad = delegate(object[] a){return ;};
    public event AdsEventHandler BannerHandleOnAdOpening = delegate(object[] a){return ;};
    public event AdsEventHandler BannerHandleOnAdClosed = delegate(object[] a){return ;};
    public event AdsEventHandler BannerHandleOnAdLeavingApplication = delegate(object[] a){return ;};

    public event AdsEventHandler InterstitialHandleOnAdLoaded = delegate(object[] a){return ;};
    public event AdsEventHandler InterstitialHandleOnAdFailedToLoad = delegate(object[] a){return ;};
    public event AdsEventHandler InterstitialHandleOnAdOpening = delegate(object[] a){return ;};
    public event AdsEventHandler InterstitialHandleOnAdClosed = delegate(object[] a){return ;};
    public event AdsEventHandler InterstitialHandleOnAdLeavingApplication = delegate(object[] a){return ;};

    #endregion

     private string _szBannerID;
     private string _szInterstitialID;

     /// <summary>
     /// Banner waits range from 0.1 to 10 seconds.
     /// </summary>
     private float _fActivationMinTimeLimitBanner;
     private float _fActivationMaxTimeLimitBanner;
	 private float _fActivationMinTimeLimitInterstitial;
     private float _fActivationMaxTimeLimitInterstitial;
     /// <summary>
     /// Counters hold the seconds accumulated by update since arming, and thresholds hold the
     /// current wait before a request is sent.
     /// </summary>
     private float _fBannerActivationCounter;
     private float _fBannerActivationTimeThreshold;
     private float _fInterstitialActivationCounter;
     private float _fInterstitialActivationTimeThreshold;
     /// <summary>
     /// True between showBanner and hideBanner; it stops repeated Show or Destroy calls.
     /// </summary>
     private bool _bBannerShown;
     /// <summary>
     /// Arm flags read by update; each is cleared when its request is sent.
     /// </summary>
     private bool _bStartUpdateBanner;
     private bool _bStartUpdateInterstitial;

    public BannerView _oBannerView;
    public InterstitialAd _oInterstitial;

    private AdPosition _oBannerPosition;

    /// <summary>
    /// Sent in every raised event; CAdsManager uses it as an index into its provider list.
    /// </summary>
    private int _iProviderID;


	public CAdMob(string szBannerID, string szInterstitialID, int iProviderID){
                _szBannerID = szBannerID;
                _szInterstitialID = szInterstitialID;
                _bBannerShown = false;

                _iProviderID = iProviderID;

                _fActivationMinTimeLimitBanner = 0.1f;
                _fActivationMaxTimeLimitBanner = 10;
                _fBannerActivationCounter = 0;
                _fBannerActivationTimeThreshold = _fActivationMinTimeLimitBanner;

                _fActivationMinTimeLimitInterstitial = 30;
                // Minimum and maximum are both 30, so for interstitials the doubling always clamps
                // back to 30 seconds.
                _fActivationMaxTimeLimitInterstitial = 30;
                _fInterstitialActivationCounter = 0;
                _fInterstitialActivationTimeThreshold = _fActivationMinTimeLimitInterstitial;

                startUpdateBanner();
                startUpdateInterstitial();
    }

        public void startUpdateBanner() {
           _bStartUpdateBanner = true;
        }

        public void startUpdateInterstitial() {
           _bStartUpdateInterstitial = true;
        }

    /// <summary>
    /// Converts the banner's pixel height into a fraction of the screen height, scaled by 10.8 in
    /// landscape or 19.2 in portrait. Devices larger than 6.5 inches use 90 dp in both
    /// orientations. Smaller devices use 32 dp in landscape and 50 dp in portrait. Worked example:
    /// in portrait, if DpToPixel(50) returns 150 and Screen.height is 1920, the result is 150 /
    /// 1920 * 19.2 = 1.5.
    /// </summary>
    public float calculateBannerHeight(){

        float fBannerHeight = 0;
         if(Screen.orientation == ScreenOrientation.Landscape || Screen.orientation == ScreenOrientation.LandscapeRight || Screen.orientation == ScreenOrientation.LandscapeLeft){
           if(ctl_utils.DeviceDiagonalSizeInInches() > 6.5){
             fBannerHeight = ctl_utils.DpToPixel(90);
           } else {
             fBannerHeight = ctl_utils.DpToPixel(32);
           }
         // fBannerHeight is a float, so this is floating-point division even though Screen.height
         // is an int.
         float fDiff = fBannerHeight / Screen.height;
         fBannerHeight = 10.8f*fDiff;
         }   else {
              if(ctl_utils.DeviceDiagonalSizeInInches() > 6.5){
                fBannerHeight = ctl_utils.DpToPixel(90);
              } else {
                fBannerHeight = ctl_utils.DpToPixel(50);
              }
              float fDiff = fBannerHeight / Screen.height;
              fBannerHeight = 19.2f*fDiff;
         }
        return fBannerHeight;
    }
    
   
        /// <summary>
        /// Builds a new bottom SmartBanner, starts loading it and then subscribes its events to the
        /// provider's own events.
        /// </summary>
        public void RequestBanner() {
                //We Put Banner bottom never change this

                _oBannerPosition = AdPosition.Bottom;
               _oBannerView = new BannerView(_szBannerID, AdSize.SmartBanner, _oBannerPosition);

                // Load a banner ad.
                AdRequest request = new AdRequest.Builder()
                                        .AddTestDevice("SIMULATOR")
                                        .AddTestDevice("32D5B9965AF7E346753991FC348B846A")
                                        .Build();

                _oBannerView.LoadAd(request);

                        // Hidden right after loading starts, so the banner appears only when
                        // showBanner is called.
                        _oBannerView.Hide();


        _oBannerView.OnAdLoaded +=
            (object sender, EventArgs args) => {
            // A successful load resets the backoff to the minimum wait.
            _fBannerActivationTimeThreshold = _fActivationMinTimeLimitBanner;
            BannerHandleOnAdLoaded(new object[]{_iProviderID});
        };

        _oBannerView.OnAdFailedToLoad +=
            (object sender, AdFailedToLoadEventArgs args) => {
            // Worked example for doubling: 0.1, 0.2, 0.4, …, 6.4, then 12.8, which clamps to 10.
            // The new wait takes effect only once the caller re-arms with startUpdateBanner.
            _fBannerActivationTimeThreshold = _fBannerActivationTimeThreshold * 2;
            if(_fBannerActivationTimeThreshold >= _fActivationMaxTimeLimitBanner){
              _fBannerActivationTimeThreshold = _fActivationMaxTimeLimitBanner;
            }

            BannerHandleOnAdFailedToLoad(new object[]{_iProviderID});
        };

        _oBannerView.OnAdOpening +=
            (object sender, EventArgs args) => {
                    BannerHandleOnAdOpening(new object[]{_iProviderID});

        };

        _oBannerView.OnAdClosed +=
            (object sender, EventArgs args) => {
                BannerHandleOnAdClosed(new object[]{_iProviderID});
        };

        _oBannerView.OnAdLeavingApplication +=
            (object sender, EventArgs args) => {
                BannerHandleOnAdLeavingApplication(new object[]{_iProviderID});
        } ;
            
    }

        /// <summary>
        /// Creates a new interstitial and starts loading it. It stays unseen until showInterstitial
        /// is called.
        /// </summary>
        public void RequestInterstitial() {
                // Create an interstitial.
                _oInterstitial = new InterstitialAd(_szInterstitialID);
                AdRequest request = new AdRequest.Builder()
                                        .AddTestDevice("SIMULATOR")
                                        .AddTestDevice("32D5B9965AF7E346753991FC348B846A")
                                        .Build();

                _oInterstitial.LoadAd(request);

                  _oInterstitial.OnAdLoaded +=
            (object sender, EventArgs args) => {
                // A successful load resets the interstitial wait to its minimum.
                _fInterstitialActivationTimeThreshold = _fActivationMinTimeLimitInterstitial;
                    InterstitialHandleOnAdLoaded(new object[]{_iProviderID});
            };

        _oInterstitial.OnAdFailedToLoad +=
            (object sender, AdFailedToLoadEventArgs args) => {
                // With both limits at 30, the doubled 60 clamps back to 30.
                _fInterstitialActivationTimeThreshold = _fInterstitialActivationTimeThreshold * 2;
                if(_fInterstitialActivationTimeThreshold >= _fActivationMaxTimeLimitInterstitial){
                  _fInterstitialActivationTimeThreshold = _fActivationMaxTimeLimitInterstitial;
                }

            InterstitialHandleOnAdFailedToLoad(new object[]{_iProviderID});

        };

        _oInterstitial.OnAdOpening +=
            (object sender, EventArgs args) => {
            InterstitialHandleOnAdOpening(new object[]{_iProviderID});
        };

        _oInterstitial.OnAdClosed +=
            (object sender, EventArgs args) => {
            InterstitialHandleOnAdClosed(new object[]{_iProviderID});
        };

        _oInterstitial.OnAdLeavingApplication +=
            (object sender, EventArgs args) => {
            InterstitialHandleOnAdLeavingApplication(new object[]{_iProviderID});
        };
        
      }

        #region API

        /// <summary>
        /// The flag makes repeated calls issue a single Show.
        /// </summary>
        public void showBanner() {
            if(!_bBannerShown){
             _bBannerShown = true;
             _oBannerView.Show();
            }
        }

        /// <summary>
        /// Needs RequestInterstitial to have run so that _oInterstitial exists.
        /// </summary>
        public void showInterstitial() {
            _oInterstitial.Show();
        }

        /// <summary>
        /// Destroy releases the view. Showing a banner again needs a new RequestBanner, which
        /// startUpdateBanner schedules.
        /// </summary>
        public void hideBanner() {
            if(_bBannerShown){
                _bBannerShown = false;
                _oBannerView.Destroy();
            }
        }

        public void hideInterstitial() {
            // The null check lets this run before any interstitial has been requested.
            if (_oInterstitial != null) {
                _oInterstitial.Destroy();
            }
        }

        public bool isBannerVisible(){
            return _bBannerShown;
        }

        /// <summary>
        /// Must be called every frame; CAdsManager.Update does this for each provider. Example:
        /// with a threshold of 0.1 and 0.016-second frames, the counter reaches 0.112 on the
        /// seventh frame and the request is sent. The counter is reset and the flag cleared, so
        /// each arming sends one request.
        /// </summary>
        public void update() {
            if(_bStartUpdateBanner){
              _fBannerActivationCounter += Time.deltaTime;
              if(_fBannerActivationCounter > _fBannerActivationTimeThreshold){
                Debug.Log("REQUEBAN:" + _fBannerActivationCounter);
                _fBannerActivationCounter = 0;
                _bStartUpdateBanner = false;
                RequestBanner();
              }
            }
            if(_bStartUpdateInterstitial){
              _fInterstitialActivationCounter += Time.deltaTime;
              if(_fInterstitialActivationCounter > _fInterstitialActivationTimeThreshold){
                Debug.Log("REQUEINTERST:" + _fInterstitialActivationCounter);
                _fInterstitialActivationCounter = 0;
                _bStartUpdateInterstitial = false;
                RequestInterstitial();
              }
            }

        }

        #endregion

}
