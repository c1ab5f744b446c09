/*
 * Keeps two fixed-size pools of particle explosions, one built from the good-hit prefab and one
 * from the bad-hit prefab, and shows a pooled explosion at a requested position on demand.
 * Instance reuses the scene's manager or instantiates one from Resources and calls Start at once,
 * so the pools exist before the first request; Start returns early if it is called again.
 * GoodExplosion and BadExplosion dequeue, move, activate and play an effect, and hand back a sound
 * clip even when their pool is empty. Return deactivates an effect and queues it into the pool
 * matching its name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollectibleExplosionManager : MonoBehaviour
{
    public SoundPool m_ExplosionSound;
    private Queue<GameObject> m_ExplosionsGood;
    private Queue<GameObject> m_ExplosionsBad;
    /// <summary>
    /// Size of each pool; with 5, Start builds 5 good and 5 bad explosions, 10 objects in all.
    /// </summary>
    public int m_NumberOfExplosions;
    private static CollectibleExplosionManager s_Instance = null;
    public static CollectibleExplosionManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                // A manager already placed in the scene is reused before any prefab is
                // instantiated.
                s_Instance = GameObject.FindObjectOfType(typeof(CollectibleExplosionManager)) as CollectibleExplosionManager;
            }
            if (s_Instance == null)
            {
                GameObject go = Instantiate(Resources.Load("Prefabs/CollectibleExplosionManager")) as GameObject;
                s_Instance = go.GetComponent<CollectibleExplosionManager>();
                // Called directly so the pools are filled before the caller uses the returned
                // manager, rather than waiting for Unity's own Start.
                s_Instance.Start();
            }
            return s_Instance;
        }
    }
    public void OnApplicationQuit()
    {
        // Clears the static reference so Instance does not hand out this manager after the
        // application ends.
        s_Instance = null;
    }
    void Start()
    {
        // Instance may already have started a manager made from the prefab.
        if (m_ExplosionsGood != null)
            return;
        m_ExplosionsGood = new Queue<GameObject>(m_NumberOfExplosions);
        m_ExplosionsBad = new Queue<GameObject>(m_NumberOfExplosions);
        for (int i = 0; i < m_NumberOfExplosions; i++)
        {
            GameObject GO = (GameObject)Instantiate(Resources.Load("Prefabs/GoodHitExplosion"), transform.position, Quaternion.identity);
            // The name marks which pool the object belongs to; Return compares it to choose a
            // queue.
            GO.name = "GOODPOOL";
            GO.GetComponent<ParticleSystem>().Stop();
            GO.AddComponent<ExplosionPoolMember>();
            // Kept inactive while pooled so it is hidden until dequeued.
            GO.SetActive(false);
            m_ExplosionsGood.Enqueue(GO);
        }
        
        for (int i = 0; i < m_NumberOfExplosions; i++)
        {
            GameObject GO = (GameObject)Instantiate(Resources.Load("Prefabs/BadHitExplosion"), transform.position, Quaternion.identity);
            GO.name = "BADPOOL";
            GO.GetComponent<ParticleSystem>().Stop();
            GO.AddComponent<ExplosionPoolMember>();
            GO.SetActive(false);
            m_ExplosionsBad.Enqueue(GO);
        }

    }
    /// <summary>
    /// The clip comes from m_ExplosionSound for the caller to play; this method does not play it.
    /// </summary>
    public AudioClip GoodExplosion(Vector3 p_Position)
    {
        // With all m_NumberOfExplosions good explosions in use, only the sound plays.
        if (m_ExplosionsGood.Count == 0)
            return m_ExplosionSound.GetClip();
        GameObject GO = m_ExplosionsGood.Dequeue();
        GO.transform.position = p_Position;
        GO.SetActive(true);
        GO.GetComponent<ParticleSystem>().Play();
        return m_ExplosionSound.GetClip();
    }
    public AudioClip BadExplosion(Vector3 p_Position)
    {
        // Same as GoodExplosion, drawing from the bad pool instead.
        if (m_ExplosionsBad.Count == 0)
            return m_ExplosionSound.GetClip();
        GameObject GO = m_ExplosionsBad.Dequeue();
        GO.transform.position = p_Position;
        GO.SetActive(true);
        GO.GetComponent<ParticleSystem>().Play();
        return m_ExplosionSound.GetClip();
    }
    public void Return(GameObject GO)
    {
        GO.SetActive(false);
        // Any object not named exactly GOODPOOL goes into the bad queue.
        if(GO.name.Equals("GOODPOOL"))
            m_ExplosionsGood.Enqueue(GO);
        else
            m_ExplosionsBad.Enqueue(GO);
    }
}
