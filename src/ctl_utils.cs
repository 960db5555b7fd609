using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen measures and text styling.
/// </summary>
public static class ctl_utils {

    public static float DeviceDiagonalSizeInInches() {
        float fDiagonal = (float)Math.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
        return fDiagonal / Screen.dpi;
    }

    public static float DpToPixel(float fDp) {
        return fDp * Screen.dpi / 160;
    }

    /// <summary>
    /// Colours are RRGGBBAA hex, e.g. "FFFF00FF" for opaque yellow. The text needs an Outline.
    /// </summary>
    public static void setTextProps(Text oText, string szFont, string szTextColor, string szOutlineColor) {
        oText.font = Resources.Load(szFont, typeof(Font)) as Font;
        oText.color = _hexToColor(szTextColor);
        oText.GetComponent<Outline>().effectColor = _hexToColor(szOutlineColor);
    }

    private static Color _hexToColor(string szHex) {
        uint iValue = Convert.ToUInt32(szHex, 16);
        return new Color((iValue >> 24) / 255f, ((iValue >> 16) & 255) / 255f, ((iValue >> 8) & 255) / 255f, (iValue & 255) / 255f);
    }
}
