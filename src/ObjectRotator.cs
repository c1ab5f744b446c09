using UnityEngine;

public class ObjectRotator : MonoBehaviour {

    public Vector3 m_RotationSpeed;

	// Update is called once per frame
	void Update () {
        // Rotates by m_RotationSpeed in degrees per second on each axis, independent of frame
        // rate.
        transform.Rotate(m_RotationSpeed.x * Time.deltaTime, m_RotationSpeed.y * Time.deltaTime, m_RotationSpeed.z * Time.deltaTime);
	}
}
