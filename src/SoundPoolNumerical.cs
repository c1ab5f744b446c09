/*
 * Walks the clips in order with wraparound: with 3 clips, 0→1→2→0.
 */
using UnityEngine;

public class SoundPoolNumerical : SoundPool
{
    public override void IncIndex()
    {
        m_Index = (m_Index + 1) % m_Sounds.Count;
    }
}
