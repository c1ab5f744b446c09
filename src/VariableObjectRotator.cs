/*
 * Each frame, rotates theObject by m_RotationSpeed, in degrees per second on each axis.
 */
using UnityEngine;

public class VariableObjectRotator : MonoBehaviour {

	public Vector3 m_RotationSpeed;
	public Transform theObject;

	void Update () {

		theObject.transform.Rotate ((m_RotationSpeed.x * Time.deltaTime),(m_RotationSpeed.y * Time.deltaTime),(m_RotationSpeed.z * Time.deltaTime));

	}
}
