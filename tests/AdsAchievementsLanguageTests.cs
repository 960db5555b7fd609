using System.Globalization;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class AdsAchievementsLanguageTests : AppTest
{
    private const string BANNER = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private const string INTERSTITIAL = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    private static string margins()
    {
        return Player.Log.Last(l => l.StartsWith("WebViewObject.SetMargins"));
    }

    [Fact]
    public void TheBannerIsShownOnceWithRoomForItAndCanBeRestartedOrDisabled()
    {
        Player.Run(0.1f);
        Assert.Equal(1, count("BannerView.Show: " + BANNER));
        // The first 0.1 s of frames showed the banner once, with bottom margin 131 on the default
        // 1080 x 1920 screen at 420 dpi.
        Assert.Equal("WebViewObject.SetMargins: 0 0 0 131", margins());

        // Only the screen changes here. restartBanner logs its Destroy at once, and the margin
        // follows the 1440 x 2560 screen at 300 dpi once the new banner shows.
        Player.SetScreen(1440, 2560, 300);
        CAdsManager.s_oAdsManager.restartBanner();
        Assert.Equal("BannerView.Destroy: " + BANNER, Player.Log.Last());
        Player.Run(0.2f);
        Assert.Equal(2, count("BannerView.Show: " + BANNER));
        Assert.Equal("WebViewObject.SetMargins: 0 0 0 169", margins());

        // Disabling zeroes the margin at once. A restarted banner still loads, giving a third
        // OnAdLoaded, but the Show count stays at two.
        CAdsManager.s_oAdsManager.disableBanner();
        Assert.Equal("WebViewObject.SetMargins: 0 0 0 0", margins());
        CAdsManager.s_oAdsManager.restartBanner();
        Player.Run(0.2f);
        Assert.Equal(3, count("BannerView.OnAdLoaded: " + BANNER));
        Assert.Equal(2, count("BannerView.Show: " + BANNER));
    }

    [Fact]
    public void EachBannerFailureDoublesTheWaitUpToTenSeconds()
    {
        // Reset drops the app that the constructor started, so only this CAdMob runs. Its update
        // is called before each frame, and every failure restarts the banner.
        Player.Reset(null, null, _szData);
        CAdMob oAds = new CAdMob("", "", 0);
        oAds.BannerHandleOnAdFailedToLoad += p => oAds.startUpdateBanner();
        while (Time.time < 60)
        {
            oAds.update();
            Player.Frame();
        }
        float[] aWaits = Player.Log.Where(l => l.StartsWith("REQUEBAN:")).Select(l => float.Parse(l.Substring(9))).ToArray();
        Assert.Equal(11, aWaits.Length);
        for (int i = 0; i < aWaits.Length; i++)
        {
            // Waits double from 0.1 s and stop at 10: 0.1, 0.2, 0.4, 0.8, 1.6, 3.2, 6.4, then 10.
            // The first seven sum to 12.7 s and four tens bring that to 52.7 s; a fifth ten would
            // end past 60, hence eleven waits.
            float fExpected = System.Math.Min(0.1f * (1 << i), 10);
            // A wait may exceed its expected value by up to one frame step plus a thousandth for
            // float rounding.
            Assert.InRange(aWaits[i], fExpected, fExpected + Time.deltaTime + 0.001f);
        }
    }

    [Fact]
    public void TheInterstitialIsShownOnceLoadedAndAskedForAgainAfterItCloses()
    {
        bool bCalled = false;
        // Before any interstitial has loaded, the callback runs at once and the game is resumed; a
        // second call with no callback adds no log line.
        CAdsManager.s_oAdsManager.showInterstitial(p => bCalled = true);
        Assert.True(bCalled);
        Assert.Equal(EVAL + "unityToGameResume()", Player.Log.Last());
        int iLines = Player.Log.Count;
        CAdsManager.s_oAdsManager.showInterstitial(null);
        Assert.Equal(iLines, Player.Log.Count);

        Player.Run(30);
        Assert.Contains("InterstitialAd.OnAdLoaded: " + INTERSTITIAL, Player.Log);
        post("{\"action\":\"show_interlevel_ad\"}");
        Assert.Equal(EVAL + "unityToGamePause()", Player.Log.Last());
        Assert.Equal(1, count("InterstitialAd.Show: " + INTERSTITIAL));
        Player.Frame();
        Assert.Equal(EVAL + "unityToGameResume()", Player.Log.Last());

        // After the close, no new load comes within 29.5 s, yet one comes by 30.5 s.
        Player.Run(29.5f);
        Assert.Equal(1, count("InterstitialAd.OnAdLoaded: " + INTERSTITIAL));
        Player.Run(1);
        Assert.Equal(2, count("InterstitialAd.OnAdLoaded: " + INTERSTITIAL));
        bCalled = false;
        CAdsManager.s_oAdsManager.showInterstitial(p => bCalled = true);
        // With an ad loaded, the callback waits for the next frame instead of running inside the
        // call.
        Assert.False(bCalled);
        Player.Frame();
        Assert.True(bCalled);

        CAdsManager.s_oAdsManager.disableInterstitial();
        Player.Run(32);
        CAdsManager.s_oAdsManager.showInterstitial(null);
        Assert.Equal(2, count("InterstitialAd.Show: " + INTERSTITIAL));
    }

    [Fact]
    public void TheBannerHeightFollowsTheOrientation()
    {
        CAdMob oAds = new CAdMob("", "", 0);
        Assert.Equal(AdsBannerPosition.Bottom, CAdsManager.s_oAdsManager.getBannerPos());
        // The expected height is 1.3125, that is 19.2 times 131.25 over 1920; in landscape the
        // test expects 0.84, that is 10.8 times 84 over 1080.
        Assert.Equal(19.2 * 131.25 / 1920, CAdsManager.s_oAdsManager.getBannerHeight(), 4);
        Assert.Equal(oAds.calculateBannerHeight(), CAdsManager.s_oAdsManager.getBannerHeight(), 4);
        initGame("landscape");
        Assert.Equal(10.8 * 84 / 1080, oAds.calculateBannerHeight(), 4);
        Assert.Equal(oAds.calculateBannerHeight(), CAdsManager.s_oAdsManager.getBannerHeight(), 4);
    }

    [Fact]
    public void AchievementsAreReportedByTheirRulesWhileSignedIn()
    {
        CAchievementsManager oAchievements = CAchievementsManager.s_oAchievementsManager;
        PlayGamesPlatform.Instance.SignedIn = false;
        oAchievements.checkAchievements(GPGSIds.achievement_primo_passo);
        PlayGamesPlatform.Instance.SignedIn = true;
        Assert.DoesNotContain(Player.Log, l => l.StartsWith("Social.ReportProgress"));

        oAchievements.checkAchievements(GPGSIds.achievement_primo_passo);
        Assert.Equal("Social.ReportProgress: " + GPGSIds.achievement_primo_passo + " 100", Player.Log.Last());
        // With the sixth argument at 600000 nothing is reported, and at 599999 it is, so the value
        // must be strictly below 600000. The master achievement, checked before its three
        // prerequisites are done, reports nothing even after a frame.
        oAchievements.checkAchievements(GPGSIds.achievement_velocista_del_codice, false, false, false, 0, 600000f);
        oAchievements.checkAchievements(GPGSIds.achievement_maestro_nell_arte_del_codice);
        Player.Frame();
        Assert.Equal(1, Player.Log.Count(l => l.StartsWith("Social.ReportProgress")));
        oAchievements.checkAchievements(GPGSIds.achievement_velocista_del_codice, false, false, false, 0, 599999f);
        Assert.Equal("Social.ReportProgress: " + GPGSIds.achievement_velocista_del_codice + " 100", Player.Log.Last());

        // Reporting the three directly at 100 lets the master check pass, but its report lands
        // only after a frame, when the loaded achievements are answered.
        foreach (string szID in new[] { GPGSIds.achievement_principiante_l_inguaggio, GPGSIds.achievement_programmatore_intermedio, GPGSIds.achievement_guru_del_codice })
        {
            Social.ReportProgress(szID, 100, b => { });
        }
        oAchievements.checkAchievements(GPGSIds.achievement_maestro_nell_arte_del_codice);
        Player.Frame();
        Assert.Contains("Social.ReportProgress: " + GPGSIds.achievement_maestro_nell_arte_del_codice + " 100", Player.Log);
        oAchievements.showAchievements();
        Assert.StartsWith("Social.ShowAchievementsUI: " + GPGSIds.achievement_primo_passo + " 100", Player.Log.Last());
    }

    [Fact]
    public void EachLanguageSetsItsTextsAndAnyOtherNameGivesEnglish()
    {
        string[] aWarnings = { "WARNING", "ATTENZIONE", "ATTENTION", "ADVERTENCIA", "CUIDADO", "ACHTUNG" };
        string[] aNames = { "English", "Italiano", "Français", "Español", "Português", "Deutsch" };
        for (int i = 0; i < 6; i++)
        {
            CLang.setLanguage(CLang.s_aLanguages[i]);
            Assert.Equal(CLang.s_aLanguages[i], CMain.s_szLang);
            Assert.Equal(aWarnings[i], CLang.TEXT_WARNING);
            Assert.Equal(aNames[i], CLang.TEXT_CUR_LANGUAGE);
        }
        foreach (string szName in new[] { "klingon", "Italian" })
        {
            // Names match case-sensitively, so 'Italian' falls back to English just as an unknown
            // name does.
            CLang.setLanguage(szName);
            Assert.Equal("english", CMain.s_szLang);
            Assert.Equal("BACK TO THE HOME PAGE?", CLang.TEXT_MSG_BACK_HOME);
        }
    }

    [Fact]
    public void TheAppStartsInTheMachinesLanguage()
    {
        CultureInfo oCulture = CultureInfo.CurrentUICulture;
        // The culture is changed only around start and restored at once, so other tests keep the
        // machine's own. The Escape key then opens the exit panel in Italian.
        CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
        start();
        CultureInfo.CurrentUICulture = oCulture;
        post("{\"action\":\"game_ready\"}");
        Assert.Contains(EVAL + "unityToGameSetLanguage('italian')", Player.Log);
        Player.PressKey(KeyCode.Escape);
        Player.Frame();
        Assert.Equal("SEI SICURO DI VOLER USCIRE DAL GIOCO?", panelText("text_expl"));
    }
}
