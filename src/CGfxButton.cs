/*
 * Turns a sprite into a clickable button with optional press-shrink feedback, sprite swapping
 * between two states, a greyed-out disabled look and two kinds of scale-pulse animation. Awake
 * records the rest scale in _vScale, and every later scale change either targets it or is computed
 * from it. Callers register callbacks by event slot through addEventListener. Unity's mouse
 * callbacks then fire slot 0 on press, slot 1 on release and slot 3 on pointer exit, each with the
 * shared _aParam array. Update drives the periodic pulse while setPulse is active.
 */
using System;
using UnityEngine;

public class CGfxButton : MonoBehaviour
{   
    /// <summary>
    /// Because of params, every callback receives a single object array, which is always the
    /// button's shared _aParam.
    /// </summary>
    public delegate void ActionWithParam(params object[] aParam);
    /// <summary>
    /// There are six slots indexed by event number; an unset slot is null and is skipped when its
    /// event fires.
    /// </summary>
    private CGfxButton.ActionWithParam[] _aCbCompleted = new ActionWithParam[6];
    
    /// <summary>
    /// When false, press and release leave the scale alone, but OnMouseExit still restores _vScale.
    /// </summary>
    [HideInInspector]
    public bool _bScale = true;
    [HideInInspector]
    public bool _bState = true;
    
    [HideInInspector]
    private Vector3 _vScale;
    [HideInInspector]
    private bool _bAnimPulse;
    [HideInInspector]
    private float _fTimeElaps;

    public UnityEngine.Sprite _oButState0;
    public UnityEngine.Sprite _oButState1;
    /// <summary>
    /// One argument array shared by every registered callback; the last non-empty registration
    /// wins.
    /// </summary>
    public object[] _aParam;

    void Awake()
    {
        _bScale = true;
        _bState = true;
        _bAnimPulse = false;
        _fTimeElaps = 0;
        // This copies the scale only once, so later changes to the transform's scale are not
        // picked up as the rest scale.
        _vScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
    }

    public void enableScale(bool bVal)
    {
        _bScale = bVal;
    }

    public void enable(bool bVal)            
    {
        // Reading .material yields the renderer's own instance, so it is destroyed before a fresh
        // one is assigned instead of leaving one behind on each toggle.
        Destroy(this.gameObject.GetComponent<SpriteRenderer>().material);
        if (bVal)
        {
            this.gameObject.GetComponent<SpriteRenderer>().material = new Material(Shader.Find("Sprites/Default"));
        } else {
            // The disabled look uses a copy of a material loaded from Resources, so the asset
            // itself is never modified.
            this.gameObject.GetComponent<SpriteRenderer>().material = UnityEngine.Object.Instantiate(Resources.Load("shaders/saturation", typeof(Material))) as Material;
        }

        // With the collider off, Unity stops sending mouse events, so a disabled button ignores
        // clicks.
        this.gameObject.GetComponent<BoxCollider2D>().enabled = bVal;  
    }

    /// <summary>
    /// iEvent must be 0 to 5, or an IndexOutOfRangeException is thrown; registering with no extra
    /// arguments keeps the previously stored _aParam.
    /// </summary>
    public void addEventListener(int iEvent, CGfxButton.ActionWithParam cbCompleted, params object[] aParam)
    {
        _aCbCompleted[iEvent] = cbCompleted;
        if (aParam.Length > 0)
        {
            _aParam = aParam;
        }
    }

    /// <summary>
    /// Both state sprites are set to copies of the same asset, so changeState shows identical
    /// images until they are reassigned.
    /// </summary>
    public void changeSprite(string szPath)
    {
        _oButState0 = UnityEngine.Object.Instantiate(Resources.Load(szPath, typeof(UnityEngine.Sprite))) as UnityEngine.Sprite;
        _oButState1 = UnityEngine.Object.Instantiate(Resources.Load(szPath, typeof(UnityEngine.Sprite))) as UnityEngine.Sprite;
        this.gameObject.GetComponent<SpriteRenderer>().sprite = _oButState0;
    }

    public void changeState(bool bVal)
    {
        _bState = bVal;
        if (_bState)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = _oButState0;
        } else {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = _oButState1;
        }
    }

    /// <summary>
    /// Shrinks to 90% over 0.85 s, then grows back over 0.65 s; its oncomplete calls this method
    /// again, so the cycle repeats every 1.5 s, and neither stopPulse nor _bAnimPulse halts it.
    /// </summary>
    public void pulseAnimation() {
	    iTween.ScaleTo(this.gameObject, iTween.Hash(
            "scale", new Vector3(_vScale.x*0.9f, _vScale.y*0.9f, _vScale.z*0.9f), 
		    "time", 0.85f,
            "easetype", "easeOutQuad"));

	    iTween.ScaleTo(this.gameObject, iTween.Hash("scale", _vScale, 
            "delay", 0.85f, 
            "time", 0.65f,
		    "easetype", "easeOutQuad",
            "oncompletetarget", this.gameObject, 
            "oncomplete", "pulseAnimation"));
    }  

    public void setPulse()
    {
        _bAnimPulse = true;  
    }

    public void stopPulse()
    {
        _bAnimPulse = false;
    }
	
	/// <summary>
	/// Four chained tweens with delays of 0, 0.2, 0.4 and 0.6 s. From a rest scale of (1,1) they go
	/// 1.1, 1.05, 1.15, then back to 1 with a slow cubic ease, 1.2 s in all; z is forced to 1.
	/// </summary>
	public void _pulse() {
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(_vScale.x+0.1f, _vScale.y+0.1f,1), "time", 0.2f));
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(_vScale.x+0.05f, _vScale.y+0.05f,1), "time", 0.2f, "delay", 0.2f));
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(_vScale.x+0.15f, _vScale.y+0.15f,1), "time", 0.2f, "delay", 0.4f));
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(_vScale.x, _vScale.y,1), "time", 0.6f, "delay", 0.6f,"easetype", "easeInCubic"));
	}

    void OnMouseOver()
    {   
        // OnMouseOver runs every frame while the pointer is over the collider, but
        // GetMouseButtonDown is true only on the press frame, so this block runs once per click.
        if (Input.GetMouseButtonDown(0))
        {
            if (_bScale)
            {
                this.gameObject.transform.localScale = new Vector3(_vScale.x*0.9f, _vScale.y*0.9f, _vScale.z);
            }

            if (_aCbCompleted[0] != null)
            {
                _aCbCompleted[0](_aParam);  
            }

            // The sound dictionary must hold this key, or the lookup throws before the press
            // completes.
            CSoundManager.s_aSounds["press_button"].Play();
        }

        // The release is seen only if the pointer is still over the button; otherwise OnMouseExit
        // restores the scale.
        if (Input.GetMouseButtonUp(0))
        {
            if (_bScale)
            {
                this.gameObject.transform.localScale = _vScale;
            }

            if (_aCbCompleted[1] != null)
            {
                _aCbCompleted[1](_aParam);
            }
        }
    }

    void OnMouseExit()
    {
        this.gameObject.transform.localScale = _vScale;
        if (_aCbCompleted[3] != null)
        {
            _aCbCompleted[3](_aParam);
        }
    }

    void Update()
    {
        if (_bAnimPulse)
        {
            // Converts seconds to milliseconds. At 60 fps each frame adds about 16.7, so a pulse
            // fires roughly every 181 frames; any overshoot past 3000 is discarded by the reset.
            _fTimeElaps += Time.deltaTime*1000;
            if (_fTimeElaps > 3000)
            {
                _fTimeElaps = 0;
                _pulse();
            }
        }
    }
}
