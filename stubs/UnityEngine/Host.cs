// Stand-in for the Unity player loop (host side only, used by example/ and tests/): scenes built
// in code, resources, frames in Unity's order, input, quit and reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        // Scene builders by build index.
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static string PersistentDataPath = ".";
        public static string StreamingAssetsPath = "StreamingAssets";
        public static bool HasQuit { get; private set; }

        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        internal static Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        internal static bool s_Holding;
        internal static int s_PendingScene = -1;
        internal static bool s_QuitAsked;
        private static Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();

        // Loads a scene now. Awake and OnEnable of everything the builder made run when it returns.
        public static void Start(int p_Index)
        {
            foreach (GameObject t_Object in s_Objects.ToList())
            {
                if (t_Object.transform.parent == null && !t_Object.m_Asset && !t_Object.m_Persistent)
                {
                    DestroyNow(t_Object);
                }
            }
            SceneManagement.SceneManager.s_Active = p_Index;
            s_Holding = true;
            List<GameObject> t_Before = s_Objects.ToList();
            try
            {
                Scenes[p_Index]();
            }
            finally
            {
                s_Holding = false;
            }
            foreach (GameObject t_Object in s_Objects.Except(t_Before).ToList())
            {
                if (!t_Object.m_Asset && t_Object.activeInHierarchy)
                {
                    t_Object.m_Components.ToList().ForEach(Activate);
                }
            }
        }

        // What Resources.Load(p_Path) returns; its objects stay outside every scene.
        public static void AddResource(string p_Path, Object p_Asset)
        {
            s_Resources[p_Path] = p_Asset;
            if (p_Asset is GameObject)
            {
                foreach (GameObject t_Object in ((GameObject)p_Asset).Tree())
                {
                    t_Object.m_Asset = true;
                }
            }
        }

        public static void Press(KeyCode p_Key)
        {
            Input.s_Pending.Add(p_Key);
        }

        public static void Click(int p_Button)
        {
            Input.s_Pending.Add(KeyCode.Mouse0 + p_Button);
        }

        public static void SetAxis(string p_Name, float p_Value)
        {
            Input.s_Axes[p_Name] = p_Value;
        }

        public static void Run(float p_Seconds)
        {
            float t_Step = Time.captureFramerate > 0 ? 1f / Time.captureFramerate : 1f / 60;
            for (int i = Mathf.RoundToInt(p_Seconds / t_Step); i > 0 && !HasQuit; i--)
            {
                Step();
            }
        }

        // One frame, in Unity's order.
        public static void Step()
        {
            float t_Step = Time.captureFramerate > 0 ? 1f / Time.captureFramerate : 1f / 60;
            Time.unscaledDeltaTime = t_Step;
            Time.deltaTime = t_Step * Time.timeScale;
            // Unity keeps fixedDeltaTime as a fixed step setting (0.02 s by default) and runs
            // FixedUpdate zero or more times a frame to keep pace; here it follows deltaTime and
            // FixedUpdate runs once per frame.
            Time.fixedDeltaTime = Time.deltaTime;
            Time.s_Time += Time.deltaTime;
            Time.realtimeSinceStartup += t_Step;
            Time.frameCount++;
            Input.BeginFrame();

            foreach (MonoBehaviour t_Behaviour in Live<MonoBehaviour>())
            {
                if (!t_Behaviour.m_Started && t_Behaviour.m_Awoken && t_Behaviour.isActiveAndEnabled)
                {
                    t_Behaviour.m_Started = true;
                    object t_Result = Call(t_Behaviour, "Start");
                    if (t_Result is System.Collections.IEnumerator)
                    {
                        t_Behaviour.StartCoroutine((System.Collections.IEnumerator)t_Result);
                    }
                }
            }
            Send("FixedUpdate");
            Physics.Simulate();
            Send("Update");
            foreach (MonoBehaviour t_Behaviour in Live<MonoBehaviour>())
            {
                t_Behaviour.RunInvokes();
            }
            foreach (MonoBehaviour t_Behaviour in Live<MonoBehaviour>())
            {
                t_Behaviour.RunCoroutines();
            }
            Graphic.Tick();
            Animation.Tick();
            Send("LateUpdate");
            AudioSource.Tick();
            foreach (Camera t_Camera in Live<Camera>())
            {
                if (t_Camera.enabled)
                {
                    t_Camera.gameObject.SendMessage("OnCustomPostRender");
                }
            }
            GUI.BeginFrame();
            // Unity calls OnGUI once for each GUI event, often several times a frame; this stub
            // calls it once per frame.
            Send("OnGUI");
            EndOfFrame();
        }

        public static void Reset()
        {
            foreach (GameObject t_Object in s_Objects)
            {
                t_Object.m_Destroyed = true;
                t_Object.m_Components.ForEach(c => c.m_Destroyed = true);
            }
            s_Objects.Clear();
            s_Destroys.Clear();
            s_Resources.Clear();
            Scenes.Clear();
            s_PendingScene = -1;
            s_QuitAsked = false;
            HasQuit = false;
            SceneManagement.SceneManager.s_Active = 0;
            Time.s_Time = 0;
            Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Time.captureFramerate = 0;
            Input.s_Pending.Clear();
            Input.s_Axes.Clear();
            Input.BeginFrame();
            Input.BeginFrame();
            Physics.ResetState();
            AudioListener.ResetState();
            GUI.ResetState();
            Oculus.Platform.Leaderboards.ResetState();
        }

        // Components of type T on active objects in the scene, in creation order.
        internal static List<T> Live<T>() where T : Component
        {
            return s_Objects.Where(g => !g.m_Asset && !g.m_Destroyed && g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<T>()).ToList();
        }

        // Awake then OnEnable, as when an object becomes active the first time.
        internal static void Activate(Component p_Component)
        {
            if (p_Component.m_Destroyed)
            {
                return;
            }
            if (!p_Component.m_Awoken)
            {
                p_Component.m_Awoken = true;
                Call(p_Component, "Awake");
            }
            if (p_Component is Behaviour && ((Behaviour)p_Component).enabled && !p_Component.m_Destroyed)
            {
                Call(p_Component, "OnEnable");
            }
        }

        internal static void Wake(GameObject p_Root)
        {
            if (s_Holding || p_Root.m_Asset)
            {
                return;
            }
            foreach (GameObject t_Object in p_Root.Tree().ToList())
            {
                if (t_Object.activeInHierarchy)
                {
                    t_Object.m_Components.ToList().ForEach(Activate);
                }
            }
        }

        // Calls a message by name, private ones too, with no argument or the one given.
        // Exceptions are logged and the frame goes on, as in Unity.
        internal static object Call(Component p_Target, string p_Method, object p_Value = null)
        {
            Type t_Type = p_Target.GetType();
            string t_Key = t_Type.FullName + ":" + p_Method;
            MethodInfo[] t_Methods;
            if (!s_Methods.TryGetValue(t_Key, out t_Methods))
            {
                List<MethodInfo> t_Found = new List<MethodInfo>();
                for (; t_Type != null && t_Type != typeof(Component); t_Type = t_Type.BaseType)
                {
                    t_Found.AddRange(t_Type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == p_Method && m.GetParameters().Length <= 1));
                }
                s_Methods[t_Key] = t_Methods = t_Found.ToArray();
            }
            MethodInfo t_Method = t_Methods.FirstOrDefault(m => m.GetParameters().Length == 1 && p_Value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(p_Value))
                ?? t_Methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (t_Method == null)
            {
                return null;
            }
            try
            {
                return t_Method.Invoke(p_Target, t_Method.GetParameters().Length == 1 ? new[] { p_Value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
                return null;
            }
        }

        private static void Send(string p_Method)
        {
            foreach (MonoBehaviour t_Behaviour in Live<MonoBehaviour>())
            {
                if (t_Behaviour.m_Started && !t_Behaviour.m_Destroyed && t_Behaviour.isActiveAndEnabled)
                {
                    Call(t_Behaviour, p_Method);
                }
            }
        }

        private static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> t_Destroy in s_Destroys.ToList())
            {
                if (t_Destroy.Value <= Time.time)
                {
                    s_Destroys.Remove(t_Destroy);
                    DestroyNow(t_Destroy.Key);
                }
            }
            if (s_PendingScene >= 0)
            {
                int t_Scene = s_PendingScene;
                s_PendingScene = -1;
                Start(t_Scene);
            }
            if (s_QuitAsked)
            {
                Send("OnApplicationQuit");
                HasQuit = true;
            }
        }

        internal static void DestroyNow(Object p_Object)
        {
            if (p_Object == null)
            {
                return;
            }
            if (p_Object is Component)
            {
                Component t_Component = (Component)p_Object;
                if (t_Component is Behaviour && ((Behaviour)t_Component).enabled && t_Component.m_Awoken && t_Component.gameObject.activeInHierarchy)
                {
                    Call(t_Component, "OnDisable");
                }
                // No OnDestroy message is sent here or in MarkDestroyed, unlike Unity, which calls
                // OnDestroy on awoken components and objects as they are destroyed.
                t_Component.m_Destroyed = true;
                t_Component.gameObject.m_Components.Remove(t_Component);
                return;
            }
            GameObject t_Object = (GameObject)p_Object;
            if (t_Object.activeInHierarchy)
            {
                t_Object.SetActive(false);
            }
            if (t_Object.transform.parent != null)
            {
                t_Object.transform.parent.m_Children.Remove(t_Object.transform);
            }
            MarkDestroyed(t_Object);
        }

        private static void MarkDestroyed(GameObject p_Object)
        {
            foreach (GameObject t_Object in p_Object.Tree().ToList())
            {
                t_Object.m_Destroyed = true;
                t_Object.m_Components.ForEach(c => c.m_Destroyed = true);
                s_Objects.Remove(t_Object);
            }
        }
    }
}
