/*
 * Hands this pooled explosion back to CollectibleExplosionManager two seconds after each enable.
 */
using UnityEngine;

public class ExplosionPoolMember : MonoBehaviour 
{
	void OnEnable()
	{
		Invoke("ReturnYourself", 2.0f);
	}

	void OnDisable()
	{
		// Cancels a pending return if the object is disabled first.
		CancelInvoke();
	}

	void ReturnYourself () 
	{
		CollectibleExplosionManager.Instance.Return(gameObject);
	}
}
