// Stand-in for the Unity engine (it can't run here): the scene's objects and the player loop that
// the host drives one frame at a time. Only what the app's scripts call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _bDestroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Only this conversion treats a destroyed object as gone; == and != are not overloaded
        /// here, so a destroyed object is still != null, unlike Unity, where it compares equal to
        /// null.
        /// </summary>
        public static implicit operator bool(Object oObject)
        {
            return oObject != null && !oObject._bDestroyed;
        }

        /// <summary>
        /// A prefab is built whole and awakened after; other assets are copied.
        /// </summary>
        public static Object Instantiate(Object oOriginal)
        {
            if (oOriginal == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject oPrefab = oOriginal as GameObject;
            if (oPrefab != null && oPrefab._aPrefabLines != null)
            {
                return Player.build(oPrefab._aPrefabLines);
            }
            // A GameObject with no prefab text is only shallow-copied here: it shares its
            // component list and does not join the scene, unlike Unity, which clones it into the
            // scene with its components and children.
            Object oCopy = (Object)oOriginal.MemberwiseClone();
            oCopy.name = oOriginal.name + "(Clone)";
            return oCopy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object oObject)
        {
            Player.s_aDestroyQueue.Add(oObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _aComponents = new List<Component>();
        internal string[] _aPrefabLines;
        private bool _bActive = true;

        public GameObject(string szName) : this(szName, true)
        {
        }

        internal GameObject(string szName, bool bInScene)
        {
            name = szName;
            if (bInScene)
            {
                Player.s_aObjects.Add(this);
                AddComponent<Transform>();
            }
        }

        public Transform transform { get { return (Transform)_aComponents[0]; } }

        public bool activeInHierarchy
        {
            get { return _bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool bValue)
        {
            // Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
            // scripts.
            _bActive = bValue;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T oComponent = new T();
            oComponent._oGameObject = this;
            _aComponents.Add(oComponent);
            Player.s_aComponents.Add(oComponent);
            if (Player.s_aAwakeLater != null)
            {
                Player.s_aAwakeLater.Add(oComponent);
            }
            else
            {
                // Awake runs at once here even on an inactive object, unlike Unity, which holds it
                // back until the object is activated.
                Player.send(oComponent, "Awake");
            }
            return oComponent;
        }

        public T GetComponent<T>() where T : Component
        {
            return _aComponents.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return _aComponents.OfType<T>().ToArray();
        }

        /// <summary>
        /// Reaches private methods too, as Unity's does.
        /// </summary>
        public void SendMessage(string szMethod, params object[] aArgs)
        {
            // A message that no component has does nothing here, whereas Unity by default logs an
            // error that it has no receiver.
            foreach (Component oComponent in _aComponents.ToArray())
            {
                Player.send(oComponent, szMethod, aArgs);
            }
        }

        public static GameObject Find(string szName)
        {
            return Player.s_aObjects.FirstOrDefault(o => o.name == szName && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject _oGameObject;

        public GameObject gameObject { get { return _oGameObject; } }

        public Transform transform { get { return _oGameObject.transform; } }

        public override string name
        {
            get { return _oGameObject.name; }
            set { _oGameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return _oGameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _bStarted;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _aChildren = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public void SetParent(Transform oParent)
        {
            if (parent != null)
            {
                parent._aChildren.Remove(this);
            }
            parent = oParent;
            // A null parent throws here, unlike Unity, where SetParent(null) moves the object to
            // the root.
            oParent._aChildren.Add(this);
        }

        public Transform Find(string szName)
        {
            // Only direct children with that exact name match here; Unity's Transform.Find also
            // takes a slash-separated path.
            return _aChildren.FirstOrDefault(t => t.name == szName);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: it sets the folders and the screen, runs frames, and gives
    /// the input for the next frame. All that is logged is kept in Log, a line each.
    /// </summary>
    public static class Player
    {
        internal static List<GameObject> s_aObjects = new List<GameObject>();
        internal static List<Component> s_aComponents = new List<Component>();
        internal static List<Object> s_aDestroyQueue = new List<Object>();
        internal static List<Component> s_aAwakeLater;
        private static List<KeyValuePair<Component, IEnumerator>> s_aCoroutines = new List<KeyValuePair<Component, IEnumerator>>();
        internal static List<Action> s_aAnswers = new List<Action>();
        private static Dictionary<string, MethodInfo> s_aMethods = new Dictionary<string, MethodInfo>();
        private static GameObject s_oPointer;
        private static GameObject s_oHovered;
        internal static string s_szResources;

        public static readonly List<string> Log = new List<string>();

        public static bool HasQuit { get; internal set; }

        /// <summary>
        /// Empties the scene and sets up a 1080 x 1920 phone at 420 dpi, in portrait.
        /// </summary>
        public static void Reset(string szResources, string szStreamingAssets, string szPersistentData)
        {
            s_aObjects.Clear();
            s_aComponents.Clear();
            s_aDestroyQueue.Clear();
            s_aCoroutines.Clear();
            s_aAnswers.Clear();
            s_oPointer = s_oHovered = null;
            Log.Clear();
            HasQuit = false;
            Time.time = 0;
            s_szResources = szResources;
            Application.streamingAssetsPath = szStreamingAssets;
            Application.persistentDataPath = szPersistentData;
            SetScreen(1080, 1920, 420);
            Social.s_aAchievements.Clear();
        }

        /// <summary>
        /// A phone of that size and density, held in portrait.
        /// </summary>
        public static void SetScreen(int iWidth, int iHeight, float fDpi)
        {
            Screen.s_iWidth = iWidth;
            Screen.s_iHeight = iHeight;
            Screen.dpi = fDpi;
            Screen.s_eOrientation = ScreenOrientation.Portrait;
        }

        /// <summary>
        /// Runs frames for that much simulated time, or until the app quits.
        /// </summary>
        public static void Run(float fSeconds)
        {
            float fEnd = Time.time + fSeconds;
            while (Time.time < fEnd && !HasQuit)
            {
                Frame();
            }
        }

        public static void PressKey(KeyCode eKey)
        {
            Input.s_aKeysDown.Add(eKey);
        }

        /// <summary>
        /// Presses the mouse over the named object and releases it a frame later.
        /// </summary>
        public static void Click(string szName)
        {
            s_oPointer = GameObject.Find(szName);
            if (s_oPointer == null)
            {
                Debug.Log("No object named " + szName);
                return;
            }
            Input.s_bMouseDown = true;
            Frame();
            Input.s_bMouseUp = true;
            Frame();
        }

        public static void Focus(bool bFocus)
        {
            foreach (Component oComponent in s_aComponents.ToArray())
            {
                send(oComponent, "OnApplicationFocus", bFocus);
            }
        }

        public static void Frame()
        {
            for (int i = 0; i < s_aComponents.Count; i++)
            {
                MonoBehaviour oScript = s_aComponents[i] as MonoBehaviour;
                if (oScript != null && !oScript._bStarted && isRunning(oScript))
                {
                    oScript._bStarted = true;
                    IEnumerator oRoutine = send(oScript, "Start") as IEnumerator;
                    if (oRoutine != null)
                    {
                        s_aCoroutines.Add(new KeyValuePair<Component, IEnumerator>(oScript, oRoutine));
                        step(s_aCoroutines.Count - 1);
                    }
                }
            }

            foreach (Action cbAnswer in s_aAnswers.ToArray())
            {
                s_aAnswers.Remove(cbAnswer);
                cbAnswer();
            }

            BoxCollider2D oCollider = s_oPointer ? s_oPointer.GetComponent<BoxCollider2D>() : null;
            GameObject oUnder = s_oPointer && s_oPointer.activeInHierarchy && oCollider != null && oCollider.enabled ? s_oPointer : null;
            if (s_oHovered && s_oHovered != oUnder)
            {
                s_oHovered.SendMessage("OnMouseExit");
            }
            s_oHovered = oUnder;
            if (oUnder != null)
            {
                // Only OnMouseOver and OnMouseExit are sent here; Unity also sends OnMouseEnter,
                // and OnMouseDown and OnMouseUp for a press over the collider.
                oUnder.SendMessage("OnMouseOver");
            }

            foreach (Component oComponent in s_aComponents.ToArray())
            {
                if (oComponent is MonoBehaviour && ((MonoBehaviour)oComponent)._bStarted && isRunning(oComponent))
                {
                    send(oComponent, "Update");
                }
            }

            for (int i = s_aCoroutines.Count - 1; i >= 0; i--)
            {
                // Any yielded value other than WaitForSeconds, a nested IEnumerator included, just
                // resumes next frame here; Unity runs a yielded IEnumerator as a nested coroutine
                // and waits for it.
                WaitForSeconds oWait = s_aCoroutines[i].Value.Current as WaitForSeconds;
                if (oWait == null || Time.time >= oWait._fUntil)
                {
                    step(i);
                }
            }

            foreach (Object oObject in s_aDestroyQueue.ToArray())
            {
                destroyNow(oObject);
            }
            s_aDestroyQueue.Clear();
            Input.s_aKeysDown.Clear();
            Input.s_bMouseDown = Input.s_bMouseUp = false;
            Time.time += Time.deltaTime;
        }

        private static bool isRunning(Component oComponent)
        {
            Behaviour oBehaviour = oComponent as Behaviour;
            return !oComponent._bDestroyed && oComponent.gameObject.activeInHierarchy && (oBehaviour == null || oBehaviour.enabled);
        }

        private static void step(int iIndex)
        {
            KeyValuePair<Component, IEnumerator> oRoutine = s_aCoroutines[iIndex];
            bool bGoesOn = false;
            try
            {
                bGoesOn = !oRoutine.Key._bDestroyed && oRoutine.Value.MoveNext();
            }
            catch (Exception e)
            {
                logException(e);
            }
            if (!bGoesOn)
            {
                s_aCoroutines.Remove(oRoutine);
            }
        }

        private static void destroyNow(Object oObject)
        {
            // No OnDisable or OnDestroy is sent here, and a destroyed object stays in its parent's
            // child list, where Transform.Find still reaches it; Unity sends both and takes the
            // object out of the hierarchy.
            oObject._bDestroyed = true;
            GameObject oGameObject = oObject as GameObject;
            Component oComponent = oObject as Component;
            if (oGameObject != null)
            {
                s_aObjects.Remove(oGameObject);
                foreach (Transform oChild in oGameObject.transform._aChildren.ToArray())
                {
                    destroyNow(oChild.gameObject);
                }
                foreach (Component oPart in oGameObject._aComponents)
                {
                    oPart._bDestroyed = true;
                    s_aComponents.Remove(oPart);
                }
            }
            else if (oComponent != null)
            {
                oComponent.gameObject._aComponents.Remove(oComponent);
                s_aComponents.Remove(oComponent);
            }
        }

        /// <summary>
        /// Calls the script's message if it has one. An exception is logged and the frame goes on.
        /// </summary>
        internal static object send(Component oComponent, string szMethod, params object[] aArgs)
        {
            string szKey = oComponent.GetType().FullName + "." + szMethod + "/" + aArgs.Length;
            MethodInfo oMethod;
            if (!s_aMethods.TryGetValue(szKey, out oMethod))
            {
                oMethod = oComponent.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == szMethod && m.GetParameters().Length == aArgs.Length);
                s_aMethods[szKey] = oMethod;
            }
            try
            {
                return oMethod == null ? null : oMethod.Invoke(oComponent, aArgs);
            }
            catch (TargetInvocationException e)
            {
                logException(e.InnerException);
                return null;
            }
        }

        private static void logException(Exception e)
        {
            Debug.Log(e.GetType().FullName + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
        }

        /// <summary>
        /// Builds a prefab from its text: a line an object, two spaces of indent a level, its name
        /// then its component types. Awake runs once the whole hierarchy stands.
        /// </summary>
        internal static GameObject build(string[] aLines)
        {
            s_aAwakeLater = new List<Component>();
            List<Transform> aLevels = new List<Transform>();
            foreach (string szLine in aLines.Where(l => l.Trim().Length > 0))
            {
                int iLevel = (szLine.Length - szLine.TrimStart().Length) / 2;
                string[] aWords = szLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                GameObject oObject = new GameObject(iLevel == 0 ? aWords[0] + "(Clone)" : aWords[0]);
                if (iLevel > 0)
                {
                    oObject.transform.SetParent(aLevels[iLevel - 1]);
                }
                aLevels.RemoveRange(iLevel, aLevels.Count - iLevel);
                aLevels.Add(oObject.transform);
                foreach (string szType in aWords.Skip(1))
                {
                    Type oType = AppDomain.CurrentDomain.GetAssemblies()
                        .Where(a => a == typeof(Player).Assembly || a.GetReferencedAssemblies().Any(n => n.Name == "Stubs"))
                        .SelectMany(a => a.GetTypes())
                        .First(t => t.Name == szType && typeof(Component).IsAssignableFrom(t));
                    typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(oType).Invoke(oObject, null);
                }
            }
            Debug.Log("Instantiate: " + aLevels[0].name);
            List<Component> aAwake = s_aAwakeLater;
            s_aAwakeLater = null;
            foreach (Component oComponent in aAwake)
            {
                send(oComponent, "Awake");
            }
            return aLevels[0].gameObject;
        }
    }
}
