/*
 * Hosts a web game inside a Unity scene. The Start coroutine creates the WebViewObject and routes
 * each message from the page to communicatorManager.manageMessage. It then copies every streaming
 * asset to persistent storage and loads the copied index.html from there. On Android the streaming
 * assets sit inside the package, so they are read with WWW rather than File.ReadAllBytes.
 * openInstalledGame uses Android JNI to launch another app, or to open its store page when the app
 * cannot be launched.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class CWebView : MonoBehaviour
{
    /// <summary>
    /// Static so that communicatorManager can call EvaluateJS on the page without holding a
    /// reference to this component.
    /// </summary>
    public static WebViewObject s_oWebViewObject = null;
    public string Url;



    private IEnumerator Start()
    {
        // Create WebView
        s_oWebViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
        // The first callback forwards the raw message text from the page to the JSON dispatcher;
        // the other two callbacks only log.
        s_oWebViewObject.Init(
            (msg) => {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
                communicatorManager.manageMessage(msg);
            },
            true,
            string.Empty,
            (msg) => {
                Debug.Log(string.Format("CallOnError[{0}]", msg));
            },
            null,
            (msg) => {
                Debug.Log(string.Format("CallOnLoaded[{0}]", msg));
            },
            true,
            null
            );
        s_oWebViewObject.SetMargins(0, 0, 0, 0);
        s_oWebViewObject.SetVisibility(true);


        BetterStreamingAssets.Initialize();

        Debug.Log("FIND ALL FILE");
        foreach (string asset in BetterStreamingAssets.GetFiles("/", "*.*", SearchOption.AllDirectories))
        {
            // The same relative asset path is used on both sides, so a file such as "img/a.png"
            // keeps its folder layout under persistentDataPath.
            string src = System.IO.Path.Combine(Application.streamingAssetsPath, asset);
            string dst = System.IO.Path.Combine(Application.persistentDataPath, asset);

            byte[] result = null;
            if (src.Contains("://"))
            {  // for Android
                var www = new WWW(src);
                yield return www;
                result = www.bytes;
                www.Dispose();
            }
            else
            {
                result = System.IO.File.ReadAllBytes(src);
            }

            System.IO.FileInfo file = new System.IO.FileInfo(dst);
            // Creates the nested folders for the target file before the write; without this,
            // WriteAllBytes fails for a subfolder that does not exist yet.
            file.Directory.Create(); // If the directory already exists, this method does nothing.
            System.IO.File.WriteAllBytes(dst, result);
        }

        string indexsrc = System.IO.Path.Combine(Application.streamingAssetsPath, "index.html");
        string indexdst = System.IO.Path.Combine(Application.persistentDataPath, "index.html");

        Debug.Log("ENTRO QUI");
        var indexwww = new WWW(indexsrc.Contains("://") ? indexsrc : "file://" + indexsrc);
        yield return indexwww;
        byte[] indexresult = indexwww.bytes;
        indexwww.Dispose();

        System.IO.FileInfo indexfile = new System.IO.FileInfo(indexdst);
        indexfile.Directory.Create();
        System.IO.File.WriteAllBytes(indexdst, indexresult);

        s_oWebViewObject.LoadURL("file://" + indexdst.Replace(" ", "%20"));

      
    }

    private IEnumerator ShowProgress(WWW www)
    {
        // Logs progress every 0.1 seconds as a percent with one decimal, e.g. 0.4567 prints as
        // about 45.7 percent.
        while (!www.isDone)
        {
            Debug.Log(string.Format("Downloaded {0:P1}", www.progress));
            yield return new WaitForSeconds(0.1f);
        }
        Debug.Log("Done");
    }

    private void openInstalledGame(string bundleId)
    {
        bool launchFailed = false;

        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        // getLaunchIntentForPackage returns null when no launchable package matches bundleId, and
        // a thrown exception is handled the same way.
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId);
        }
        catch (System.Exception)
        {
            launchFailed = true;
        }

        // Falls back to the Play Store page for the same bundleId when the app cannot be started.
        if (launchFailed || launchIntent == null)
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundleId);
        else
            ca.Call("startActivity", launchIntent);

        // Frees the JNI references; launchIntent is checked first because it stays null on the
        // store fallback.
        up.Dispose();
        ca.Dispose();
        packageManager.Dispose();
        if (launchIntent != null)
            launchIntent.Dispose();
    }

    private void _manageMessage(string msg)
    {
    }
}
