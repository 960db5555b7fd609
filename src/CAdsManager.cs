/*
 * Coordinates a list of ad providers for banners and interstitials. Start creates one CAdMob,
 * whose id equals its list index, and subscribes to its load, failure and close events. Update
 * ticks every provider. Banners and interstitials each track a current provider index. When the
 * current provider fails, the manager moves to the next one round-robin; with one provider it
 * stays put. An interstitial is shown only after the current provider reports it loaded. The web
 * view gets pause and resume JavaScript calls around it, and a stored callback runs when the ad
 * closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CAdsManager : MonoBehaviour {

        public static CAdsManager s_oAdsManager;


        public delegate void ActionWithParam(params object[] aParam);
        /// <summary>
        /// Set by showInterstitial and invoked from onInterstitialClosed.
        /// </summary>
        public ActionWithParam _oCbInterstitialClosed;

        private int _iCurBannerProviderID;
        private int _iCurInterstitialProviderID;
        /// <summary>
        /// Set by a load event from the current interstitial provider and cleared when the ad is
        /// shown.
        /// </summary>
        private bool _bInterstitialLoaded;
        /// <summary>
        /// Start sets both flags true and the disable methods clear them. While a flag is false,
        /// the matching load and failure events are ignored and show calls do nothing.
        /// </summary>
        private bool _bBannerActive;
        private bool _bInterstitialActive;

        private List<IAdsProvider> _aAdsProvider = new List<IAdsProvider>();

    void Start(){
       s_oAdsManager = this.gameObject.GetComponent<CAdsManager>();
       _bInterstitialLoaded = false;
       _bBannerActive = true;
       _bInterstitialActive = true;

       _iCurBannerProviderID = 0;
       _iCurInterstitialProviderID = 0;

       // Handlers index _aAdsProvider by the id carried in events, so each provider's id must
       // equal its position in the list; the first added is 0.
       int iProviderCount = 0;

                CAdMob oAds = new CAdMob("YOUR_ADMOB_BANNER_AD_UNIT_ID","YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID",iProviderCount);
                initNewAds(oAds);
    }

    private void initNewAds(IAdsProvider oAds){
                _aAdsProvider.Add(oAds);

                // Index of the provider just added.
                int iIndex = _aAdsProvider.Count - 1;

                _aAdsProvider[iIndex].BannerHandleOnAdLoaded += onBannerLoaded;
                _aAdsProvider[iIndex].BannerHandleOnAdFailedToLoad += onBannerFailedToLoad;

                _aAdsProvider[iIndex].InterstitialHandleOnAdLoaded += onInterstitialLoaded;
                _aAdsProvider[iIndex].InterstitialHandleOnAdFailedToLoad += onInterstitialFailedToLoad;
                _aAdsProvider[iIndex].InterstitialHandleOnAdClosed += onInterstitialClosed;
    }

        /// <summary>
        /// With one provider it returns, keeping the current index. With three providers, index 2
        /// advances to 3, which wraps to 0.
        /// </summary>
        public void _setNewBannerProvider() {

                if(_aAdsProvider.Count == 1){
                  return;
                }

                // The outgoing provider's banner is destroyed before the switch.
                _aAdsProvider[_iCurBannerProviderID].hideBanner();
                
                _iCurBannerProviderID++;

                if(_iCurBannerProviderID == _aAdsProvider.Count){
                  _iCurBannerProviderID = 0;
                }

                _aAdsProvider[_iCurBannerProviderID].startUpdateBanner();

        }

    private void onBannerLoaded(object[] aParam){
            if(!_bBannerActive){
              return;
            }

        int iProviderID = (int) aParam[0];

        Debug.Log("NUOVOBANNERCARICATO!!!!! : " + iProviderID);
        // A banner loaded by a provider other than the current one is destroyed, so only the
        // current provider's banner is shown.
        if(iProviderID == _iCurBannerProviderID){
          showBanner();
        }else {
          _aAdsProvider[iProviderID].hideBanner();
        }
    }

        private void onBannerFailedToLoad(object[] aParam){
            if(!_bBannerActive){
              return;
            }

                int iProviderID = (int) aParam[0];

                Debug.Log("NUOVOBANNERFALLITO!!!!! : " + iProviderID);

                // The failed provider is re-armed, so it retries after its backoff even if it is
                // no longer current.
                _aAdsProvider[iProviderID].startUpdateBanner();

                if(iProviderID == _iCurBannerProviderID){
                  _setNewBannerProvider();
                } 
        }

        public void _setNewInterstitialProvider() {
                if(_aAdsProvider.Count == 1){
                  return;
                }

                _iCurInterstitialProviderID++;

                if(_iCurInterstitialProviderID == _aAdsProvider.Count){
                  _iCurInterstitialProviderID = 0;
                }
                // Only the new current provider is armed here; a provider that failed has already
                // been re-armed by the failure handler.
                _aAdsProvider[_iCurInterstitialProviderID].startUpdateInterstitial();
    }

    private void onInterstitialLoaded(object[] aParam){
            if(!_bInterstitialActive){
              return;
            }

                int iProviderID = (int) aParam[0];

                Debug.Log("NUOVOINTERSTITIALCARICATO!!!!! : " + iProviderID);
                // Loads from other providers do not mark an interstitial as ready.
                if(iProviderID == _iCurInterstitialProviderID){
                  _bInterstitialLoaded = true;
                } 
    }

        private void onInterstitialFailedToLoad(object[] aParam){
            if(!_bInterstitialActive){
              return;
            }

                int iProviderID = (int) aParam[0];

                Debug.Log("NUOVOINTERSTITIALFALLITO!!!!! : " + iProviderID);

                _aAdsProvider[iProviderID].startUpdateInterstitial();

                if(iProviderID == _iCurInterstitialProviderID){
                 _setNewInterstitialProvider();
                } 
        }

        private void onInterstitialClosed(object[] aParam){
          Debug.Log("NUOVOINTERSTITIALCHIUSO!!!!!");
          // Arms the current provider to load the next interstitial after this one closes.
          _aAdsProvider[_iCurInterstitialProviderID].startUpdateInterstitial();

          if(_oCbInterstitialClosed != null){
            _oCbInterstitialClosed(new object[0]);
          }

          // Resumes the web game, pairing with the pause sent when the ad was shown.
          CWebView.s_oWebViewObject.EvaluateJS("unityToGameResume()");
        }

        public bool isBannerVisible() {
                return _aAdsProvider[_iCurBannerProviderID].isBannerVisible();
        }

        public float getBannerHeight() {
            ScreenOrientation eOrientation;
            // Orientation comes from CMain's flag rather than the device's reported orientation.
            if(CMain.s_bOrientationPortrait){
                eOrientation = ScreenOrientation.Portrait;
            } else {
              eOrientation = ScreenOrientation.Landscape;
            }
                return screen_manager.getBannerHeightGame(eOrientation);                
        }    

        public AdsBannerPosition getBannerPos() {
                return AdsBannerPosition.Bottom;
        }    

        public void showBanner() {
                if(!_bBannerActive){
                  return;
                }
                _aAdsProvider[_iCurBannerProviderID].showBanner();       
                // Re-runs layout so the screen accounts for the banner.
                screen_manager.sizeHandler();
        }

        public void showInterstitial(CAdsManager.ActionWithParam cbCompleted) {
                // If no ad is ready or interstitials are disabled, the callback runs at once and
                // the game is resumed. With a null callback, nothing is called at all.
                if(_bInterstitialLoaded && _bInterstitialActive){
                  _aAdsProvider[_iCurInterstitialProviderID].showInterstitial();
                  _bInterstitialLoaded = false;
                  // Stored so that onInterstitialClosed can run it when the ad is dismissed.
                  _oCbInterstitialClosed = cbCompleted; 
                  CWebView.s_oWebViewObject.EvaluateJS("unityToGamePause()");

                }else if(cbCompleted != null){
                  cbCompleted(new object[0]);
                  CWebView.s_oWebViewObject.EvaluateJS("unityToGameResume()");
                }
        }

        public void disableBanner() {
              _bBannerActive = false;
           _aAdsProvider[_iCurBannerProviderID].hideBanner();
           screen_manager.sizeHandler();
        }

        public void disableInterstitial() {
           _bInterstitialActive = false;
           _aAdsProvider[_iCurInterstitialProviderID].hideInterstitial();
        }

        /// <summary>
        /// Destroys the current banner and arms a fresh request after the current backoff.
        /// </summary>
        public void restartBanner() {
                _aAdsProvider[_iCurBannerProviderID].hideBanner();
                _aAdsProvider[_iCurBannerProviderID].startUpdateBanner();
    }

        public void restartInterstitial() {
                _aAdsProvider[_iCurInterstitialProviderID].hideInterstitial();
                _aAdsProvider[_iCurInterstitialProviderID].startUpdateInterstitial();
    }

        void Update() {
                // Every provider is ticked, including ones that are not current, so their pending
                // retries keep running.
                for(int i = 0;i < _aAdsProvider.Count;i++){
                  _aAdsProvider[i].update();  
                }
        }
}
