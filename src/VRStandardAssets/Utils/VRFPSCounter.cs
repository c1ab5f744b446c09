using UnityEngine;
using UnityEngine.UI;

namespace VRStandardAssets.Utils
{
	// Simple frames per second counter.
	// Attach to a Text UI game object to use.

	public class VRFPSCounter : MonoBehaviour
	{
		float m_DeltaTime;
		Text m_Text;
		const float k_SmoothingCoef = 0.1f;

		
		void Start()
		{
			m_Text = GetComponent<Text>();
		}


		void Update()
		{
			// This is an exponential moving average that moves 10% toward the latest frame time.
			// For example, 0.02 then 0.01 gives 0.019.
			m_DeltaTime += (Time.deltaTime - m_DeltaTime) * k_SmoothingCoef;

			var fps = 1.0f / m_DeltaTime;

			m_Text.text = Mathf.FloorToInt(fps) + " fps";

			// Toggle counter on and off
			if (Input.GetKeyDown(KeyCode.F))
			{
				m_Text.enabled = !m_Text.enabled;
			}
		}
	}
}
