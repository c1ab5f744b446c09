// Stand-in for Unity's rendering: renderers, materials, lights, cameras, GL, Gizmos and IMGUI draw
// nothing; they keep the values set on them, and GUI keeps what was drawn in the last frame.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_Instance;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        // The first get (after each set) makes this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (sharedMaterial != null && m_Instance != sharedMaterial)
                {
                    m_Instance = new Material(sharedMaterial);
                    m_Instance.name = sharedMaterial.name + " (Instance)";
                    sharedMaterial = m_Instance;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        // A clone gets its own instance on its first get.
        internal override void OnCloned()
        {
            m_Instance = null;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // A shader of any name is returned, where Unity's Shader.Find gives null for a shader
            // it cannot find.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

        public Material(Shader shader)
        {
            // The shader argument is ignored and only _Color is set, while Unity gives the
            // material every property its shader declares.
            m_Colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string name)
        {
            m_Colors.TryGetValue(name, out Color value);
            return value;
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public float GetFloat(string name)
        {
            m_Floats.TryGetValue(name, out float value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public Vector4 GetVector(string name)
        {
            m_Vectors.TryGetValue(name, out Vector4 value);
            return value;
        }

        public void SetVector(string name, Vector4 value)
        {
            m_Vectors[name] = value;
        }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public enum DepthTextureMode { None, Depth }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }

        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Host.Live<Camera>())
                {
                    if (camera.enabled && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop is called, whereas Unity's turns false once a
            // non-looping system has finished.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class GL
    {
        public const int QUADS = 7;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class GUI
    {
        // What OnGUI drew in the current frame, e.g. "Label: text", "Area: title", "Slider: 0.50".
        public static readonly List<string> Drawn = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Drawn.Add("Label: " + text);
        }

        internal static void BeginFrame()
        {
            Drawn.Clear();
        }

        internal static void ResetState()
        {
            Drawn.Clear();
            RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            EventSystems.EventSystem.current = null;
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect, string text)
        {
            GUI.Drawn.Add("Area: " + text);
        }

        public static void EndArea() { }
        public static void Space(float pixels) { }

        public static float HorizontalSlider(float value, float leftValue, float rightValue)
        {
            GUI.Drawn.Add("Slider: " + value.ToString("F2", CultureInfo.InvariantCulture));
            // The slider returns the value passed in, so unlike Unity no user drag ever changes
            // it.
            return value;
        }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.VR
{
    public static class VRSettings
    {
        /// <summary>
        /// The screen size stands for the eye texture size here, while Unity reports the size the
        /// VR device renders each eye at.
        /// </summary>
        public static int eyeTextureWidth { get { return Screen.width; } }
        public static int eyeTextureHeight { get { return Screen.height; } }
    }

    public static class InputTracking
    {
        public static void Recenter()
        {
            // Only a log line is written; nothing is recentred as it would be in Unity.
            Debug.Log("InputTracking.Recenter");
        }
    }
}
