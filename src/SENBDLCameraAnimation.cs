/*
 * Each frame, moves the camera around the world origin and keeps it facing the origin, spinning
 * about a random direction picked at start.
 */
using UnityEngine;

public class SENBDLCameraAnimation : MonoBehaviour {

	private Vector3 randomRotation;
	private Vector3 randomModRotation;

	// Use this for initialization
	void Start () {

		randomRotation = new Vector3(
				Random.Range (-1.0f, 1.0f),
				Random.Range (-1.0f, 1.0f),
				Random.Range (-1.0f, 1.0f)
				);

		randomRotation = Vector3.Normalize (randomRotation);

		randomModRotation = new Vector3(
				Random.Range (-1.0f, 1.0f),
				Random.Range (-1.0f, 1.0f),
				Random.Range (-1.0f, 1.0f)
				);

		randomModRotation = Vector3.Normalize (randomModRotation);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		float baseDistance = 15.0f;

		// Adds 0 to 35 units of distance over a 30 second cycle; at time 0 the cosine is 1, so the
		// camera starts 15 + 35 = 50 units out.
		float zoomAmount = Mathf.Pow (Mathf.Cos (Time.time * Mathf.PI / 15.0f) * 0.5f + 0.5f, 3) * 35.0f;

		// Rotates the up vector by Euler angles that grow 25 degrees per second along the random
		// axis.
		Vector3 rotation = Quaternion.Euler (randomRotation * Time.time * 25.0f) * (Vector3.up * (baseDistance + zoomAmount));

		transform.position = rotation;
		transform.LookAt (Vector3.zero);
	}
}
