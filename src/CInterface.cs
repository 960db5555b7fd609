/*
 * Builds and lays out the on-screen top bar. It has two fixed child buttons, Home and Config, and
 * five dynamic buttons created at runtime from sprites. Dynamic buttons start hidden at a shared
 * parking position, vDynButStartPos. insertButton and hideButton flip their shown flag, enable or
 * disable them, and call reorderButton, which tweens the shown ones into a row. setPortrait and
 * setLandscape recompute the positions and anchors for each orientation. The click handlers mostly
 * forward to JavaScript in the web view. Start must run first, because it creates the dictionaries
 * and finds the child buttons that every other method uses.
 */
using System;
using UnityEngine;
using Assets.Base.Scripts;
using System.Collections.Generic;

public class CInterface : MonoBehaviour {

    /// <summary>
    /// Static handle to the live instance, set in Start.
    /// </summary>
    public static CInterface s_oInterface = null;

    [HideInInspector]
    private Transform _oHomeBut;
    [HideInInspector]
    private Transform _oConfigBut;

    public const string BUT_EXIT = "but_exit";
    public const string BUT_HELP = "but_help_icon";
    public const string BUT_RESTART = "but_restart";
    public const string BUT_GAMECONFIG = "but_config";
    public const string BUT_PAUSE = "but_pause";

    /// <summary>
    /// Dynamic button objects keyed by sprite name; the same keys are used in _aDynamicButShown.
    /// </summary>
    private Dictionary<string, GameObject> _aDynamicBut;
    /// <summary>
    /// True for buttons currently shown in the row; false means parked and disabled.
    /// </summary>
    private Dictionary<string, bool> _aDynamicButShown;

    /// <summary>
    /// Parking spot for hidden dynamic buttons; reorderButton also takes the row's fixed axis from
    /// it.
    /// </summary>
    Vector3 vDynButStartPos;
    Vector3 vHomePos;
    Vector3 vConfigPos;
    Vector3 vExitPos;
    Vector3 vAudioPos;

    private Transform _oPanel;


	// Use this for initialization
	void Start () {
		
        s_oInterface = this.gameObject.GetComponent<CInterface>();

        _aDynamicBut = new Dictionary<string, GameObject>();
        _aDynamicButShown = new Dictionary<string, bool>();

        // Must be set before the createDynamicButton calls below, since each new button is placed
        // here.
        vDynButStartPos = new Vector3(7f,8.6f,-0.01f);

        vHomePos = new Vector3(-4.4f,vDynButStartPos.y,vDynButStartPos.z);
        vConfigPos = new Vector3(-2.63f,vDynButStartPos.y,vDynButStartPos.z);
        vExitPos = new Vector3(4.4f,vDynButStartPos.y,vDynButStartPos.z);
        vAudioPos = new Vector3(2.63f,vDynButStartPos.y,vDynButStartPos.z);

        _oHomeBut = this.transform.Find("Home");
        // Slot 1 is the release event in CGfxButton, so navigation happens when the mouse button
        // is let go over Home.
        _oHomeBut.GetComponent<CGfxButton>().addEventListener(1, onHome);
        screen_manager.anchorElement(_oHomeBut, TextAnchor.UpperLeft);

        _oConfigBut = this.transform.Find("Config");
        _oConfigBut.GetComponent<CGfxButton>().addEventListener(1, _onConfig);
        screen_manager.anchorElement(_oConfigBut, TextAnchor.UpperLeft);

        createDynamicButton(BUT_EXIT, _onExit);
        createDynamicButton(BUT_HELP, _onHelp);
        createDynamicButton(BUT_RESTART, _onRestart);
        createDynamicButton(BUT_GAMECONFIG,_onGameConfig);
        createDynamicButton(BUT_PAUSE,_onPause);

        screen_manager.setPortrait();
	}

