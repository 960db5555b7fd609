/*
 * Handles the Android back key and app focus changes. On Escape, it reads CMain's state and opens
 * a confirm panel only in the game list or game menu state. The panel is loaded once from a
 * portrait or landscape prefab and wired either to quit the app or to return home. The web view is
 * hidden while the panel is up. Focus changes are forwarded to the web view as pause and resume
 * JavaScript calls.
 */
using UnityEngine;

public class CAndroidGUIController : MonoBehaviour {

    /// <summary>
    /// State values compared against CMain.s_oMain.getState().
    /// </summary>
    private const int STATE_GAME_LIST = 1;
    private const int STATE_GAME_MENU = 3;

    private GameObject _oConfirmPanel;

        void Start(){
           _oConfirmPanel = null;
    }

    /// <summary>
    /// Reuses an existing panel, so repeated Escape presses do not stack new panels.
    /// </summary>
    private void _setPanel() {
        if(_oConfirmPanel != null){
         return;
        }

        if(CMain.s_bOrientationPortrait){
            _oConfirmPanel = Instantiate(Resources.Load("prefab/ConfirmPanel")) as GameObject;
        }else {
            _oConfirmPanel = Instantiate(Resources.Load("prefab/ConfirmPanelLandscape")) as GameObject;
        }
    }

    private void _setExit() {
        // The exit message is the default text that CConfirmPanel sets in Awake.
        _oConfirmPanel.GetComponent<CConfirmPanel>().setConfirmBut(_onConfirmExit);
        _oConfirmPanel.GetComponent<CConfirmPanel>().setNegateBut(_onNegateExit);
        CWebView.s_oWebViewObject.SetVisibility(false);
    }

    private void _setBack() {
        _oConfirmPanel.GetComponent<CConfirmPanel>().setExplText(CLang.TEXT_MSG_BACK_HOME);
        _oConfirmPanel.GetComponent<CConfirmPanel>().setConfirmBut(_onConfirmBack);
        _oConfirmPanel.GetComponent<CConfirmPanel>().setNegateBut(_onNegateExit);
        CWebView.s_oWebViewObject.SetVisibility(false);
    }

    private void _onConfirmBack(params object[] aParam) {
        // Destroys the panel directly after going home, then shows the web view again.
        CInterface.s_oInterface.onHome(null);
        Destroy(_oConfirmPanel);
        _oConfirmPanel = null;
        CWebView.s_oWebViewObject.SetVisibility(true);
    }

    private void _onConfirmExit(params object[] aParam) {
        Application.Quit();
    }

    /// <summary>
    /// Only the reference is cleared here; CConfirmPanel destroys itself after calling this
    /// callback.
    /// </summary>
    private void _onNegateExit(params object[] aParam) {
        CWebView.s_oWebViewObject.SetVisibility(true);
        _oConfirmPanel = null;
    }

        void Update(){
           if(Input.GetKeyDown(KeyCode.Escape)){
                // In other states no panel is created.
                switch(CMain.s_oMain.getState()){
                    case STATE_GAME_LIST: 
                    _setPanel();
                    _setExit();
                    break;
                    case STATE_GAME_MENU:
                      _setPanel();
                      _setBack();
                     break;
                }

           }

   }

   /// <summary>
   /// Unity passes true when the app gains focus, so losing focus sends the pause call and
   /// regaining it sends resume.
   /// </summary>
   void OnApplicationFocus(bool pauseStatus) {
        // The Unity object's bool conversion is false when the reference is null or destroyed.
        if (CWebView.s_oWebViewObject){
            if(!pauseStatus){
             CWebView.s_oWebViewObject.EvaluateJS("unityToGamePause()");
            } else {
             CWebView.s_oWebViewObject.EvaluateJS("unityToGameResume()");
            }
        }
    }

}
