using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the app as the player does: CMain on a GameObject, on a data folder of its own.
/// </summary>
public abstract class AppTest : IDisposable
{
    protected const string EVAL = "WebViewObject.EvaluateJS: ";
    protected readonly string _szData = Directory.CreateTempSubdirectory().FullName;

    protected AppTest()
    {
        start();
    }

    /// <summary>
    /// CallerFilePath fills in this source file's path at compile time, so src is found beside the
    /// tests folder wherever the tests run from.
    /// </summary>
    private static string sourceFile([CallerFilePath] string szPath = "")
    {
        return szPath;
    }

    protected void start(string szStreamingAssets = null)
    {
        string szSrc = Path.Combine(Path.GetDirectoryName(sourceFile()), "..", "src");
        // Calling start again acts as a restart: the scene and the log are wiped, but _szData is
        // kept, so saved data survives.
        Player.Reset(Path.Combine(szSrc, "Resources"), szStreamingAssets ?? Path.Combine(szSrc, "StreamingAssets"), _szData);
        new GameObject("Main").AddComponent<CMain>();
        Player.Run(0.1f);
    }

    protected static void post(string szMessage)
    {
        CWebView.s_oWebViewObject.gameObject.SendMessage("CallFromJS", szMessage);
    }

    protected static void initGame(string szOrientation, string szName = "g1")
    {
        post("{\"action\":\"game_init\",\"params\":{\"orientation\":\"" + szOrientation + "\",\"gamename\":\"" + szName + "\"}}");
        Player.Frame();
    }

    protected static int count(string szLine)
    {
        return Player.Log.Count(l => l == szLine);
    }

    protected static Vector3 position(string szName)
    {
        return GameObject.Find(szName).transform.localPosition;
    }

    protected static string panelText(string szPart)
    {
        return GameObject.Find("ConfirmPanel").transform.Find("general_panel").Find(szPart).Find("Text").GetComponent<UnityEngine.UI.Text>().text;
    }

    public void Dispose()
    {
        Directory.Delete(_szData, true);
    }
}
