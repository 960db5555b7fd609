using UnityEngine;

/// <summary>
/// The start: the one component the scene holds. It sets the language, adds the managers to its
/// own object and creates the top bar. It also keeps the app's state and follows the screen's
/// orientation.
/// </summary>
public class CMain : MonoBehaviour {

    public static CMain s_oMain;

    public static bool s_bOrientationPortrait = true;
    public static string s_szLang;
    public static bool s_bAudioActive = true;

    /// <summary>
    /// 1 is the game list, 3 a game's menu.
    /// </summary>
    private int _iState;

    void Awake() {
        s_oMain = this;
        _iState = 1;

        CLang.setLanguage(Application.systemLanguage.ToString().ToLower());

        this.gameObject.AddComponent<CSoundManager>();
        this.gameObject.AddComponent<CWebView>();
        this.gameObject.AddComponent<CAdsManager>();
        this.gameObject.AddComponent<CAchievementsManager>();
        this.gameObject.AddComponent<CAndroidGUIController>();

        Instantiate(Resources.Load("prefab/Interface"));
    }

    /// <summary>
    /// The top bar follows Screen.orientation on the frame after it changes.
    /// </summary>
    void Update() {
        bool bLandscape = Screen.orientation == ScreenOrientation.Landscape || Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight;

        if (bLandscape && s_bOrientationPortrait) {
            screen_manager.setLandscape();
        } else if (Screen.orientation == ScreenOrientation.Portrait && !s_bOrientationPortrait) {
            screen_manager.setPortrait();
        }
    }

    public int getState() {
        return _iState;
    }

    public void changeState(int iState) {
        _iState = iState;
    }
}
