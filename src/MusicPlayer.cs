/*
 * Singleton music player with two sources. One loops an atmosphere clip; the other plays one music
 * clip at a time and picks the next when the current clip's length has elapsed. Update gives
 * priority to the ANAMusic plugin queue, then to queued AudioClips. With both queues empty, it
 * draws another clip from the SoundPool chosen by m_CurrentlyPlaying. ChangeMusic and
 * AndroidChangeMusic only add to the queues. Awake must run before Update, because it creates both
 * sources and both queues.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Audio;



public class MusicPlayer : MonoBehaviour {

    static MusicPlayer s_Instance = null;

    public static MusicPlayer Instance
    {
        get
        {
            // Resolution order: the cached instance, then any in the scene, then a new one from
            // the Prefabs/MusicPlayer resource.
            if (s_Instance == null)
            {
                s_Instance = GameObject.FindObjectOfType(typeof(MusicPlayer)) as MusicPlayer;
            }

            if (s_Instance == null)
            {
                GameObject obj = Instantiate(Resources.Load("Prefabs/MusicPlayer")) as GameObject;
                s_Instance = obj.GetComponent<MusicPlayer>();
                // Unity runs Awake during Instantiate for an active object. Start is called by
                // hand here so that m_CurrentlyPlaying is set to Intro before the caller uses the
                // instance.
                s_Instance.Start();
            }

            return s_Instance;
        }
    }

    public AudioMixer m_MixerToUse;

    public AudioClip m_AthmosClip;
    public float m_AtmosMusicVolume;

    public SoundPool   m_IntroClip;
    public SoundPool   m_OutroClip;
    public List<SoundPool>   m_GameLevelAudio;
    
    public float m_MusicVolume;

	public Text m_DebugText;

    private Queue<AudioClip>    m_AudioCue;

    private AudioSource         m_MusicSource;
    private AudioSource         m_AthmosSource;
    private int                 m_CurrentlyPlaying;

    //For Android
    private Queue<int>          m_AndroidAudioQueue;    //How much, and what is to be played in the future.
    private List<int>           m_AndroidMusicFileList; //All of the AndroidMusicIDs get placed here, so that you don't need to open and close the files constantly.
    private int                 m_CurrentlyPlayingIndex;
    private float               m_NextSongTime;
    private string              m_CurrentSongName;  //Debug script purposes only.
	
	public void OnApplicationQuit()
	{
		s_Instance = null;
	}

	void Awake()
    {

        m_CurrentSongName = string.Empty;
        m_NextSongTime = 0.0f;
        m_AndroidAudioQueue = new Queue<int>();

		//Setting initial values for non-android stuffies.
        m_AudioCue = new Queue<AudioClip>();
        m_AthmosSource = gameObject.AddComponent<AudioSource>();
        // Both sources route through the mixer's output group.
        m_AthmosSource.outputAudioMixerGroup = m_MixerToUse.outputAudioMixerGroup;
        m_AthmosSource.clip = m_AthmosClip;
        m_AthmosSource.loop = true;
        m_AthmosSource.volume = m_AtmosMusicVolume;
        m_AthmosSource.Play();

        m_MusicSource = gameObject.AddComponent<AudioSource>();
        m_MusicSource.outputAudioMixerGroup = m_MixerToUse.outputAudioMixerGroup;
        m_MusicSource.loop = false;
        // No looping here: Update starts each clip itself and times the next one from clip length.
        m_MusicSource.playOnAwake = false;
        m_MusicSource.volume = m_MusicVolume;
    }

    void Start()
    {
        m_CurrentlyPlaying = (int)MusicType.Intro;
    }

    void Update()
    {
        // m_NextSongTime starts at 0, so the first Update starts music straight away.
        if (Time.time > m_NextSongTime)
        {
            // Trigger clips, queued as negated music IDs, play first through the Android plugin.
            if (m_AndroidAudioQueue.Count > 0)
            {
                // AndroidChangeMusic stores IDs negated; negating again recovers them. ID 3 is
                // queued as -3 and played as 3.
                int t_MusicID = -m_AndroidAudioQueue.Dequeue();
                ANAMusic.play(t_MusicID);
                // Dividing by 1000 treats the plugin's duration as milliseconds.
                m_NextSongTime = Time.time + ANAMusic.getDuration(t_MusicID) / 1000.0f;
                // Returning here means queued plugin music must all finish before any Unity clip
                // plays.
                return;
            }
            if (m_AudioCue.Count > 0)
            {
                m_MusicSource.clip = m_AudioCue.Dequeue();
            }
            else
            {
                // Level0 to Level3 (values 0 to 3) index m_GameLevelAudio directly. Intro and
                // Outro have their own pools.
                if (m_CurrentlyPlaying == (int)MusicType.Intro)
                    m_MusicSource.clip = m_IntroClip.GetClip();

                else if (m_CurrentlyPlaying == (int)MusicType.Outro)
                    m_MusicSource.clip = m_OutroClip.GetClip();

                else
                    m_MusicSource.clip = m_GameLevelAudio[m_CurrentlyPlaying].GetClip();
            }



            m_CurrentSongName = m_MusicSource.clip.name;
			m_MusicSource.PlayOneShot(m_MusicSource.clip);
            m_NextSongTime = Time.time + m_MusicSource.clip.length;

			// With an empty queue the label says REPEAT, yet the next pick is a new draw from the
			// current pool.
			m_DebugText.text = "Playing: " + m_CurrentSongName + "\nUp next: " + (m_AudioCue.Count > 0 ? "PEEK: " + m_AudioCue.Peek().name : "REPEAT " + m_CurrentSongName);
        }
    }


    public void ChangeMusic(MusicType p_Intensity)
    {
        // Asking for the type already playing queues nothing, so repeated calls add no duplicates.
        if ((int)p_Intensity == m_CurrentlyPlaying)
            return;
        
        // Set before queuing, so once the queued clip ends, Update keeps drawing from the new
        // type's pool.
        m_CurrentlyPlaying = (int)p_Intensity;
        switch (p_Intensity)
        {
            case MusicType.Intro:
                m_AudioCue.Enqueue(m_IntroClip.GetClip());
            break;

            case MusicType.Outro:
                m_AudioCue.Enqueue(m_OutroClip.GetClip());
            break;

            case MusicType.Level0:
            case MusicType.Level1:
            case MusicType.Level2:
            case MusicType.Level3:
                m_AudioCue.Enqueue(m_GameLevelAudio[(int)p_Intensity].GetClip());
                break;

            // Reached only by int values cast outside the named members, which queue the
            // atmosphere clip.
            default:
                m_AudioCue.Enqueue(m_AthmosClip);
            break;
        }
    }

    public void ChangeMusic(AudioClip p_ClipToPlay, int p_NumberOfLoops)
    {
        // A loop count of zero or less queues nothing.
        for (int i = 0; i < p_NumberOfLoops; ++i)
            m_AudioCue.Enqueue(p_ClipToPlay);
    }

    public void AndroidChangeMusic(int p_MusicID, int p_NumberOfLoops)
    {
        for (int i = 0; i < p_NumberOfLoops; ++i)
            m_AndroidAudioQueue.Enqueue(-p_MusicID);
    }

    /// <summary>
    /// The three AndroidGet methods return an index into one flat list ordered intro, outro, then
    /// each level. A numerical pool gives the slot after its current index without advancing it: 3
    /// intro sounds at index 2 give (2 + 1) % 3 = 0. A random pool gives any slot.
    /// </summary>
    private int AndroidGetIntroClip()
    {
        int index = 0;
        if (m_IntroClip.GetType() == typeof(SoundPoolNumerical))
        {
            index = (m_IntroClip.GetCurrentIndex() + 1) % m_IntroClip.m_Sounds.Count;
        }
        else
        {
            index = Random.Range(0, m_IntroClip.m_Sounds.Count);
        }

        return index;
    }

    private int AndroidGetOutroClip()
    {
        // Outro slots follow every intro slot, so they start at the intro count.
        int index = m_IntroClip.m_Sounds.Count;
        if (m_OutroClip.GetType() == typeof(SoundPoolNumerical))
        {
            index += (m_OutroClip.GetCurrentIndex() + 1) % m_OutroClip.m_Sounds.Count;
        }
        else
        {
            index += Random.Range(0, m_OutroClip.m_Sounds.Count);
        }

        return index;
    }

    private int AndroidGetGameLevelAudio(int p_LevelIndex)
    {
        // With 2 intro, 3 outro and level sizes 4 and 5, level 1 starts at 2 + 3 + 4 = 9, then the
        // pick within level 1 is added.
        int index = m_IntroClip.m_Sounds.Count + m_OutroClip.m_Sounds.Count;

        for (int i = 0; i < p_LevelIndex; ++i)
        {
            index += m_GameLevelAudio[i].m_Sounds.Count;
        }

        if (m_GameLevelAudio[p_LevelIndex].GetType() == typeof(SoundPoolNumerical))
        {
            index += (m_GameLevelAudio[p_LevelIndex].GetCurrentIndex() + 1) % m_GameLevelAudio[p_LevelIndex].m_Sounds.Count;
        }
        else
        {
            index += Random.Range(0, m_GameLevelAudio[p_LevelIndex].m_Sounds.Count);
        }

        return index;
    }
}

// The level values index m_GameLevelAudio.
public enum MusicType
{
    Level0 = 0,
    Level1,
    Level2,
    Level3,
    /// <summary>
    /// Intro and Outro take the values 4 and 5, after the level indices.
    /// </summary>
    Intro,
    Outro
}
