/*
 * Spins and drifts the object every frame; Explode plays the good or bad explosion sound returned
 * by the shared explosion manager, hides and disables every child renderer and collider, then
 * destroys the object after two seconds.
 */
using UnityEngine;

public class Collectible : MonoBehaviour {

	public float RotationSpeed;

	public Vector3 m_Translation = Vector3.zero;
	public bool m_Good = false;
	public bool m_Collision = false;
	public Space m_MoveSpace = Space.World;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        float rotAngle = RotationSpeed * Time.deltaTime;

        this.transform.Rotate(rotAngle,rotAngle,rotAngle);

		this.transform.Translate( m_Translation * Time.deltaTime, m_MoveSpace);
	}

	public void Explode()
	{
		if (m_Good) {
			// Sound je nach gut/schlecht abspielen
			GetComponent<AudioSource>().PlayOneShot(
				CollectibleExplosionManager.Instance.GoodExplosion (this.transform.position ));
		} else {
			// Sound je nach gut/schlecht abspielen
			GetComponent<AudioSource>().PlayOneShot(
				CollectibleExplosionManager.Instance.BadExplosion (this.transform.position ));
		}



		// The object is hidden instead of destroyed at once, so its AudioSource survives long
		// enough to play the one-shot sound.
		Renderer[] renderers = GetComponentsInChildren<Renderer >();
		
		foreach(Renderer rend in renderers)
		{
			rend.enabled = false;
		}
		Collider[] colliders = GetComponentsInChildren<Collider >();
		foreach(Collider col in colliders)
		{
			col.enabled = false;
		}

		Destroy(this.gameObject,2.0f);
	}

}
