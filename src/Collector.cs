/*
 * When a Collectible enters this trigger, it is always destroyed. If its m_Collision flag is set,
 * the gameplay speed is first reduced, 250 points are taken away and an explosion plays; the
 * needed references are found once in Start.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{
    private GamePlay m_GamePlayScript;
    private CameraShake m_CameraShakeScript;

	// Use this for initialization
	void Start ()
    {
        m_GamePlayScript = FindObjectOfType<GamePlay>();
        m_CameraShakeScript = FindObjectOfType<CameraShake>();
    }

    void OnTriggerEnter( Collider other )
    {
        Collectible collectible = other.GetComponent<Collectible>();

        if (collectible != null )
        {
            if(collectible.m_Collision)
            {
                m_GamePlayScript.SpeedReducer();
                PointManager.Instance.AddPoints(-250);
                ExplosionManager.Instance.Explode();
            }

            Destroy(other.gameObject);
        }
    }
}
