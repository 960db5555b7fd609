/*
 * Handles JSON messages sent by the web game, choosing the work to do by their "action" field.
 * Each string field is read with ToString, which keeps the JSON quotes, and is then cut with
 * Substring(1, Length - 2). Replies go back to the page through EvaluateJS on CWebView's shared
 * WebViewObject. Other replies change screen orientation, app state, interface buttons or ads
 * through static singletons. An action that no case matches is ignored.
 */
using UnityEngine;

public static class communicatorManager
{
    /// <summary>
    /// Game name from the latest game_init message, with its JSON quotes removed.
    /// </summary>
    public static string s_szCurGameName;

    private static System.Collections.Generic.Dictionary<string, int> s_dictCounters;

    public static void manageMessage(string msg)
    {
        Debug.Log("MESSAGE");
        JSONObject jsonObject = new JSONObject(msg);
        string action = jsonObject.GetField("action").ToString();
        // Strips the quotes that ToString keeps, e.g. "\"game_init\"" of length 11 becomes
        // "game_init" through Substring(1, 9).
        action = action.Substring(1, action.Length - 2);
        switch (action)
        {
            case "game_init":
                Debug.Log("game_init");
                string orientation = jsonObject.GetField("params").GetField("orientation").ToString();
                s_szCurGameName = jsonObject.GetField("params").GetField("gamename").ToString();
                orientation = orientation.Substring(1, orientation.Length - 2);
                s_szCurGameName = s_szCurGameName.Substring(1, s_szCurGameName.Length - 2);
                Debug.Log(orientation + " " + s_szCurGameName);
                // The preloader is started in the page before the orientation and app state
                // change.
                CWebView.s_oWebViewObject.EvaluateJS("unityToGameStartPreloader()");
                // Any orientation other than exactly "portrait" falls to LandscapeLeft.
                if (orientation == "portrait")
                {
                    Screen.orientation = ScreenOrientation.Portrait;
                }
                else
                {
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                }

                CMain.s_oMain.changeState(3);
                break;
            case "game_ready":
                Debug.Log("game_ready:" + CMain.s_szLang);
                // The language code is wrapped in single quotes to form a JS string argument, e.g.
                // unityToGameSetLanguage('en').
                CWebView.s_oWebViewObject.EvaluateJS("unityToGameSetLanguage('" + CMain.s_szLang + "')");
                CWebView.s_oWebViewObject.EvaluateJS("unityToGameStartGame()");
                // The page is told the current audio state right after starting, so its sound
                // matches CMain.s_bAudioActive.
                if (CMain.s_bAudioActive)
                {
                    CWebView.s_oWebViewObject.EvaluateJS("unityToGameUnmute()");
                }
                else
                {
                    CWebView.s_oWebViewObject.EvaluateJS("unityToGameMute()");
                }
                break;
            case "get_save_data":
                string key = jsonObject.GetField("key").ToString();
                key = key.Substring(1, key.Length - 2);
                string callback = jsonObject.GetField("callback").ToString();
                callback = callback.Substring(1, callback.Length - 2);
                Debug.Log("LOADDATA");
                string data = gameStateManager.loadGame(key, null);
                // Both data and callback are inserted without quotes, so they must read as JS
                // source. For key "score" and callback "onLoad", the call is
                // unityToGameReceiveSaveData(<loaded text>,onLoad).
                CWebView.s_oWebViewObject.EvaluateJS("unityToGameReceiveSaveData(" + data + "," + callback + ")");
                break;
            case "set_save_data":
                string szKey = jsonObject.GetField("key").ToString();
                szKey = szKey.Substring(1, szKey.Length - 2);
                // Unlike the key, the data keeps its full JSON text, quotes included. This fits
                // get_save_data, which places the loaded text unquoted into a JS call.
                string szData = jsonObject.GetField("data").ToString();
                Debug.Log("SAVEDATA");
                Debug.Log(szData);
                gameStateManager.saveGame(szKey, szData, null);
                break;

            case "start_session":
                Debug.Log("start_session");
                break;
            case "end_session":
                Debug.Log("end_session");
                break;
            case "start_match":
                string startMatchLevel = jsonObject.GetField("level").ToString();
                startMatchLevel = startMatchLevel.Substring(1, startMatchLevel.Length - 2);
                break;
            case "end_match":
                string endMatchLevel = jsonObject.GetField("level").ToString();
                endMatchLevel = endMatchLevel.Substring(1, endMatchLevel.Length - 2);
                Debug.Log("end_match:");
                break;
            case "restart_match":
                string restartMatchLevel = jsonObject.GetField("level").ToString();
                restartMatchLevel = restartMatchLevel.Substring(1, restartMatchLevel.Length - 2);
                Debug.Log("restart_match:");
                break;
            #region INTERFACE_BUTTONS
            // Each show/hide pair maps to one CInterface button constant; show inserts the button
            // and hide hides it.
            case "show_exit_but":
                CInterface.s_oInterface.insertButton(CInterface.BUT_EXIT);
                break;
            case "hide_exit_but":
                CInterface.s_oInterface.hideButton(CInterface.BUT_EXIT);
                break;
            case "show_help_but":
                CInterface.s_oInterface.insertButton(CInterface.BUT_HELP);
                break;
            case "hide_help_but":
                CInterface.s_oInterface.hideButton(CInterface.BUT_HELP);
                break;
            case "show_restart_but":
                CInterface.s_oInterface.insertButton(CInterface.BUT_RESTART);
                break;
            case "hide_restart_but":
                CInterface.s_oInterface.hideButton(CInterface.BUT_RESTART);
                break;
            case "show_config_but":
                CInterface.s_oInterface.insertButton(CInterface.BUT_GAMECONFIG);
                break;
            case "hide_config_but":
                CInterface.s_oInterface.hideButton(CInterface.BUT_GAMECONFIG);
                break;

            case "show_pause_but":
                CInterface.s_oInterface.insertButton(CInterface.BUT_PAUSE);
                break;
            case "hide_pause_but":
                CInterface.s_oInterface.hideButton(CInterface.BUT_PAUSE);
                break;
            #endregion

            case "show_interlevel_ad":
                // Shows an interstitial ad, passing null as the argument.
                CAdsManager.s_oAdsManager.showInterstitial(null);
                break;

            case "gartazolink":
                Application.OpenURL("http://www.gartazo.com/");
                break;
            case "javascript_error":
                // Only the page's error message is logged, with its quotes removed.
                string message = jsonObject.GetField("message").ToString();
                message = message.Substring(1, message.Length - 2);
                Debug.Log(message);
                break;
        }
    }
}
