/*
 * Base class for a pool of clips. GetClip advances the index by the subclass's IncIndex rule, then
 * returns the clip at that index.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class SoundPool : MonoBehaviour {

    public List<AudioClip>  m_Sounds;
    protected int           m_Index;

    public AudioClip GetClip()
    {
        // Advancing before reading means a numerical pool's first clip is at index 1, not 0.
        IncIndex();
        return m_Sounds[m_Index];
    }

    public int GetCurrentIndex()
    {
        return m_Index;
    }

    public abstract void IncIndex();
}
