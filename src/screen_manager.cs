using System;
using UnityEngine;

// CInterface names this namespace in a using.
namespace Assets.Base.Scripts { }

/// <summary>
/// Fits the interface to the screen. The design area is 10.8 x 19.2 units in portrait and
/// 19.2 x 10.8 in landscape, with the screen's height fitted to the design's.
/// </summary>
public static class screen_manager {

    public static void setPortrait() {
        CMain.s_bOrientationPortrait = true;
        CInterface.s_oInterface.setPortrait();
        sizeHandler();
    }

    public static void setLandscape() {
        CMain.s_bOrientationPortrait = false;
        CInterface.s_oInterface.setLandscape();
        sizeHandler();
    }

    private static float _getDesignHeight() {
        return CMain.s_bOrientationPortrait ? 19.2f : 10.8f;
    }

    /// <summary>
    /// Moves the element sideways by how far the screen's edge on the anchor's side lies from the
    /// same edge of the design area. A centred anchor moves nothing.
    /// </summary>
    public static void anchorElement(Transform oElement, TextAnchor eAnchor) {
        float fScreenWidth = _getDesignHeight() * Screen.width / Screen.height;
        float fOffset = (fScreenWidth - (CMain.s_bOrientationPortrait ? 10.8f : 19.2f)) / 2;

        switch (eAnchor) {
            case TextAnchor.UpperLeft:
            case TextAnchor.MiddleLeft:
            case TextAnchor.LowerLeft:
                oElement.localPosition = oElement.localPosition - new Vector3(fOffset, 0, 0);
                break;
            case TextAnchor.UpperRight:
            case TextAnchor.MiddleRight:
            case TextAnchor.LowerRight:
                oElement.localPosition = oElement.localPosition + new Vector3(fOffset, 0, 0);
                break;
        }
    }

    /// <summary>
    /// The banner's height in scene units for that orientation, by the rule of
    /// CAdMob.calculateBannerHeight: its pixels over the screen's longer side times 19.2 in
    /// portrait, over the shorter side times 10.8 in landscape.
    /// </summary>
    public static float getBannerHeightGame(ScreenOrientation eOrientation) {
        bool bPortrait = eOrientation == ScreenOrientation.Portrait;
        float fBannerHeight;
        if (ctl_utils.DeviceDiagonalSizeInInches() > 6.5) {
            fBannerHeight = ctl_utils.DpToPixel(90);
        } else {
            fBannerHeight = ctl_utils.DpToPixel(bPortrait ? 50 : 32);
        }
        return bPortrait ? 19.2f * fBannerHeight / Math.Max(Screen.width, Screen.height) : 10.8f * fBannerHeight / Math.Min(Screen.width, Screen.height);
    }

    /// <summary>
    /// Leaves room at the bottom of the web view for a visible bottom banner, in pixels.
    /// </summary>
    public static void sizeHandler() {
        int iBottom = 0;
        if (CAdsManager.s_oAdsManager.isBannerVisible() && CAdsManager.s_oAdsManager.getBannerPos() == AdsBannerPosition.Bottom) {
            float fUnitsToPixels = CMain.s_bOrientationPortrait ? Math.Max(Screen.width, Screen.height) / 19.2f : Math.Min(Screen.width, Screen.height) / 10.8f;
            iBottom = (int)Math.Round(CAdsManager.s_oAdsManager.getBannerHeight() * fUnitsToPixels);
        }
        CWebView.s_oWebViewObject.SetMargins(0, 0, 0, iBottom);
    }
}
