// Stand-in for the Google Mobile Ads network (an ad service, which can't be reached here), beside the
// SDK's own event classes. A request is answered on the next frame: a test ad where it names the
// test device "SIMULATOR" for a non-empty ad unit id, a failure otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class CustomNativeTemplateAd
    {
    }

    public class AdRequest
    {
        internal List<string> _aTestDevices = new List<string>();

        public class Builder
        {
            private readonly AdRequest _oRequest = new AdRequest();

            public Builder AddTestDevice(string szDeviceId)
            {
                _oRequest._aTestDevices.Add(szDeviceId);
                return this;
            }

            public AdRequest Build()
            {
                return _oRequest;
            }
        }
    }

    /// <summary>
    /// What a banner and an interstitial share: the request, the events and Destroy.
    /// </summary>
    public abstract class AdStandIn
    {
        private class NextFrame : MonoBehaviour
        {
            internal Action _cbAction;

            void Update()
            {
                Destroy(gameObject);
                _cbAction();
            }
        }

        private readonly string _szAdUnitId;

        protected AdStandIn(string szAdUnitId)
        {
            _szAdUnitId = szAdUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected void log(string szWhat)
        {
            Debug.Log(GetType().Name + "." + szWhat + ": " + _szAdUnitId);
        }

        protected static void nextFrame(Action cbAction)
        {
            new GameObject("AdNetwork").AddComponent<NextFrame>()._cbAction = cbAction;
        }

        public void LoadAd(AdRequest oRequest)
        {
            log("LoadAd");
            nextFrame(() => {
                if (_szAdUnitId.Length > 0 && oRequest._aTestDevices.Contains("SIMULATOR"))
                {
                    log("OnAdLoaded");
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    log("OnAdFailedToLoad");
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill for ad unit '" + _szAdUnitId + "'" });
                }
            });
        }

        /// <summary>
        /// Opens the ad now; the player closes it on the next frame.
        /// </summary>
        protected void open()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            nextFrame(() => {
                log("OnAdClosed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            log("Destroy");
        }
    }

    public class BannerView : AdStandIn
    {
        public BannerView(string szAdUnitId, AdSize oSize, AdPosition ePosition) : base(szAdUnitId)
        {
        }

        public void Show()
        {
            log("Show");
        }

        public void Hide()
        {
            log("Hide");
        }
    }

    public class InterstitialAd : AdStandIn
    {
        public InterstitialAd(string szAdUnitId) : base(szAdUnitId)
        {
        }

        public void Show()
        {
            log("Show");
            open();
        }
    }
}
