/*
 * A modal yes/no dialog. Awake renames the object, finds its child parts, sets the title and
 * default exit message, and hooks both buttons to private handlers that forward to callbacks given
 * through setConfirmBut and setNegateBut. startScene fades the black screen's alpha from 0 to 0.7
 * and slides the panel up. exitScene reverses both and destroys the object when the slide
 * finishes. The negate button runs its callback and then destroys the panel, while confirm only
 * runs its callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class CConfirmPanel : MonoBehaviour {
    
    /// <summary>
    /// Event code passed to CGfxButton.addEventListener for a button release.
    /// </summary>
    private const int ON_MOUSE_UP = 1;

    public delegate void ActionWithParam(params object[] aParam);
    private ActionWithParam _oCbConfirm;
    private ActionWithParam _oCbNegate;
    
    private Transform _oNegateBut;
    private Transform _oConfirmBut;
    
    private Transform _oGeneralPanel;
    
    private GameObject _oBlackScreen;
    private GameObject _oBlockPanel;
    
    private Text _oTitle;
    private Text _oExpl;
    private Vector3 _pGeneralPanelPos;

   void Awake(){
     this.name = "ConfirmPanel";
    _oGeneralPanel = this.transform.Find("general_panel");
    // Off-screen start position: it keeps the panel's x and z and uses y = -2.
    _pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x,-2,_oGeneralPanel.localPosition.z);
    _oBlackScreen = transform.Find("blackscreen").gameObject;
    _oBlockPanel = transform.Find("blockpanel").gameObject;

    
    _oTitle = _oGeneralPanel.Find("text_title").Find("Text").GetComponent<Text>();
    _oTitle.text = CLang.TEXT_WARNING;    
    ctl_utils.setTextProps(_oTitle, "fonts/blackplotan-webfont", "FFFF00FF", "FF6C00FF");
     
    _oExpl = _oGeneralPanel.Find("text_expl").Find("Text").GetComponent<Text>();
    _oExpl.text = CLang.TEXT_MSG_EXIT_FROM_GAME;     
    ctl_utils.setTextProps(_oExpl, "fonts/blackplotan-webfont", "FFFF00FF", "FF6C00FF");
    
    _oNegateBut = _oGeneralPanel.Find("but_negate");
    _oNegateBut.GetComponent<CGfxButton>().addEventListener(ON_MOUSE_UP, _onNegate);

    _oConfirmBut = _oGeneralPanel.Find("but_confirm");
    _oConfirmBut.GetComponent<CGfxButton>().addEventListener(ON_MOUSE_UP, _onConfirm);
    
    // Both callbacks are null until set.
    _oCbConfirm = null;
    _oCbNegate = null;
   }
   
   public void unload()
    {
        Destroy(this.gameObject);
    }
    
    public void startScene() {
         // Disabled so the buttons can receive input; exitScene and _onNegate re-enable it to
         // block input.
         _oBlockPanel.SetActive(false);
           _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
           // iTween calls _fadeUpdate by name with the interpolated value on each update.
           iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate") );
            _oGeneralPanel.localPosition = _pGeneralPanelPos;
            // Slides from y = -2 to local y = 9.6 over 0.5 seconds.
            iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y",9.6f, "time", 0.5f, "islocal",true, "easetype", "easeInQuart"));
    
    }
    
    public void exitScene() {
           _oBlockPanel.SetActive(true);
           iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate") );
           // The oncomplete "unload" runs on this object and destroys it once the slide back
           // finishes.
           iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", this.gameObject));

     
   }

   private void _fadeUpdate(float fValue) {
    _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1,1,1,fValue);
   }
   
   private void _onNegate(params object[] aParam) {
        // Input is blocked before the callback runs and the panel is destroyed.
        _oBlockPanel.SetActive(true);
        if(_oCbNegate != null){
         _oCbNegate();
        }
        unload();
   }
   
   private void _onConfirm(params object[] aParam) {
    // Needs setConfirmBut to have been called beforehand.
    _oCbConfirm();
   }
   
   public void setExplText(string szText) {
    _oExpl.text = szText;
   }
   
   public void setConfirmBut(ActionWithParam cbCompleted) {
    _oCbConfirm = cbCompleted;
   }
   
   public void setNegateBut(ActionWithParam cbCompleted) {
    _oCbNegate = cbCompleted;
   }

}
