using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps each game's save data apart, a file per game and key under Application.persistentDataPath.
/// </summary>
public static class gameStateManager {

    private static string _getPath(string szKey) {
        return Path.Combine(Application.persistentDataPath, "savedata", communicatorManager.s_szCurGameName, szKey);
    }

    public static void saveGame(string szKey, string szData, Action<string> cbCompleted) {
        string szPath = _getPath(szKey);
        Directory.CreateDirectory(Path.GetDirectoryName(szPath));
        File.WriteAllText(szPath, szData);
        if (cbCompleted != null) {
            cbCompleted(szData);
        }
    }

    /// <summary>
    /// Returns the text saved, or "null" where nothing is, since the caller splices it into script.
    /// </summary>
    public static string loadGame(string szKey, Action<string> cbCompleted) {
        string szPath = _getPath(szKey);
        string szData = File.Exists(szPath) ? File.ReadAllText(szPath) : "null";
        if (cbCompleted != null) {
            cbCompleted(szData);
        }
        return szData;
    }
}
