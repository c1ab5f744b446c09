// Stand-in for Unity's small engine services: time, input, application, debug log, resources,
// scenes, screen, cursor, and the enums and attributes the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
        public static int captureFramerate;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        F = 102,
        P = 112,
        S = 115,
        Mouse0 = 323
    }

    // A key given to Host.Press is down in the next frame and up in the one after.
    public static class Input
    {
        internal static HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
        internal static Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        internal static void BeginFrame()
        {
            s_Up = s_Down;
            s_Down = s_Pending;
            s_Pending = new HashSet<KeyCode>();
        }

        public static bool GetKeyDown(KeyCode p_Key)
        {
            return s_Down.Contains(p_Key);
        }

        public static bool GetKeyDown(string p_Name)
        {
            return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), p_Name, true));
        }

        public static bool GetKeyUp(KeyCode p_Key)
        {
            return s_Up.Contains(p_Key);
        }

        public static bool GetMouseButtonDown(int p_Button)
        {
            return GetKeyDown(KeyCode.Mouse0 + p_Button);
        }

        public static bool GetMouseButtonUp(int p_Button)
        {
            return GetKeyUp(KeyCode.Mouse0 + p_Button);
        }

        public static float GetAxis(string p_Name)
        {
            float t_Value;
            // An axis with no value set gives 0 in this stub, while Unity throws an
            // ArgumentException for an axis that is not set up in the Input Manager.
            return s_Axes.TryGetValue(p_Name, out t_Value) ? t_Value : 0;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// Both values are fixed in this stub whatever machine it runs on, unlike Unity, which
        /// reports the real platform and whether the Editor is running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get { return Host.PersistentDataPath; } }
        public static string streamingAssetsPath { get { return Host.StreamingAssetsPath; } }

        // Ends the host loop at the end of this frame, after OnApplicationQuit.
        public static void Quit()
        {
            Host.s_QuitAsked = true;
        }

        // Writes a blank (black) PNG of the screen's size.
        public static void CaptureScreenshot(string p_Path)
        {
            byte[] t_Rows = new byte[(Screen.width * 3 + 1) * Screen.height];
            MemoryStream t_Data = new MemoryStream();
            using (ZLibStream t_Zip = new ZLibStream(t_Data, CompressionLevel.Fastest, true))
            {
                t_Zip.Write(t_Rows, 0, t_Rows.Length);
            }
            byte[] t_Header = new byte[13];
            WriteBigEndian(t_Header, 0, Screen.width);
            WriteBigEndian(t_Header, 4, Screen.height);
            t_Header[8] = 8;
            t_Header[9] = 2;
            using (FileStream t_File = File.Create(p_Path))
            {
                t_File.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                WriteChunk(t_File, "IHDR", t_Header);
                WriteChunk(t_File, "IDAT", t_Data.ToArray());
                WriteChunk(t_File, "IEND", new byte[0]);
            }
        }

        private static void WriteChunk(Stream p_Stream, string p_Type, byte[] p_Data)
        {
            byte[] t_Chunk = new byte[p_Data.Length + 12];
            WriteBigEndian(t_Chunk, 0, p_Data.Length);
            for (int i = 0; i < 4; i++)
            {
                t_Chunk[4 + i] = (byte)p_Type[i];
            }
            Array.Copy(p_Data, 0, t_Chunk, 8, p_Data.Length);
            uint t_Crc = 0xFFFFFFFF;
            for (int i = 4; i < p_Data.Length + 8; i++)
            {
                t_Crc ^= t_Chunk[i];
                for (int k = 0; k < 8; k++)
                {
                    t_Crc = (t_Crc & 1) != 0 ? (t_Crc >> 1) ^ 0xEDB88320 : t_Crc >> 1;
                }
            }
            WriteBigEndian(t_Chunk, p_Data.Length + 8, (int)~t_Crc);
            p_Stream.Write(t_Chunk, 0, t_Chunk.Length);
        }

        private static void WriteBigEndian(byte[] p_Buffer, int p_Offset, int p_Value)
        {
            for (int i = 0; i < 4; i++)
            {
                p_Buffer[p_Offset + i] = (byte)(p_Value >> (24 - 8 * i));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object p_Message)
        {
            Console.WriteLine(p_Message);
        }

        public static void LogError(object p_Message)
        {
            Console.WriteLine("Error: " + p_Message);
        }

        /// <summary>
        /// This does nothing here, while in Unity it pauses the Editor.
        /// </summary>
        public static void Break()
        {
        }
    }

    public static class Resources
    {
        public static Object Load(string p_Path)
        {
            Object t_Asset;
            return Host.s_Resources.TryGetValue(p_Path, out t_Asset) ? t_Asset : null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields that any script can assign in this stub, unlike Unity, where
        /// Screen.width and height are read-only and give the real window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public enum Space
    {
        World,
        Self
    }

    public enum PrimitiveType
    {
        Cube,
        Quad
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string p_Tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type;

        public RequireComponent(Type p_Type)
        {
            m_Type = p_Type;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int s_Active;

        // Loads at the end of this frame, keeping DontDestroyOnLoad objects.
        public static void LoadScene(int p_Index)
        {
            Host.s_PendingScene = p_Index;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = s_Active };
        }
    }
}
