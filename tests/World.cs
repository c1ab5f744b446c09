using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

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

    // Loads the example's race (scene 1) and runs it past the fade-in, without the packet the
    // scene places in the way.
    protected static GamePlay Race()
    {
        GameScenes.Register();
        Host.Start(1);
        Object.Destroy(GameObject.Find("CollectibleBad"));
        Host.Run(1.5f);
        return Object.FindObjectOfType<GamePlay>();
    }

    // Stops the track where it is and lets the points for its time be paid out.
    protected static void Freeze()
    {
        ValueManager.Instance.GetCurrentAnimation().enabled = false;
        Host.Run(0.5f);
    }

    // A clone of a collectible prefab at p_Offset from the main camera, which turns to it; good
    // as the spawner marks it.
    protected static Collectible Spawn(string p_Prefab, Vector3 p_Offset)
    {
        Vector3 t_At = Camera.main.transform.position + p_Offset;
        GameObject t_Item = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + p_Prefab), t_At, Quaternion.identity);
        Camera.main.transform.LookAt(t_At);
        t_Item.GetComponent<Collectible>().m_Good = p_Prefab == "CollectibleGood";
        return t_Item.GetComponent<Collectible>();
    }

    // A click: down in one frame, up in the next.
    protected static void Click()
    {
        Host.Click(0);
        Host.Step();
        Host.Step();
    }
}
