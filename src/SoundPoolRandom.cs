/*
 * Jumps to a random clip index, and the same clip can come up again.
 */
using UnityEngine;
public class SoundPoolRandom : SoundPool
{
    public override void IncIndex()
    {
        // The int Random.Range excludes its upper bound, so this stays in 0 to Count - 1.
        m_Index = Random.Range(0, m_Sounds.Count);
    }
}
