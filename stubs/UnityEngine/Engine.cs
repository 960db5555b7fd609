// Stand-in for the Unity engine (it can't run here): the screen, the application, input, time,
// logging, file:// addresses read as WWW, and Resources loaded from the folder the host names.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, LandscapeRight = 4, Landscape = LandscapeLeft }

    public enum SystemLanguage { English, French, German, Italian, Portuguese, Spanish, Unknown }

    public enum KeyCode { None, Escape }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Setting the orientation takes effect at once; in landscape the width is the longer side.
    /// </summary>
    public static class Screen
    {
        internal static int s_iWidth;
        internal static int s_iHeight;
        internal static ScreenOrientation s_eOrientation;

        public static float dpi { get; internal set; }

        public static ScreenOrientation orientation
        {
            get { return s_eOrientation; }
            set
            {
                s_eOrientation = value;
                Debug.Log("Screen.orientation: " + value);
            }
        }

        public static int width
        {
            get { return s_eOrientation == ScreenOrientation.Portrait ? Math.Min(s_iWidth, s_iHeight) : Math.Max(s_iWidth, s_iHeight); }
        }

        public static int height
        {
            get { return s_eOrientation == ScreenOrientation.Portrait ? Math.Max(s_iWidth, s_iHeight) : Math.Min(s_iWidth, s_iHeight); }
        }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get; internal set; }

        public static string persistentDataPath { get; internal set; }

        /// <summary>
        /// The machine's language, from its user interface culture.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage eLanguage;
                string szName = CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;
                return Enum.TryParse(szName, out eLanguage) ? eLanguage : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Player.HasQuit = true;
        }

        /// <summary>
        /// There is no browser here, so the address is printed.
        /// </summary>
        public static void OpenURL(string szUrl)
        {
            Debug.Log("Application.OpenURL: " + szUrl);
        }
    }

    public static class Debug
    {
        public static void Log(object oMessage)
        {
            string szLine = Convert.ToString(oMessage, CultureInfo.InvariantCulture);
            Player.Log.Add(szLine);
            Console.WriteLine(szLine);
        }
    }

    /// <summary>
    /// Each frame is a fixed step of simulated time.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60; } }

        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_aKeysDown = new HashSet<KeyCode>();
        internal static bool s_bMouseDown;
        internal static bool s_bMouseUp;

        public static bool GetKeyDown(KeyCode eKey)
        {
            return s_aKeysDown.Contains(eKey);
        }

        public static bool GetMouseButtonDown(int iButton)
        {
            return iButton == 0 && s_bMouseDown;
        }

        public static bool GetMouseButtonUp(int iButton)
        {
            return iButton == 0 && s_bMouseUp;
        }
    }

    /// <summary>
    /// Reads a file:// address at once. An address without a scheme fails, as on the engine, and
    /// gives no bytes.
    /// </summary>
    public class WWW : IDisposable
    {
        public WWW(string szUrl)
        {
            Debug.Log("WWW: " + szUrl);
            bytes = szUrl.StartsWith("file://") ? File.ReadAllBytes(new Uri(szUrl).LocalPath) : new byte[0];
        }

        public void Dispose()
        {
            Debug.Log("WWW.Dispose");
        }

        public byte[] bytes { get; private set; }

        public bool isDone { get { return true; } }

        public float progress { get { return 1; } }
    }

    public class WaitForSeconds
    {
        internal float _fUntil;

        public WaitForSeconds(float fSeconds)
        {
            _fUntil = Time.time + fSeconds;
        }
    }

    /// <summary>
    /// Loads from the host's Resources folder, ignoring extensions. A .prefab comes back as a
    /// template outside the scene, a .png as a Sprite of its pixel size / 100 in units, any other
    /// file as the type asked, named after the file.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string szPath)
        {
            return Load(szPath, typeof(Object));
        }

        public static Object Load(string szPath, Type oType)
        {
            string szDir = Path.Combine(Player.s_szResources, Path.GetDirectoryName(szPath));
            string szFile = !Directory.Exists(szDir) ? null : Directory.GetFiles(szDir)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(szPath));
            if (szFile == null)
            {
                return null;
            }
            string szName = Path.GetFileNameWithoutExtension(szFile);
            switch (Path.GetExtension(szFile))
            {
                case ".prefab":
                    return new GameObject(szName, false) { _aPrefabLines = File.ReadAllLines(szFile) };
                case ".png":
                    byte[] aHeader = File.ReadAllBytes(szFile);
                    Vector3 vSize = new Vector3(BinaryPrimitives.ReadInt32BigEndian(aHeader.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(aHeader.AsSpan(20))) * 0.01f;
                    return new Sprite { name = szName, bounds = new Bounds { size = vSize } };
                default:
                    Object oAsset = (Object)Activator.CreateInstance(oType, true);
                    oAsset.name = szName;
                    return oAsset;
            }
        }
    }
}
