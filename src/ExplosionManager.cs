/*
 * Drives a full-screen explosion effect on a UI canvas. Explode raises a grid image to m_MaxAlpha,
 * spawns an ExplosionImage under the canvas, plays it, and plays a one-shot sound. Each spawned
 * image is recorded under its end time, and FixedUpdate destroys every entry whose time has passed
 * while fading the grid back toward zero. Instance finds or instantiates the manager and starts it
 * immediately.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class ExplosionManager : MonoBehaviour
{
    private static ExplosionManager s_Instance = null;
    public static ExplosionManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = GameObject.FindObjectOfType(typeof(ExplosionManager)) as ExplosionManager;
            }
            if (s_Instance == null)
            {
                GameObject go = Instantiate(Resources.Load("Prefabs/ExplosionManager")) as GameObject;
                s_Instance = go.GetComponent<ExplosionManager>();
                s_Instance.Start();
            }
            return s_Instance;
        }
    }
    public Canvas m_Canvas;
    public Image m_GridUI;
    public ExplosionImage m_ExplosionUI;
    public SoundPool m_ExplsosionSounds;
    public float m_MaxAlpha;
    /// <summary>
    /// Maps each explosion's end time in seconds to its image; FixedUpdate removes keys at or
    /// before Time.time.
    /// </summary>
    private Dictionary<float, ExplosionImage> m_RunningExplosions;
    private AudioSource m_ExplosionSource;

    public void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Start()
    {
        // Instance may already have started a manager made from the prefab.
        if (m_RunningExplosions != null)
            return;
        m_ExplosionSource = gameObject.AddComponent<AudioSource>();
        m_ExplosionSource.playOnAwake = false;
        m_ExplosionSource.loop = false;
        // Hides the grid almost instantly so it is only seen after an Explode.
        m_GridUI.CrossFadeAlpha(0.0f,0.001f,false);
        m_RunningExplosions = new Dictionary<float, ExplosionImage>();
    }
    void FixedUpdate()
    {
        // Due entries are copied into a new dictionary first, because removing from
        // m_RunningExplosions while enumerating it directly would throw.
        foreach (var kvp in m_RunningExplosions.Where(x => x.Key <= Time.time).ToDictionary(kvp => kvp.Key, kvp => kvp.Value))
        {
            Destroy(kvp.Value.gameObject);
            m_RunningExplosions.Remove(kvp.Key);
        }

        // Restarted every fixed step, so soon after Explode raises the grid it begins fading back
        // to zero over 0.5 seconds.
        m_GridUI.CrossFadeAlpha(0.0f, 0.5f, false);        
    }

    public void Explode()
    {
        m_GridUI.CrossFadeAlpha(m_MaxAlpha, 0.01f, false);

        // SetParent with false keeps the copy's local layout relative to the canvas rather than
        // its world position.
        ExplosionImage exp = Instantiate(m_ExplosionUI);        
        exp.transform.SetParent(m_Canvas.transform, false);
        exp.PlayExplosion();
        // Explosions are keyed by their end time, 2 seconds from now. A second explosion in the
        // same frame would share that key, so it removes its own image after 2 seconds.
        if (m_RunningExplosions.ContainsKey(Time.time + 2))
            Destroy(exp.gameObject, 2.0f);
        else
            m_RunningExplosions.Add(Time.time + 2,exp);
        // PlayOneShot lets overlapping explosions sound together on the single AudioSource.
        m_ExplosionSource.PlayOneShot(m_ExplsosionSounds.GetClip());
    }
}
