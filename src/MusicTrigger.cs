/*
 * Loads this trigger's clip into the ANAMusic plugin while enabled and releases it when disabled.
 * On trigger entry it queues the clip on MusicPlayer m_NumberOfLoops times. A wire box gizmo shows
 * the collider.
 */
using UnityEngine;

public class MusicTrigger : MonoBehaviour 
{
    public AudioClip        m_ClipToPlay;
    public int              m_NumberOfLoops;

    private int             AndroidMusicID;

	public Color			m_GizmoColor = Color.red;
	
	void OnEnable()
	{
		// The plugin file name is the clip name with .wav appended.
		AndroidMusicID = ANAMusic.load(m_ClipToPlay.name + ".wav", false, false, null, false);
	}

	void OnDisable()
	{
		ANAMusic.release(AndroidMusicID);
	}

	void OnTriggerEnter()
	{
		MusicPlayer.Instance.AndroidChangeMusic(AndroidMusicID, m_NumberOfLoops);
	}


	void OnDrawGizmos() 
	{
		Gizmos.color = m_GizmoColor;
		Gizmos.DrawWireCube(transform.position, GetComponent<Collider>().bounds.size);
	}
}
