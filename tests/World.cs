using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty stand-in world in a fresh working folder, where the game writes
// highscore.bin, Ghost.xml and its other files.
public abstract class World : IDisposable
{
    protected readonly string m_Folder;
    private readonly string m_OldFolder = Directory.GetCurrentDirectory();
    private readonly StringWriter m_Log = new StringWriter();
    private readonly TextWriter m_OldOut = Console.Out;

    protected World()
    {
        Host.Reset();
        m_Folder = Directory.CreateTempSubdirectory("race").FullName;
        Directory.SetCurrentDirectory(m_Folder);
        Host.StreamingAssetsPath = m_Folder;
        Console.SetOut(m_Log);
    }

    public void Dispose()
    {
        Console.SetOut(m_OldOut);
        Directory.SetCurrentDirectory(m_OldFolder);
        Directory.Delete(m_Folder, true);
    }

    // What Debug.Log wrote so far.
    protected string Log { get { return m_Log.ToString(); } }

    // Builds scene 0 with the given builder and loads it.
    protected static void Scene(Action p_Build)
    {
        Host.Scenes[0] = p_Build;
        Host.Start(0);
    }

    protected static T Make<T>(string p_Name) where T : Component
    {
        return new GameObject(p_Name).AddComponent<T>();
    }

    // A sine clip at 48000 Hz.
    protected static AudioClip Tone(string p_Name, float p_Hertz, float p_Seconds, float p_Amplitude = 1)
    {
        float[] t_Data = new float[(int)(48000 * p_Seconds)];
        for (int i = 0; i < t_Data.Length; i++)
        {
            t_Data[i] = p_Amplitude * Mathf.Sin(2 * Mathf.PI * p_Hertz * i / 48000f);
        }
        AudioClip t_Clip = AudioClip.Create(p_Name, t_Data.Length, 1, 48000, false);
        t_Clip.SetData(t_Data, 0);
        return t_Clip;
    }
}
