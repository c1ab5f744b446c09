/*
 * Holds inspector-tuned gameplay settings for speed, collectible spawning, ghost recording and
 * level thresholds, plus fixed spline-data values, and gives access to the DataRacer animation
 * state under the object named TheTrack. Start caches that state, and GetCurrentAnimation looks it
 * up again while the cache is null. Instance reuses the scene's ValueManager or instantiates the
 * prefab and calls its Start immediately, so the lookup runs before the caller gets the instance.
 */
using UnityEngine;

public class ValueManager : MonoBehaviour
{
    [Tooltip("The maximum number of data packets used for calculating speed")]
    public int MaximumDataPackets;

    [Tooltip("The Maximum Speed")]           public float MaximumSpeed = 2.5f;
    [Tooltip("How far in front of you the collectible will be spawned")]
    public float SpawnSurplusTime;
    [Tooltip("How often are collectibles spawned")]
    public float SpawnTime = 0.5f;
    [Tooltip("The radius in which the collectible is spawned")]
    public float SpawnRadius;
    [Tooltip("How often will the ghost position be saved")]
    public float m_GhostUpdatePerSecond = 10f;
    [Tooltip("How often will your Speed be reduced")]
    public float m_SpeedReduceTimer;
    [Tooltip("How Many Packets Needed for Level")]
    public AnimationCurve LevelCurve = AnimationCurve.Linear(0, 0, 4, 50);

    public string SplineDataFileName { get { return "Assets/LTEGameSplineData"; } }
    public float SplineDataUpdateIntervall { get { return 60f; } }
    private AnimationState m_AnimationObject;
	// Use this for initialization
	void Start ()
    {
        // Requires an object named TheTrack with an Animation among its children; the first
        // Animation found is indexed by the clip name DataRacer.
        m_AnimationObject = GameObject.Find("TheTrack").GetComponentInChildren<Animation>()["DataRacer"];
	}
	
	// Update is called once per frame
	void Update ()
    {

	}
    public AnimationState GetCurrentAnimation()
    {
        // The cache is refilled whenever it is null, such as before Start has run.
        if (m_AnimationObject == null)
        {
            m_AnimationObject = GameObject.Find("TheTrack").GetComponentInChildren<Animation>()["DataRacer"];
        }
        return m_AnimationObject;
    }
    private static ValueManager s_Instance = null;
    public static ValueManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ValueManager)) as ValueManager;
            }
            if (s_Instance == null)
            {
                GameObject go = Instantiate(Resources.Load("Prefabs/ValueManager")) as GameObject;
                s_Instance = go.GetComponent<ValueManager>();
                // Called directly so the animation state is cached before the instance is
                // returned.
                s_Instance.Start();
            }
            return s_Instance;
        }
    }

    public void OnApplicationQuit()
    {
        s_Instance = null;
    }
}
