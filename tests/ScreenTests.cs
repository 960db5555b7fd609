/*
 * Drives the app through the test player by clicking named objects, pressing keys, advancing time
 * and changing focus, then checks scene objects, static state and the player's log of calls. Tests
 * that skip initGame stay in the game list, and initGame with a layout switches into a game first.
 * Posted JSON actions show or hide top-bar buttons, and count tallies log entries so a test can
 * tell a single call from a repeat. The last tests build bare objects with CGfxButton,
 * CConfirmPanel or CCreditPanel to check each one alone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : AppTest
{
    [Fact]
    public void HomeGoesBackToTheGameListInPortrait()
    {
        // Runs a short time so start-up finishes before the game opens, then shows the exit button
        // so the test can check that going home disables it again.
        Player.Run(0.2f);
        initGame("landscape");
        post("{\"action\":\"show_exit_but\"}");
        Player.Click("Home");
        Player.Run(0.3f);
        // Going home forces portrait even though the game was landscape, and state 1 is the same
        // state the confirm panel's home path reaches below.
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.True(CMain.s_bOrientationPortrait);
        Assert.Equal(1, CMain.s_oMain.getState());
        Assert.False(GameObject.Find(CInterface.BUT_EXIT).GetComponent<BoxCollider2D>().enabled);
        Assert.Contains("WebViewObject.LoadURL: http://games.example/android-games/", Player.Log);
        // The index of the home page load splits the log: the banner must be destroyed before that
        // entry and shown exactly twice in all.
        int iHome = Player.Log.IndexOf("WebViewObject.LoadURL: http://games.example/android-games/");
        Assert.Equal(2, count("BannerView.Show: YOUR_ADMOB_BANNER_AD_UNIT_ID"));
        Assert.Contains("BannerView.Destroy: YOUR_ADMOB_BANNER_AD_UNIT_ID", Player.Log.Take(iHome));
    }

    [Fact]
    public void ConfigOpensThePanelOfTheOrientationAndHidesTheWebView()
    {
        Player.Click("Config");
        Assert.Contains("WebViewObject.SetVisibility: False", Player.Log);
        Assert.NotNull(GameObject.Find("MenuConfigPanel(Clone)"));
        // The panel prefab follows the layout: the portrait panel by default, and the Landscape
        // variant once a landscape game is open.
        initGame("landscape");
        Player.Click("Config");
        Assert.NotNull(GameObject.Find("MenuConfigPanelLandscape(Clone)"));
    }

    [Fact]
    public void EachShownButtonCallsItsGameFunctionAndAHiddenOneNothing()
    {
        string[] aButtons = { "exit", "help", "restart", "config", "pause" };
        string[] aNames = { CInterface.BUT_EXIT, CInterface.BUT_HELP, CInterface.BUT_RESTART, CInterface.BUT_GAMECONFIG, CInterface.BUT_PAUSE };
        string[] aScripts = { "Exit", "Help", "Restart", "Config", "Pause" };
        // Each button is shown before it is clicked, and every script name differs, so each count
        // must be exactly 1 right after its own click.
        for (int i = 0; i < 5; i++)
        {
            post("{\"action\":\"show_" + aButtons[i] + "_but\"}");
            Player.Click(aNames[i]);
            Assert.Equal(1, count(EVAL + "unityToGameOnClick" + aScripts[i] + "()"));
        }
        // Once hidden, the exit button ignores clicks, so the exit call count stays at 1.
        post("{\"action\":\"hide_exit_but\"}");
        Player.Click(CInterface.BUT_EXIT);
        Assert.Equal(1, count(EVAL + "unityToGameOnClickExit()"));
    }

    [Fact]
    public void BackInTheGameListAsksToLeave()
    {
        Player.PressKey(KeyCode.Escape);
        Player.Frame();
        Assert.Equal(CLang.TEXT_WARNING, panelText("text_title"));
        Assert.Equal(CLang.TEXT_MSG_EXIT_FROM_GAME, panelText("text_expl"));
        // Hiding the web view is the last logged step of opening the panel.
        Assert.Equal("WebViewObject.SetVisibility: False", Player.Log.Last());
        // A second Escape while the panel is open must not instantiate another one, so the count
        // stays at 1.
        Player.PressKey(KeyCode.Escape);
        Player.Frame();
        Assert.Equal(1, count("Instantiate: ConfirmPanel(Clone)"));

        // Refusing closes the panel and shows the web view again, while confirming from a fresh
        // panel quits the app.
        Player.Click("but_negate");
        Assert.Null(GameObject.Find("ConfirmPanel"));
        Assert.Equal("WebViewObject.SetVisibility: True", Player.Log.Last());

        Player.PressKey(KeyCode.Escape);
        Player.Frame();
        Player.Click("but_confirm");
        Assert.True(Player.HasQuit);
    }

    [Fact]
    public void BackInAGameMenuAsksToGoHome()
    {
        initGame("landscape");
        Player.PressKey(KeyCode.Escape);
        Player.Frame();
        Assert.Contains("Instantiate: ConfirmPanelLandscape(Clone)", Player.Log);
        Assert.Equal("BACK TO THE HOME PAGE?", panelText("text_expl"));
        Player.Click("but_confirm");
        Assert.Null(GameObject.Find("ConfirmPanel"));
        Assert.Equal(1, CMain.s_oMain.getState());
        Assert.Equal("WebViewObject.SetVisibility: True", Player.Log.Last(l => l.Contains("SetVisibility")));
        Assert.Contains("WebViewObject.LoadURL: http://games.example/android-games/", Player.Log);

        // In state 2, Escape opens no panel at all.
        CMain.s_oMain.changeState(2);
        Player.PressKey(KeyCode.Escape);
        Player.Frame();
        Assert.Null(GameObject.Find("ConfirmPanel"));
    }

    [Fact]
    public void LosingFocusPausesTheGameAndGainingItResumes()
    {
        // Each focus change logs exactly one script call, and it is the final log entry.
        Player.Focus(false);
        Assert.Equal(EVAL + "unityToGamePause()", Player.Log.Last());
        Player.Focus(true);
        Assert.Equal(EVAL + "unityToGameResume()", Player.Log.Last());
    }

    [Fact]
    public void TheConfirmPanelSlidesInAndOutThenIsDestroyed()
    {
        GameObject oPanel = Object.Instantiate(Resources.Load("prefab/ConfirmPanel")) as GameObject;
        Transform oGeneral = oPanel.transform.Find("general_panel");
        oPanel.GetComponent<CConfirmPanel>().startScene();
        // After 0.55 s the slide-in has finished: the black screen reaches alpha 0.7 and the panel
        // body rests at y 9.6.
        Player.Run(0.55f);
        Assert.Equal(0.7, oPanel.transform.Find("blackscreen").GetComponent<SpriteRenderer>().color.a, 3);
        Assert.Equal(9.6, oGeneral.localPosition.y, 3);

        oPanel.GetComponent<CConfirmPanel>().exitScene();
        // Exiting takes between 0.45 s and 0.55 s: the object still exists at 0.45 s, and Unity's
        // bool conversion turns false once it is destroyed.
        Player.Run(0.45f);
        Assert.True(oPanel);
        Player.Run(0.1f);
        Assert.False(oPanel);
        Assert.Equal(-2, oGeneral.localPosition.y, 3);
        Assert.Equal(0, oPanel.transform.Find("blackscreen").GetComponent<SpriteRenderer>().color.a, 3);
    }

    [Fact]
    public void AButtonCallsBackOnPressReleaseAndExitAndCanBeDisabled()
    {
        GameObject oButton = new GameObject("button");
        oButton.AddComponent<SpriteRenderer>();
        oButton.AddComponent<BoxCollider2D>();
        CGfxButton oGfx = oButton.AddComponent<CGfxButton>();
        List<string> aCalls = new List<string>();
        oGfx.addEventListener(0, p => aCalls.Add("press " + oButton.transform.localScale.x));
        oGfx.addEventListener(1, p => aCalls.Add("release " + oButton.transform.localScale.x));
        oGfx.addEventListener(3, p => aCalls.Add("exit"));
        // Pressing shrinks the button to 0.9 before the press callback reads the scale, release
        // restores it to 1, and the click elsewhere then fires event 3, the exit callback.
        Player.Click("button");
        Player.Click("nothing");
        Player.Frame();
        Assert.Equal(new[] { "press " + 0.9f, "release 1", "exit" }, aCalls);
        Assert.Contains("AudioSource.Play: press_button", Player.Log);

        // Disabling swaps in a saturation material and stops callbacks, so the count stays at 3;
        // enabling restores the default sprite material and turns the collider back on.
        oGfx.enable(false);
        Assert.Equal("saturation(Clone)", oButton.GetComponent<SpriteRenderer>().material.name);
        Player.Click("button");
        Assert.Equal(3, aCalls.Count);
        oGfx.enable(true);
        Assert.Equal("Sprites/Default", oButton.GetComponent<SpriteRenderer>().material.name);
        Assert.True(oButton.GetComponent<BoxCollider2D>().enabled);

        // changeState(false) shows the second sprite and changeState(true) the first; after
        // changeSprite, the first sprite is a clone of the loaded one.
        oGfx.changeSprite("sprites/but_pause");
        oGfx.changeState(false);
        Assert.Same(oGfx._oButState1, oButton.GetComponent<SpriteRenderer>().sprite);
        oGfx.changeState(true);
        Assert.Same(oGfx._oButState0, oButton.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("but_pause(Clone)", oGfx._oButState0.name);
    }

    [Fact]
    public void AButtonPulsesEveryThreeSecondsUntilStoppedAndItsAnimationLoops()
    {
        GameObject oButton = new GameObject("button");
        CGfxButton oGfx = oButton.AddComponent<CGfxButton>();
        oGfx.setPulse();
        // Pulsing waits about three seconds, so at 3.1 s the scale is above 1; after stopPulse and
        // another 3.1 s it is back to 1.
        Player.Run(3.1f);
        Assert.True(oButton.transform.localScale.x > 1);
        oGfx.stopPulse();
        Player.Run(3.1f);
        Assert.Equal(1, oButton.transform.localScale.x, 3);

        // pulseAnimation dips below 0.95 within 2.4 s without setPulse being called.
        oGfx.pulseAnimation();
        Player.Run(2.4f);
        Assert.True(oButton.transform.localScale.x < 0.95f);
    }

    [Fact]
    public void TheCreditsPanelOpensTheStudioSiteAndItsExitClosesIt()
    {
        GameObject oPanel = new GameObject("panel");
        oPanel.AddComponent<BoxCollider2D>();
        GameObject oExit = new GameObject("Exit");
        oExit.transform.SetParent(oPanel.transform);
        oExit.AddComponent<SpriteRenderer>();
        oExit.AddComponent<BoxCollider2D>();
        oExit.AddComponent<CGfxButton>();
        oPanel.AddComponent<CCreditPanel>();
        // One frame lets the components set up before the clicks; clicking the panel logs the site
        // opening, and the child Exit button destroys the whole panel.
        Player.Frame();
        Player.Click("CreditsPanel");
        Assert.Equal("Application.OpenURL: http://www.studio-site.example/", Player.Log.Last());
        Player.Click("Exit");
        Assert.False(oPanel);
    }
}
