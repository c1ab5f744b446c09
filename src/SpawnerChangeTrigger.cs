/*
 * Trigger volume that reconfigures the scene's CollectibleSpawner. On entry it enables the
 * spawner, copies both of this trigger's settings groups onto it (the primary group and the group
 * whose fields end in 2), then calls Refresh. The spawner is found in Awake, and found again on
 * entry if the first lookup came up empty. Different triggers placed along a path can each switch
 * the spawner to their own settings.
 */
using UnityEngine;

public class SpawnerChangeTrigger : MonoBehaviour 
{
	#region Refrences and editor adjustable
	public SpawnUpdateMode			m_CurrentUpdateMode;

	public DistributionMode			m_CurrentDistributionMode;
	
	public SpawnMode				m_CurrentSpawnMode;
	public Transform				m_SpawnDirection;
	public float					m_AxisMoveSpeed;
	public Space					m_CollectibleMoveSpace;
	public float					m_SpawnTime		= 0.75f;
	public float					m_SpawnRadius	= 2.0f;

	public SpawnMode				m_CurrentSpawnMode2;
	public Transform				m_SpawnDirection2;
	public float					m_AxisMoveSpeed2;
	public Space					m_CollectibleMoveSpace2;
    public float                    m_SpawnTime2    = 0.75f;
    public float                    m_SpawnRadius2  = 2.0f;
	
	public Color			m_GizmoColor = Color.red;

	private CollectibleSpawner		m_CollectibleSpawner;
	#endregion

	void Awake()
	{
		// FindObjectOfType returns one active spawner, so a scene with several only reconfigures
		// whichever is found.
		m_CollectibleSpawner = FindObjectOfType<CollectibleSpawner>(); //Initialize at awake.
	}

	/// <summary>
	/// When something enters the trigger, enables the spawner and passes
	/// this trigger's settings on to it.
	/// </summary>
	void OnTriggerEnter ()
	{
		if (m_CollectibleSpawner == null) //Try to find if you dont have the spawner
		{
            m_CollectibleSpawner = FindObjectOfType<CollectibleSpawner>();
		}
        // Enabling happens in the same call as the field copies, so the spawner's next Update
        // already sees the new settings.
        m_CollectibleSpawner.enabled = true;

		m_CollectibleSpawner.m_CurrentUpdateMode = m_CurrentUpdateMode;
		m_CollectibleSpawner.m_CurrentDistributionMode = m_CurrentDistributionMode;
		m_CollectibleSpawner.m_CurrentSpawnMode = m_CurrentSpawnMode;
		m_CollectibleSpawner.m_SpawnDirection = m_SpawnDirection;
		m_CollectibleSpawner.m_AxisMoveSpeed = m_AxisMoveSpeed;
		m_CollectibleSpawner.m_CollectibleMoveSpace = m_CollectibleMoveSpace;
		m_CollectibleSpawner.m_SpawnTime = m_SpawnTime;
		m_CollectibleSpawner.m_SpawnRadius = m_SpawnRadius;

		m_CollectibleSpawner.m_CurrentSpawnMode2 = m_CurrentSpawnMode2;
		m_CollectibleSpawner.m_SpawnDirection2 = m_SpawnDirection2;
		m_CollectibleSpawner.m_AxisMoveSpeed2 = m_AxisMoveSpeed2;
		m_CollectibleSpawner.m_CollectibleMoveSpace2 = m_CollectibleMoveSpace2;
        m_CollectibleSpawner.m_SpawnTime2 = m_SpawnTime2;
        m_CollectibleSpawner.m_SpawnRadius2 = m_SpawnRadius2;

		// Refresh comes after every field is copied, so it works on the complete new
		// configuration.
		m_CollectibleSpawner.Refresh();
	} 

	void OnDrawGizmos() 
	{
		Gizmos.color = m_GizmoColor;
		// The box takes its size from the collider's world bounds but is centred on the transform,
		// not on bounds.center.
		Gizmos.DrawWireCube(transform.position, GetComponent<Collider>().bounds.size);
	}

}
