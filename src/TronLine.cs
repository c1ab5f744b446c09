using UnityEngine;

// One line of the Tron effect; Tron sets its speed.
public class TronLine : MonoBehaviour
{
	public float m_Speed;

	void Update()
	{
		// Moves along the line's own forward axis.
		transform.Translate(Vector3.forward * m_Speed);
	}
}
