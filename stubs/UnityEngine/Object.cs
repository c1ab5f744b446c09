// Stand-in for Unity's object model: objects with Unity's null, game objects, components,
// behaviours, MonoBehaviour messages, Invoke and coroutines. Not the engine; just enough of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public override string ToString()
        {
            return name;
        }

        // Unity's null: a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object p_A, Object p_B)
        {
            bool t_ANull = (object)p_A == null || p_A.m_Destroyed;
            bool t_BNull = (object)p_B == null || p_B.m_Destroyed;
            if (t_ANull || t_BNull)
            {
                return t_ANull && t_BNull;
            }
            return ReferenceEquals(p_A, p_B);
        }

        public static bool operator !=(Object p_A, Object p_B)
        {
            return !(p_A == p_B);
        }

        public static implicit operator bool(Object p_Object)
        {
            return p_Object != null;
        }

        public static void Destroy(Object p_Object, float p_Delay = 0)
        {
            // Unity refuses to destroy a Transform and logs an error; this stub queues a Transform
            // like any other component.
            if (p_Object != null)
            {
                Host.s_Destroys.Add(new KeyValuePair<Object, float>(p_Object, Time.time + p_Delay));
            }
        }

        public static void DontDestroyOnLoad(Object p_Object)
        {
            // Unity applies DontDestroyOnLoad only to root objects, or components on them, and
            // warns otherwise; this stub climbs to the root and marks it, so a call on a child
            // keeps its whole hierarchy across a scene load.
            Transform t_Transform = p_Object is GameObject ? ((GameObject)p_Object).transform : ((Component)p_Object).transform;
            while (t_Transform.parent != null)
            {
                t_Transform = t_Transform.parent;
            }
            t_Transform.gameObject.m_Persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Host.Live<T>().FirstOrDefault();
        }

        public static Object FindObjectOfType(Type p_Type)
        {
            return Host.Live<Component>().FirstOrDefault(c => p_Type.IsInstanceOfType(c));
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Host.Live<T>().ToArray();
        }

        public static Object Instantiate(Object p_Original)
        {
            return Instantiate(p_Original, null);
        }

        public static Object Instantiate(Object p_Original, Vector3 p_Position, Quaternion p_Rotation)
        {
            return Instantiate(p_Original, (GameObject p_Clone) =>
            {
                p_Clone.transform.position = p_Position;
                p_Clone.transform.rotation = p_Rotation;
            });
        }

        public static T Instantiate<T>(T p_Original) where T : Object
        {
            return (T)Instantiate((Object)p_Original, null);
        }

        // Clones the whole object (or the object of a component), pointing references inside the
        // original at their clones, then wakes the clone as Unity does.
        private static Object Instantiate(Object p_Original, Action<GameObject> p_Place)
        {
            GameObject t_Source = p_Original as GameObject ?? ((Component)p_Original).gameObject;
            Dictionary<object, object> t_Map = new Dictionary<object, object>();
            List<Component> t_Clones = new List<Component>();
            GameObject t_Root = CloneTree(t_Source, null, t_Map, t_Clones);
            t_Root.name = t_Source.name + "(Clone)";
            foreach (Component t_Clone in t_Clones)
            {
                for (Type t_Type = t_Clone.GetType(); t_Type != typeof(MonoBehaviour) && t_Type != typeof(Behaviour) && t_Type != typeof(Component); t_Type = t_Type.BaseType)
                {
                    foreach (FieldInfo t_Field in t_Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        t_Field.SetValue(t_Clone, Remap(t_Field.GetValue(t_Clone), t_Map));
                    }
                }
                t_Clone.OnCloned();
            }
            p_Place?.Invoke(t_Root);
            Host.Wake(t_Root);
            return p_Original is GameObject ? t_Root : (Object)t_Map[p_Original];
        }

        private static GameObject CloneTree(GameObject p_Source, Transform p_Parent, Dictionary<object, object> p_Map, List<Component> p_Clones)
        {
            GameObject t_Clone = new GameObject(p_Source.name);
            t_Clone.m_Active = p_Source.m_Active;
            t_Clone.tag = p_Source.tag;
            t_Clone.transform.m_Parent = p_Parent;
            if (p_Parent != null)
            {
                p_Parent.m_Children.Add(t_Clone.transform);
            }
            t_Clone.transform.localPosition = p_Source.transform.localPosition;
            t_Clone.transform.localRotation = p_Source.transform.localRotation;
            t_Clone.transform.localScale = p_Source.transform.localScale;
            p_Map[p_Source] = t_Clone;
            p_Map[p_Source.transform] = t_Clone.transform;
            foreach (Component t_Component in p_Source.m_Components.Skip(1))
            {
                // Unity's Instantiate copies only serialised fields (public or marked
                // SerializeField, of serialisable types) and leaves the rest as a newly
                // constructed component has them; this stub copies every field, private and
                // non-serialised ones included, and Remap then rewrites all fields declared below
                // the engine base classes.
                Component t_Copy = (Component)t_Component.MemberwiseClone();
                t_Copy.m_GameObject = t_Clone;
                t_Copy.m_Awoken = false;
                if (t_Copy is MonoBehaviour)
                {
                    ((MonoBehaviour)t_Copy).m_Started = false;
                    ((MonoBehaviour)t_Copy).m_Invokes = new List<MonoBehaviour.Invocation>();
                    ((MonoBehaviour)t_Copy).m_Coroutines = new List<Coroutine>();
                }
                t_Clone.m_Components.Add(t_Copy);
                p_Map[t_Component] = t_Copy;
                p_Clones.Add(t_Copy);
            }
            foreach (Transform t_Child in p_Source.transform.m_Children)
            {
                CloneTree(t_Child.gameObject, t_Clone.transform, p_Map, p_Clones);
            }
            return t_Clone;
        }

        // Lists and arrays are copied, as Unity serialises them by value.
        private static object Remap(object p_Value, Dictionary<object, object> p_Map)
        {
            object t_Mapped;
            if (p_Value is Object && p_Map.TryGetValue(p_Value, out t_Mapped))
            {
                return t_Mapped;
            }
            if (p_Value is Array)
            {
                Array t_Array = (Array)((Array)p_Value).Clone();
                for (int i = 0; i < t_Array.Length; i++)
                {
                    t_Array.SetValue(Remap(t_Array.GetValue(i), p_Map), i);
                }
                return t_Array;
            }
            if (p_Value is IList && p_Value.GetType().IsGenericType && p_Value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList t_List = (IList)Activator.CreateInstance(p_Value.GetType());
                foreach (object t_Item in (IList)p_Value)
                {
                    t_List.Add(Remap(t_Item, p_Map));
                }
                return t_List;
            }
            // Other reference values, dictionaries for one, end up shared between original and
            // clone here, whereas Unity does not serialise dictionaries and so would not carry
            // them into the clone.
            return p_Value;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_Asset;
        internal bool m_Persistent;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string p_Name)
        {
            name = p_Name;
            Transform t_Transform = new Transform();
            t_Transform.m_GameObject = this;
            m_Components.Add(t_Transform);
            Host.s_Objects.Add(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool p_Value)
        {
            if (m_Active == p_Value)
            {
                return;
            }
            List<GameObject> t_Before = Tree().Where(g => g.activeInHierarchy).ToList();
            m_Active = p_Value;
            if (p_Value)
            {
                Host.Wake(this);
                return;
            }
            foreach (GameObject t_Object in t_Before)
            {
                foreach (Component t_Component in t_Object.m_Components.ToList())
                {
                    if (t_Component is MonoBehaviour)
                    {
                        ((MonoBehaviour)t_Component).m_Coroutines.Clear();
                    }
                    if (t_Component is Behaviour && ((Behaviour)t_Component).enabled && t_Component.m_Awoken)
                    {
                        Host.Call(t_Component, "OnDisable");
                    }
                }
            }
        }

        // This object and its descendants, depth first.
        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform t_Child in transform.m_Children.ToList())
            {
                foreach (GameObject t_Object in t_Child.gameObject.Tree())
                {
                    yield return t_Object;
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type p_Type)
        {
            foreach (RequireComponent t_Require in p_Type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(t_Require.m_Type) == null)
                {
                    AddComponent(t_Require.m_Type);
                }
            }
            Component t_Component = (Component)Activator.CreateInstance(p_Type, true);
            t_Component.m_GameObject = this;
            m_Components.Add(t_Component);
            if (!Host.s_Holding && !m_Asset && activeInHierarchy)
            {
                Host.Activate(t_Component);
            }
            return t_Component;
        }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type p_Type)
        {
            return m_Components.FirstOrDefault(c => p_Type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return m_Components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public Component GetComponentInChildren(Type p_Type)
        {
            return GetComponentsInChildren<Component>().FirstOrDefault(c => p_Type.IsInstanceOfType(c));
        }

        // Unity skips inactive children unless asked otherwise.
        public T[] GetComponentsInChildren<T>()
        {
            return Tree().Where(g => g == this || g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<T>()).ToArray();
        }

        public void SendMessage(string p_Method, object p_Value = null)
        {
            foreach (Component t_Component in m_Components.ToList())
            {
                if (t_Component is MonoBehaviour && t_Component.m_GameObject == this)
                {
                    // With no method of that name on any MonoBehaviour nothing happens here;
                    // Unity's default SendMessageOptions.RequireReceiver logs an error in that
                    // case.
                    Host.Call(t_Component, p_Method, p_Value);
                }
            }
        }

        public static GameObject Find(string p_Name)
        {
            return Host.Live<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == p_Name);
        }

        public static GameObject CreatePrimitive(PrimitiveType p_Type)
        {
            GameObject t_Object = new GameObject(p_Type.ToString());
            // Unity's primitives also get a MeshFilter holding the shape's mesh; this stub adds
            // only a MeshRenderer.
            t_Object.AddComponent<MeshRenderer>();
            if (p_Type == PrimitiveType.Quad)
            {
                t_Object.AddComponent<MeshCollider>();
            }
            else
            {
                // Unity gives Sphere a SphereCollider, Capsule and Cylinder a CapsuleCollider and
                // Plane a MeshCollider; here every type but Quad gets a BoxCollider.
                t_Object.AddComponent<BoxCollider>();
            }
            return t_Object;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

        // Called on a clone after Instantiate copied its fields; deep-copy private state here.
        internal virtual void OnCloned()
        {
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (m_Awoken && !m_Destroyed && gameObject.activeInHierarchy)
                {
                    Host.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Invocation
        {
            public string m_Method;
            public float m_Due;
            public float m_Rate;
        }

        internal bool m_Started;
        internal List<Invocation> m_Invokes = new List<Invocation>();
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();

        public void Invoke(string p_Method, float p_Time)
        {
            InvokeRepeating(p_Method, p_Time, 0);
        }

        public void InvokeRepeating(string p_Method, float p_Time, float p_Rate)
        {
            m_Invokes.Add(new Invocation { m_Method = p_Method, m_Due = Time.time + p_Time, m_Rate = p_Rate });
        }

        public void CancelInvoke()
        {
            m_Invokes.Clear();
        }

        public void CancelInvoke(string p_Method)
        {
            m_Invokes.RemoveAll(i => i.m_Method == p_Method);
        }

        public bool IsInvoking(string p_Method)
        {
            return m_Invokes.Any(i => i.m_Method == p_Method);
        }

        // Runs the routine up to its first yield at once, as Unity does.
        public Coroutine StartCoroutine(IEnumerator p_Routine)
        {
            // Unity refuses to start a coroutine on an inactive game object and logs an error;
            // this stub starts it regardless.
            Coroutine t_Coroutine = new Coroutine { m_Routine = p_Routine };
            m_Coroutines.Add(t_Coroutine);
            t_Coroutine.Advance();
            return t_Coroutine;
        }

        internal void RunInvokes()
        {
            foreach (Invocation t_Invoke in m_Invokes.ToList())
            {
                if (t_Invoke.m_Due > Time.time || !m_Invokes.Contains(t_Invoke))
                {
                    continue;
                }
                if (t_Invoke.m_Rate > 0)
                {
                    t_Invoke.m_Due += t_Invoke.m_Rate;
                }
                else
                {
                    m_Invokes.Remove(t_Invoke);
                }
                Host.Call(this, t_Invoke.m_Method);
            }
        }

        internal void RunCoroutines()
        {
            foreach (Coroutine t_Coroutine in m_Coroutines.ToList())
            {
                if (t_Coroutine.Ready())
                {
                    t_Coroutine.Advance();
                }
            }
            m_Coroutines.RemoveAll(c => c.m_Done);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float p_Seconds)
        {
            m_Seconds = p_Seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator m_Routine;
        internal bool m_Done;
        private int m_Frame;
        private float m_ResumeAt;
        private Coroutine m_WaitFor;

        internal bool Ready()
        {
            return !m_Done && m_Frame != Time.frameCount && Time.time >= m_ResumeAt && (m_WaitFor == null || m_WaitFor.m_Done);
        }

        internal void Advance()
        {
            m_Frame = Time.frameCount;
            m_WaitFor = null;
            try
            {
                m_Done = !m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                m_Done = true;
                Debug.LogError(e.ToString());
            }
            if (!m_Done)
            {
                object t_Current = m_Routine.Current;
                m_ResumeAt = t_Current is WaitForSeconds ? Time.time + ((WaitForSeconds)t_Current).m_Seconds : 0;
                // Any other yielded value, an IEnumerator included, only waits one frame here;
                // Unity runs a yielded IEnumerator as a nested coroutine and resumes the outer one
                // only when it ends, and it also honours instructions such as WaitForEndOfFrame
                // and WaitUntil.
                m_WaitFor = t_Current as Coroutine;
            }
        }
    }
}
