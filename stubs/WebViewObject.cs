// Stand-in for the web view plug-in (a renderer, which can't run here): it keeps the page's
// callbacks and prints what it is asked to do. Only a file:// page that exists loads.
using System;
using System.IO;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private Action<string> _cbMessage;
    private Action<string> _cbError;
    private Action<string> _cbLoaded;

    public void Init(Action<string> cb, bool transparent, string ua, Action<string> err, Action<string> httpErr, Action<string> ld, bool enableWKWebView, Action<string> started)
    {
        _cbMessage = cb;
        _cbError = err;
        _cbLoaded = ld;
    }

    public void SetMargins(int iLeft, int iTop, int iRight, int iBottom)
    {
        Debug.Log("WebViewObject.SetMargins: " + iLeft + " " + iTop + " " + iRight + " " + iBottom);
    }

    public void SetVisibility(bool bVisible)
    {
        Debug.Log("WebViewObject.SetVisibility: " + bVisible);
    }

    /// <summary>
    /// There is no network here: any other address fails.
    /// </summary>
    public void LoadURL(string szUrl)
    {
        Debug.Log("WebViewObject.LoadURL: " + szUrl);
        if (szUrl.StartsWith("file://") && File.Exists(new Uri(szUrl).LocalPath))
        {
            _cbLoaded(szUrl);
        }
        else
        {
            _cbError("net::ERR_INTERNET_DISCONNECTED " + szUrl);
        }
    }

    public void EvaluateJS(string szScript)
    {
        Debug.Log("WebViewObject.EvaluateJS: " + szScript);
    }

    /// <summary>
    /// A message the page's script posts to the app.
    /// </summary>
    public void CallFromJS(string szMessage)
    {
        _cbMessage(szMessage);
    }
}
