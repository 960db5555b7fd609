/*
 * Checks start-up: bundled files are copied into the data folder, the page loads from that copy
 * and reports loaded, and every top-bar button exists.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : AppTest
{
    [Fact]
    public void TheStartCopiesTheBundledFilesLoadsThePageFromTheDataFolderAndCreatesTheTopBar()
    {
        string szIndex = Path.Combine(_szData, "index.html");
        Assert.Equal(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "index.html")), File.ReadAllText(szIndex));
        Assert.Contains("WebViewObject.LoadURL: file://" + szIndex, Player.Log);
        Assert.Contains("CallOnLoaded[file://" + szIndex + "]", Player.Log);
        foreach (string szButton in new[] { CInterface.BUT_EXIT, CInterface.BUT_HELP, CInterface.BUT_RESTART, CInterface.BUT_GAMECONFIG, CInterface.BUT_PAUSE })
        {
            Assert.NotNull(GameObject.Find(szButton));
        }

        // Starting again from a separate bundle folder must copy that folder's extra file into the
        // data folder as well.
        string szBundle = Directory.CreateDirectory(Path.Combine(_szData, "bundle")).FullName;
        File.Copy(Path.Combine(Application.streamingAssetsPath, "index.html"), Path.Combine(szBundle, "index.html"));
        File.WriteAllText(Path.Combine(szBundle, "game.js"), "var game;");
        start(szBundle);
        Assert.Equal("var game;", File.ReadAllText(Path.Combine(_szData, "game.js")));
    }
}
