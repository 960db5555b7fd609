// Replacement for the BetterStreamingAssets library, written from what the app calls: it lists the
// files under Application.streamingAssetsPath.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class BetterStreamingAssets
{
    private static string s_szRoot;

    public static void Initialize()
    {
        s_szRoot = Application.streamingAssetsPath;
    }

    /// <summary>
    /// The paths are relative to the streaming assets folder, sorted.
    /// </summary>
    public static string[] GetFiles(string szPath, string szPattern, SearchOption eOption)
    {
        return Directory.GetFiles(Path.Combine(s_szRoot, szPath.TrimStart('/')), szPattern, eOption)
            .Select(f => Path.GetRelativePath(s_szRoot, f)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
    }
}
