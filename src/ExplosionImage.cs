/*
 * Plays one of five explosion animations, picked at random, through Animator triggers on the same
 * object.
 */
using UnityEngine;

using UnityEngine.UI;

public class ExplosionImage : MonoBehaviour
{
    Image m_ExplosionImage;
    Animator m_Animator;

	// Use this for initialization
	void Awake ()
    {
        m_ExplosionImage = GetComponent<Image>();
        m_Animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void PlayExplosion()
    {
        int randomExplosion = Random.Range(1, 6);

        // Random.Range(1, 6) gives 1–5; 1 maps to the trigger "Explode" and 2–5 to "Explode2"
        // through "Explode5".
        m_Animator.SetTrigger("Explode" + (randomExplosion > 1 ? randomExplosion.ToString() : ""));
    }
}
