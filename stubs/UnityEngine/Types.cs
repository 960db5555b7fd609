// Stand-in for the Unity engine (it can't run here): values, assets and components, the engine's
// local achievements (Social), UI text, and the Android bridge, which throws off Android.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float fX, float fY)
        {
            x = fX;
            y = fY;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float fX, float fY, float fZ = 0)
        {
            x = fX;
            y = fY;
            z = fZ;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float f)
        {
            return new Vector3(a.x * f, a.y * f, a.z * f);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float fR, float fG, float fB, float fA)
        {
            r = fR;
            g = fG;
            b = fB;
            a = fA;
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; internal set; }
    }

    public class Shader : Object
    {
        public static Shader Find(string szName)
        {
            // Any name gives a new Shader here, unlike Unity, which returns null for a shader it
            // cannot find.
            return new Shader { name = szName };
        }
    }

    public class Material : Object
    {
        private Material()
        {
        }

        public Material(Shader oShader)
        {
            name = oShader.name;
        }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log("AudioSource.Play: " + (clip == null ? "nothing" : clip.name));
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public Material material = new Material(Shader.Find("Sprites/Default"));

        /// <summary>
        /// The sprite's size times the object's scale.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                // Only size is filled, and only the object's own local scale is applied; Unity's
                // renderer bounds are in world space, with the parents' scale and a center.
                Vector3 vSize = sprite == null ? Vector3.zero : sprite.bounds.size;
                Vector3 vScale = transform.localScale;
                return new Bounds { size = new Vector3(vSize.x * vScale.x, vSize.y * vScale.y, vSize.z * vScale.z) };
            }
        }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size;
    }

    /// <summary>
    /// The engine's local achievements: what is reported is kept, with its time.
    /// </summary>
    public static class Social
    {
        private class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed { get { return percentCompleted >= 100; } }
            public DateTime lastReportedDate { get; set; }
        }

        internal static Dictionary<string, IAchievement> s_aAchievements = new Dictionary<string, IAchievement>();

        public static void ReportProgress(string szID, double fProgress, Action<bool> cbCompleted)
        {
            Debug.Log("Social.ReportProgress: " + szID + " " + fProgress);
            s_aAchievements[szID] = new Achievement { id = szID, percentCompleted = fProgress, lastReportedDate = DateTime.Now };
            cbCompleted(true);
        }

        /// <summary>
        /// Answers on the next frame, as the Play Games platform behind it does over the network.
        /// </summary>
        public static void LoadAchievements(Action<IAchievement[]> cbCompleted)
        {
            Player.s_aAnswers.Add(() => cbCompleted(s_aAchievements.Values.ToArray()));
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social.ShowAchievementsUI: " + string.Join(", ", s_aAchievements.Values.Select(a => a.id + " " + a.percentCompleted)));
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string szClass)
        {
            throw new NotSupportedException("There is no Java virtual machine off Android.");
        }

        public T Call<T>(string szMethod, params object[] aArgs)
        {
            throw new NotSupportedException();
        }

        public void Call(string szMethod, params object[] aArgs)
        {
            throw new NotSupportedException();
        }

        public T GetStatic<T>(string szField)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string szClass) : base(szClass)
        {
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
        DateTime lastReportedDate { get; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Font font;
        public Color color;
    }

    public class Outline : Component
    {
        public Color effectColor;
    }
}
