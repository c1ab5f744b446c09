/*
 * Each frame, sets this cube's emission color and light color to the inverse of
 * SENBDLGlobal.mainCube's glow color, whitened slightly and pulsing at a random speed and phase.
 */
using UnityEngine;

public class SENBDLGlowingOrbitingCube : MonoBehaviour {

	private float pulseSpeed;
	private float phase;

	private Vector3 Vec3(float x) {
		return new Vector3 (x, x, x);
	}

	// Use this for initialization
	void Start () {
		transform.localScale = Vec3 (1.5f);

		pulseSpeed = Random.Range(4.0f, 8.0f);
		phase = Random.Range(0.0f, Mathf.PI * 2.0f);
	}
	
	// Update is called once per frame
	void Update () {
		Color testColor = (SENBDLGlobal.mainCube.glowColor);

		testColor.r = 1.0f - testColor.r;
		testColor.g = 1.0f - testColor.g;
		testColor.b = 1.0f - testColor.b;

		testColor = Color.Lerp (testColor, Color.white, 0.1f);
		
		// The base term runs from 0.02 to 1.0, so after squaring the brightness factor ranges from
		// 0.0004 to 1.
		testColor *= Mathf.Pow (
				Mathf.Sin (Time.time * pulseSpeed + phase) * 0.49f + 0.51f,
				2.0f);

		GetComponent<Renderer>().material.SetColor ("_EmissionColor", testColor);
		
		GetComponent<Light>().color = testColor;

	}
}
