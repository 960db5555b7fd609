// Replacement for the iTween tweening library, written from what the app calls: MoveTo, ScaleTo and
// ValueTo. Each tween is a component on the tweened object, advanced by the player loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private string _szKind;
    private Hashtable _aArgs;
    private float _fElapsed;
    private bool _bRunning;
    private Vector3 _vFrom;
    private Vector3 _vTo;

    public static Hashtable Hash(params object[] aArgs)
    {
        Hashtable aHash = new Hashtable();
        for (int i = 0; i + 1 < aArgs.Length; i += 2)
        {
            aHash[aArgs[i]] = aArgs[i + 1];
        }
        return aHash;
    }

    /// <summary>
    /// Moves to "position", or along y alone to "y", in local space.
    /// </summary>
    public static void MoveTo(GameObject oTarget, Hashtable aArgs)
    {
        add(oTarget, "move", aArgs);
    }

    public static void ScaleTo(GameObject oTarget, Hashtable aArgs)
    {
        add(oTarget, "scale", aArgs);
    }

    /// <summary>
    /// Sends each value from "from" to "to" to the tweened object's "onupdate" method.
    /// </summary>
    public static void ValueTo(GameObject oTarget, Hashtable aArgs)
    {
        add(oTarget, "value", aArgs);
    }

    private static void add(GameObject oTarget, string szKind, Hashtable aArgs)
    {
        iTween oTween = oTarget.AddComponent<iTween>();
        oTween._szKind = szKind;
        oTween._aArgs = aArgs;
    }

    private float number(string szKey, float fDefault)
    {
        return _aArgs.ContainsKey(szKey) ? Convert.ToSingle(_aArgs[szKey]) : fDefault;
    }

    /// <summary>
    /// A tween that starts stops the running ones of its kind on the same object.
    /// </summary>
    private void begin()
    {
        _bRunning = true;
        foreach (iTween oOther in gameObject.GetComponents<iTween>())
        {
            if (oOther != this && oOther._bRunning && oOther._szKind == _szKind)
            {
                oOther.enabled = false;
                Destroy(oOther);
            }
        }
        switch (_szKind)
        {
            case "move":
                _vFrom = transform.localPosition;
                _vTo = _aArgs.ContainsKey("position") ? (Vector3)_aArgs["position"] : new Vector3(_vFrom.x, number("y", 0), _vFrom.z);
                break;
            case "scale":
                _vFrom = transform.localScale;
                _vTo = (Vector3)_aArgs["scale"];
                break;
            default:
                _vFrom = new Vector3(number("from", 0), 0);
                _vTo = new Vector3(number("to", 0), 0);
                break;
        }
    }

    private float ease(float t)
    {
        // Only these four names ease. Any other or missing easetype runs linearly in this stub,
        // whereas iTween's default is easeOutExpo.
        switch (_aArgs["easetype"] as string)
        {
            case "easeInQuart":
                return t * t * t * t;
            case "easeInBack":
                return 2.70158f * t * t * t - 1.70158f * t * t;
            case "easeOutQuad":
                return 1 - (1 - t) * (1 - t);
            case "easeInCubic":
                return t * t * t;
            default:
                return t;
        }
    }

    void Update()
    {
        float fDelay = number("delay", 0);
        float fTime = number("time", 1);
        _fElapsed += Time.deltaTime;
        if (_fElapsed < fDelay)
        {
            return;
        }
        if (!_bRunning)
        {
            begin();
        }
        float t = fTime <= 0 ? 1 : Math.Min(1, (_fElapsed - fDelay) / fTime);
        Vector3 vNow = _vFrom + (_vTo - _vFrom) * ease(t);
        switch (_szKind)
        {
            case "move":
                transform.localPosition = vNow;
                break;
            case "scale":
                transform.localScale = vNow;
                break;
            default:
                // The value goes only to the tweened object. This stub ignores an "onupdatetarget"
                // argument, which iTween honours.
                gameObject.SendMessage((string)_aArgs["onupdate"], vNow.x);
                break;
        }
        if (t >= 1)
        {
            Destroy(this);
            if (_aArgs.ContainsKey("oncomplete"))
            {
                GameObject oTarget = _aArgs["oncompletetarget"] as GameObject ?? gameObject;
                // The method is called with no argument. This stub ignores "oncompleteparams",
                // which iTween passes along.
                oTarget.SendMessage((string)_aArgs["oncomplete"]);
            }
        }
    }
}
