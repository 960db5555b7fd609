// The start: it does the Unity player's part and no more. It sets the app's folders and the screen,
// creates the scene's one object, "Main" with CMain, and runs frames. Each line read from standard
// input is one thing a person or the page does:
//   {...}          a message the page posts
//   back           the back key
//   click NAME     a press, and a frame later a release, over the object named NAME
//   focus on|off   the app gains or loses focus
//   wait SECONDS   frames for that much simulated time
// Usage: dotnet run --project example [DATA_FOLDER]
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

static class Program
{
    private static string sourceFile([CallerFilePath] string szPath = "")
    {
        return szPath;
    }

    static void Main(string[] aArgs)
    {
        string szSrc = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sourceFile()), "..", "src"));
        string szData = aArgs.Length > 0 ? Path.GetFullPath(aArgs[0]) : Path.Combine(Path.GetTempPath(), "html5-shell-data");
        Player.Reset(Path.Combine(szSrc, "Resources"), Path.Combine(szSrc, "StreamingAssets"), szData);
        new GameObject("Main").AddComponent<CMain>();
        Player.Run(0.1f);

        string szLine;
        while (!Player.HasQuit && (szLine = Console.ReadLine()) != null)
        {
            szLine = szLine.Trim();
            if (szLine.StartsWith("{"))
            {
                CWebView.s_oWebViewObject.gameObject.SendMessage("CallFromJS", szLine);
            }
            else if (szLine == "back")
            {
                Player.PressKey(KeyCode.Escape);
            }
            else if (szLine.StartsWith("click "))
            {
                Player.Click(szLine.Substring(6).Trim());
            }
            else if (szLine == "focus on" || szLine == "focus off")
            {
                Player.Focus(szLine == "focus on");
            }
            else if (szLine.StartsWith("wait "))
            {
                Player.Run(float.Parse(szLine.Substring(5), CultureInfo.InvariantCulture));
            }
            else if (szLine.Length > 0)
            {
                Console.WriteLine("Unknown line: " + szLine);
            }
            Player.Run(0.1f);
        }
    }
}
