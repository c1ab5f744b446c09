/*
 * Shows an average frame rate in a UI Text, updated every updateInterval seconds and colored red
 * below 10.
 */
using UnityEngine;

using UnityEngine.UI;

public class FPSVR : MonoBehaviour
{
	public float updateInterval = 0.5F;
    public Text m_UIText;

	private float accum;
	private int frames;
	private float timeleft;

	void  Start ()
	{
		timeleft = updateInterval;  
        m_UIText.enabled = true;
    }

	void  Update ()
	{
		timeleft -= Time.deltaTime;
		// Sums the instant rate, scaled by timeScale; for example, 30 frames of 1/60 s at
		// timeScale 1 sum to 1800, and 1800 / 30 = 60 FPS.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
        
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			m_UIText.text = format;

			if(fps < 10)
				m_UIText.color = Color.red;
			else if( fps < 30)
				m_UIText.color = Color.yellow;
			else
				m_UIText.color = Color.yellow;
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
