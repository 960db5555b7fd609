using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : AppTest
{
    [Fact]
    public void TheStartLoadsThePageFromTheDataFolderAndCreatesTheTopBar()
    {
        string szIndex = Path.Combine(_szData, "index.html");
        Assert.True(File.Exists(szIndex));
        Assert.Contains("WebViewObject.LoadURL: file://" + szIndex, Player.Log);
        Assert.Contains("CallOnLoaded[file://" + szIndex + "]", Player.Log);
        foreach (string szButton in new[] { CInterface.BUT_EXIT, CInterface.BUT_HELP, CInterface.BUT_RESTART, CInterface.BUT_GAMECONFIG, CInterface.BUT_PAUSE })
        {
            Assert.NotNull(GameObject.Find(szButton));
        }
    }
}
