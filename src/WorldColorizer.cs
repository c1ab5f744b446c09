/*
 * When something enters this trigger, takes ObjectColorizer's current color and eases the fog and
 * every camera's background toward it until they match.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldColorizer : MonoBehaviour
{
	private Color m_DestColor;
	private List<Camera> m_Cameras;
	private bool Colorize;

	void Start ()
	{
		m_Cameras = new List<Camera>(FindObjectsOfType<Camera>());
	}

	void Update ()
	{
		if (Colorize) {
			// Covers 1.5 × deltaTime of the remaining gap each frame, about 2.5% at 60 fps.
			Color testColor = Color.Lerp (m_Cameras [0].backgroundColor, m_DestColor, Time.deltaTime * 1.5f);

			RenderSettings.fogColor = testColor;

			for (int i = 0; i < m_Cameras.Count; i++) {
				m_Cameras [i].backgroundColor = testColor;
			}


			// The first camera stands for all cameras, since they all receive the same color.
			if (m_Cameras [0].backgroundColor.Equals (m_DestColor)) {
				Colorize = false;
			}
		}
	}

	void OnTriggerEnter ()
	{
		Colorize = true;
		m_DestColor = FindObjectOfType<ObjectColorizer> ().m_CurrentColor;


	}
}
