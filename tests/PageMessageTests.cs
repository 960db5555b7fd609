/*
 * Posts JSON page messages through CallFromJS on the webview's object and checks the app's
 * reactions. These cover orientation and the preloader on game_init, the order of calls on
 * game_ready, per-game save data that survives a restart, session and match logging, button
 * layout, and error and link actions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PageMessageTests : AppTest
{
    [Fact]
    public void GameInitStartsThePreloaderEntersTheGameMenuAndTurnsTheBarTheNextFrame()
    {
        initGame("portrait");
        // In portrait Home sits at (-4.4, 8.6). The landscape message switches the state and the
        // game name at once, but Home keeps y 8.6 until the next frame puts it at (-8.6, -4.4).
        Assert.Equal(-4.4, position("Home").x, 3);
        Assert.Equal(8.6, position("Home").y, 3);

        post("{\"action\":\"game_init\",\"params\":{\"orientation\":\"landscape\",\"gamename\":\"g2\"}}");
        Assert.Contains(EVAL + "unityToGameStartPreloader()", Player.Log);
        Assert.Equal(3, CMain.s_oMain.getState());
        Assert.Equal("g2", communicatorManager.s_szCurGameName);
        Assert.Equal(8.6, position("Home").y, 3);
        Player.Frame();
        Assert.Equal(-8.6, position("Home").x, 3);
        Assert.Equal(-4.4, position("Home").y, 3);
    }

    [Fact]
    public void GameReadySendsTheLanguageThenStartsThenSetsTheSound()
    {
        post("{\"action\":\"game_ready\"}");
        int iLanguage = Player.Log.IndexOf(EVAL + "unityToGameSetLanguage('" + CMain.s_szLang + "')");
        int iStart = Player.Log.IndexOf(EVAL + "unityToGameStartGame()");
        Assert.InRange(iLanguage, 0, iStart - 1);
        // The language goes out before the start call, and the sound setting follows on the very
        // next line.
        Assert.Equal(iStart + 1, Player.Log.IndexOf(EVAL + "unityToGameUnmute()"));

        // The audio flag is cleared only around the message and then restored, so the static does
        // not leak into other tests.
        CMain.s_bAudioActive = false;
        post("{\"action\":\"game_ready\"}");
        CMain.s_bAudioActive = true;
        Assert.Equal(EVAL + "unityToGameMute()", Player.Log.Last());
    }

    [Fact]
    public void SaveDataComesBackPerGameAndAfterARestart()
    {
        const string GET = "{\"action\":\"get_save_data\",\"key\":\"progress\",\"callback\":\"onData\"}";
        initGame("portrait", "g1");
        post("{\"action\":\"set_save_data\",\"key\":\"progress\",\"data\":{\"level\":3}}");
        post(GET);
        Assert.Equal(EVAL + "unityToGameReceiveSaveData({\"level\":3},onData)", Player.Log.Last());

        initGame("portrait", "g2");
        post(GET);
        Assert.Equal(EVAL + "unityToGameReceiveSaveData(null,onData)", Player.Log.Last());

        // start keeps the data folder, so g1's saved level comes back while g2 never had one.
        start();
        initGame("portrait", "g1");
        post(GET);
        Assert.Equal(EVAL + "unityToGameReceiveSaveData({\"level\":3},onData)", Player.Log.Last());
    }

    [Fact]
    public void SessionAndMatchActionsAreLogged()
    {
        foreach (string szAction in new[] { "start_session", "end_session", "start_match", "end_match", "restart_match" })
        {
            post("{\"action\":\"" + szAction + "\",\"level\":\"2\"}");
        }
        // start_match leaves no line here, end_match and restart_match log with a trailing colon,
        // and lines starting with CallFromJS are left out.
        Assert.Equal(new[] { "start_session", "end_session", "end_match:", "restart_match:" },
            Player.Log.Where(l => l.Contains("_session") || l.Contains("_match")).Where(l => !l.StartsWith("CallFromJS")));
    }

    [Fact]
    public void ShownButtonsAreLaidOutInCreationOrderAndHiddenOnesGoBack()
    {
        foreach (string szAction in new[] { "show_restart_but", "show_exit_but", "show_help_but", "show_exit_but" })
        {
            post("{\"action\":\"" + szAction + "\"}");
        }
        Player.Run(1);
        // Exit, help, restart from right to left does not follow the order the messages came in,
        // and showing exit twice takes no extra slot; the slots are 1.6 apart.
        Assert.Equal(4.4, position(CInterface.BUT_EXIT).x, 3);
        Assert.Equal(2.8, position(CInterface.BUT_HELP).x, 3);
        Assert.Equal(1.2, position(CInterface.BUT_RESTART).x, 3);
        Assert.Equal(8.6, position(CInterface.BUT_RESTART).y, 3);

        post("{\"action\":\"hide_help_but\"}");
        Player.Run(1);
        // Hidden help moves to x 7, and restart closes up into its slot.
        Assert.Equal(7, position(CInterface.BUT_HELP).x, 3);
        Assert.Equal(2.8, position(CInterface.BUT_RESTART).x, 3);
    }

    [Fact]
    public void LinkErrorsAndUnknownActions()
    {
        post("{\"action\":\"no_such_action\"}");
        Assert.Equal("MESSAGE", Player.Log.Last());
        post("{\"action\":\"javascript_error\",\"message\":\"x is undefined\"}");
        Assert.Equal("x is undefined", Player.Log.Last());
        post("{\"action\":\"gartazolink\"}");
        Assert.Equal("Application.OpenURL: http://www.gartazo.com/", Player.Log.Last());
    }
}