    /// <summary>
    /// Landscape swaps the axes: the bar runs along y at x = -8.6, mirroring the portrait
    /// coordinates. Only hidden dynamic buttons are re-parked here; shown ones keep their place
    /// until reorderButton moves them. All five keys must already exist, or the dictionary lookups
    /// throw.
    /// </summary>
    public void setLandscape()
    {        
        vDynButStartPos = new Vector3(-8.6f,8.6f,-0.01f);

        vHomePos = new Vector3(vDynButStartPos.x,-4.4f,vDynButStartPos.z);
        vConfigPos = new Vector3(vDynButStartPos.x,-2.63f,vDynButStartPos.z);
        vExitPos = new Vector3(vDynButStartPos.x,4.4f,vDynButStartPos.z);
        vAudioPos = new Vector3(vDynButStartPos.x,2.63f,vDynButStartPos.z);

        _oHomeBut.localPosition = vHomePos;        
        screen_manager.anchorElement(_oHomeBut, TextAnchor.LowerRight);

        _oConfigBut.localPosition = vConfigPos;
        screen_manager.anchorElement(_oConfigBut, TextAnchor.LowerRight);

        if (!_aDynamicButShown[BUT_EXIT])
        {
            _aDynamicBut[BUT_EXIT].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_EXIT].transform, TextAnchor.UpperRight);
        }

        if (!_aDynamicButShown[BUT_HELP])
        {
            _aDynamicBut[BUT_HELP].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_HELP].transform, TextAnchor.UpperRight);
        }


        if (!_aDynamicButShown[BUT_RESTART])
        {
            _aDynamicBut[BUT_RESTART].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_RESTART].transform, TextAnchor.UpperRight);
        }

        if (!_aDynamicButShown[BUT_GAMECONFIG])
        {
            _aDynamicBut[BUT_GAMECONFIG].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_GAMECONFIG].transform, TextAnchor.UpperRight);
        }

        if (!_aDynamicButShown[BUT_PAUSE])
        {
            _aDynamicBut[BUT_PAUSE].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_PAUSE].transform, TextAnchor.UpperRight);
        }
     }

     /// <summary>
     /// Restores the portrait layout with the same values Start uses: the bar runs along x at y =
     /// 8.6, and Home and Config are anchored upper-left.
     /// </summary>
     public void setPortrait()
     {
        vDynButStartPos = new Vector3(7f,8.6f,-0.01f);

        vHomePos = new Vector3(-4.4f,vDynButStartPos.y,vDynButStartPos.z);
        vConfigPos = new Vector3(-2.63f,vDynButStartPos.y,vDynButStartPos.z);
        vExitPos = new Vector3(4.4f,vDynButStartPos.y,vDynButStartPos.z);
        vAudioPos = new Vector3(2.63f,vDynButStartPos.y,vDynButStartPos.z);

        _oHomeBut.localPosition = vHomePos;        
        screen_manager.anchorElement(_oHomeBut, TextAnchor.UpperLeft);

        _oConfigBut.localPosition = vConfigPos;
        screen_manager.anchorElement(_oConfigBut, TextAnchor.UpperLeft);

        if (!_aDynamicButShown[BUT_EXIT])
        {
            _aDynamicBut[BUT_EXIT].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_EXIT].transform, TextAnchor.UpperRight);
        }

        if (!_aDynamicButShown[BUT_HELP])
        {
            _aDynamicBut[BUT_HELP].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_HELP].transform, TextAnchor.UpperRight);
        }
        

        if (!_aDynamicButShown[BUT_RESTART])
        {
            _aDynamicBut[BUT_RESTART].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_RESTART].transform, TextAnchor.UpperRight);
        }

        if (!_aDynamicButShown[BUT_GAMECONFIG])
        {
            _aDynamicBut[BUT_GAMECONFIG].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_GAMECONFIG].transform, TextAnchor.UpperRight);
        }

        if (!_aDynamicButShown[BUT_PAUSE])
        {
            _aDynamicBut[BUT_PAUSE].transform.localPosition = vDynButStartPos;
            screen_manager.anchorElement(_aDynamicBut[BUT_PAUSE].transform, TextAnchor.UpperRight);
        }
    }

    /// <summary>
    /// Returns to the initial state. Each hideButton call re-runs reorderButton, and after the last
    /// one no button is left in the row.
    /// </summary>
    public void resetInterface()
    {
        setPortrait();
        hideButton(BUT_EXIT);
        hideButton(BUT_HELP);
        hideButton(BUT_RESTART);
        hideButton(BUT_GAMECONFIG);
        hideButton(BUT_PAUSE);
    }

    public void checkButPos()
    {
        if (_oHomeBut != null)
        {
            Debug.Log (_oHomeBut.localPosition);
        }

        if (_oConfigBut != null)
        {
            Debug.Log (_oConfigBut.localPosition);
        }        
    }

    /// <summary>
    /// Walks the buttons in the dictionary's enumeration order and gives each shown one a slot
    /// index. The position is 4.4 - (width/2 + 1) * index, using that button's own sprite width.
    /// With 2-unit-wide sprites this gives 4.4, 2.4 and 0.4. It is applied along x in portrait and
    /// along y in landscape, and tweened in local space over 0.65 s.
    /// </summary>
    public void reorderButton()
    {
        int iCont = 0;

        foreach(var pair in _aDynamicButShown)
        {
            if (pair.Value == true)
            {
                UnityEngine.Vector2 size = _aDynamicBut[pair.Key].GetComponent<SpriteRenderer>().bounds.size;
                Vector3 v;
                
                // The choice of axis comes from CMain's flag, not from which of setPortrait or
                // setLandscape ran last.
                if (CMain.s_bOrientationPortrait)
                {
                    v = new Vector3(4.4f-((size.x/2)+1)*iCont, vDynButStartPos.y, vDynButStartPos.z); 
                } else {
                    v = new Vector3(vDynButStartPos.x, 4.4f-((size.x/2)+1)*iCont, vDynButStartPos.z); 
                }
        
                iTween.MoveTo(_aDynamicBut[pair.Key], iTween.Hash("position", v, 
                    "delay", 0f, 
                    "time", 0.65f,
                    "easetype", "easeOutQuad",
                    "islocal", true));

                iCont++;
            }
        }
    }

    /// <summary>
    /// Returns early if the button is already shown, so repeated inserts do not re-enable it or
    /// restart the tweens; an unknown name throws KeyNotFoundException.
    /// </summary>
    public void insertButton(string name)
    {
        if (_aDynamicButShown[name])
        {
            return;
        }

        _aDynamicButShown[name] = true;
        _aDynamicBut[name].GetComponent<CGfxButton>().enable(true);
        reorderButton();
    }
    
    /// <summary>
    /// Unlike insertButton, this has no early return, so hiding an already hidden button still
    /// re-tweens it home and re-disables it.
    /// </summary>
    public void hideButton(string name)
    {
        iTween.MoveTo(_aDynamicBut[name], iTween.Hash("position", vDynButStartPos, "delay", 0f, "time", 0.65f,"easetype", "easeOutQuad", "islocal", true));
        _aDynamicButShown[name] = false;
        _aDynamicBut[name].GetComponent<CGfxButton>().enable(false);
        reorderButton();
    }
    
    /// <summary>
    /// Creates the button's GameObject under this transform with the sprite from Resources
    /// "sprites/" + name. The collider is sized to the sprite's bounds at creation. The callback is
    /// registered on the release slot, and the button is marked hidden.
    /// </summary>
    public void createDynamicButton(string szSprite, CGfxButton.ActionWithParam callback)
    {
        _aDynamicBut[szSprite] = new GameObject(szSprite);
        _aDynamicBut[szSprite].transform.SetParent(this.transform);
        _aDynamicBut[szSprite].AddComponent<SpriteRenderer>();
        _aDynamicBut[szSprite].GetComponent<SpriteRenderer>().sprite = Resources.Load("sprites/"+szSprite, typeof(Sprite)) as Sprite;
        
        _aDynamicBut[szSprite].AddComponent<BoxCollider2D>();
        // Bounds are read after the sprite is assigned, so the collider matches the loaded
        // sprite's size.
        _aDynamicBut[szSprite].GetComponent<BoxCollider2D>().size = _aDynamicBut[szSprite].GetComponent<SpriteRenderer>().bounds.size;

        _aDynamicBut[szSprite].transform.localPosition = vDynButStartPos;
        
        screen_manager.anchorElement(_aDynamicBut[szSprite].transform, TextAnchor.UpperRight);
        // AddComponent runs CGfxButton.Awake immediately, so its rest scale is captured at this
        // point.
        _aDynamicBut[szSprite].AddComponent<CGfxButton>();
        _aDynamicBut[szSprite].GetComponent<CGfxButton>().addEventListener(1, callback);
        _aDynamicButShown[szSprite] = false;
    }

    /// <summary>
    /// Counts how many dynamic buttons are currently shown, logging the total.
    /// </summary>
    private int getNumDynBut()
    {
        int iNum = 0;

        foreach (bool val in _aDynamicButShown.Values)
        {
            if (val)
            {
                iNum++;
            }
        }
        Debug.Log ("numdynbut:"+iNum+"");
        return iNum;
    }

    ////////////////// HANDLER CLICK BUTTONS /////////////////
    public void onHome(object[] aParam)
    {   
        Screen.orientation = ScreenOrientation.Portrait;

        CAdsManager.s_oAdsManager.restartBanner();
        resetInterface();
        CWebView.s_oWebViewObject.LoadURL("http://games.example/android-games/");
        CAdsManager.s_oAdsManager.showInterstitial(null);
        CMain.s_oMain.changeState(1);
    }

    /// <summary>
    /// Instantiates the config panel prefab for the current orientation, then hides the web view so
    /// the panel is not covered.
    /// </summary>
    private void _onConfig(object[] aParam)
    {
        GameObject oIst;
        if (CMain.s_bOrientationPortrait)
        {
            oIst = UnityEngine.Object.Instantiate(Resources.Load("prefab/MenuConfigPanel")) as GameObject;
        } else {
            oIst = UnityEngine.Object.Instantiate(Resources.Load("prefab/MenuConfigPanelLandscape")) as GameObject;
        }

        CWebView.s_oWebViewObject.SetVisibility(false);
    }

    private void _onExit(object[] aParam)
    {
        Debug.Log("ONEXIT");
        // Each of these handlers only calls a JavaScript function by name in the loaded page, so
        // that function must exist there for anything to happen.
        CWebView.s_oWebViewObject.EvaluateJS("unityToGameOnClickExit()");
    }
    private void _onHelp(object[] aParam)
    {
        Debug.Log ("ONHELP");
        CWebView.s_oWebViewObject.EvaluateJS( "unityToGameOnClickHelp()" );
    }
    private void _onRestart(object[] aParam)
    {
        CWebView.s_oWebViewObject.EvaluateJS( "unityToGameOnClickRestart()" );
    }
    private void _onGameConfig(object[] aParam)
    {
        CWebView.s_oWebViewObject.EvaluateJS( "unityToGameOnClickConfig()" );
    }
    private void _onPause(object[] aParam)
    {
        CWebView.s_oWebViewObject.EvaluateJS( "unityToGameOnClickPause()" );
    }
    //////////////////////////////////////////////////
	
}
