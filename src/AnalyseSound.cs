using System;
using UnityEngine;


public class AnalyseSound : MonoBehaviour
{
	//---	PRIVATE	VARIABLES	---//
	private int sampleCount = 1024;
	private float sampleCountFactor;
	private float refValue = 0.1f;
	private float refValueFactor;
	private float rmsValue;
	private float dbValue;
	private float volumeLowLimit;
	/// <summary>
	/// With refValue 0.1, full-scale rms 1.0 gives 20 dB, which is 180 after the +160 offset, so
	/// this is the top of the range.
	/// </summary>
	private float volumeHighLimit = 180f;
	private float volumeRangeFactor;
	private float signalScale = 1f;
	
	private float outputA;
	public float fadeFactor;
	private float[] samples;
	
	//---	PROPERTIES	---//

	public float OutputA { get { return this.outputA; } }
	
	#region Unity_API
	// Use this for initialization
	void Start ()
	{
		this.samples = new float[this.sampleCount];
		// samples is sized here, so changing sampleCount later needs a new array as well as new
		// factors.
		this.UpdateFactors(); // collect factor values
	}

	/// <summary>
	/// Collects factor values. For eclusive use of developers
	/// </summary>
	public void UpdateFactors()
	{
		this.sampleCountFactor = 1f / this.sampleCount;
		this.refValueFactor = 1f / this.refValue;
		// The analysis multiplies by these reciprocals, so call this again after changing refValue
		// or the limits. Equal limits would divide by zero.
		this.volumeRangeFactor = 1f / (this.volumeHighLimit - this.volumeLowLimit);
	}
	
	#endregion
	
	#region Private_Utility
	
	/// <summary>
	/// Calculate a normalised linear value of input volume (0 to 1)
	/// </summary>
	private float VolumeAnalyse () {
		// Get all of our samples from the audio output.
		this.GetComponent<AudioSource>().GetOutputData(this.samples, 0);
		
		float sum_of_squares = 0f;
		for (int i = 0; i < this.sampleCount; i++) {
			sum_of_squares += (this.samples[i] * this.samples[i]); // sum squared samples
		}
		
		this.rmsValue = Mathf.Sqrt(sum_of_squares * this.sampleCountFactor); // rms = square root of average
		// Silence gives rms 0, so Log10 returns negative infinity, which the clamp below turns
		// into -160.
		this.dbValue = 20f * Mathf.Log10(this.rmsValue * this.refValueFactor); // calculate the db value
		
		if (this.dbValue < -160) 
		{ 
			this.dbValue = -160; // clamp it to -160dB min
		}
		
		// Convert the db value to a normalised linear amplitude.
		float newdb = this.dbValue + 160f;
		float volumeA = 0f;
		if (newdb > this.volumeHighLimit) {
			volumeA = 1f;
		} else if (newdb < this.volumeLowLimit) {
			volumeA = 0f;
		} else {
			// For example, rms 0.01 gives -20 dB, newdb 140 and volume 140/180 ≈ 0.78.
			volumeA = (newdb - this.volumeLowLimit) * this.volumeRangeFactor;
		}
		
		return volumeA; // return the normalised amplitude
	}
	
	#endregion

	// Update is called once per frame
	void Update ()
	{
		float volume = 0f;
		// A source that is not playing counts as silence.
		if (this.GetComponent<AudioSource>().isPlaying) {
			volume = Mathf.Clamp01(this.VolumeAnalyse() * this.signalScale);
		}

		if (this.fadeFactor > 0f) {
			// Eases toward the new volume: a higher fadeFactor follows faster, and zero or less
			// disables smoothing.
			this.outputA = Mathf.Lerp(this.outputA, volume, Time.deltaTime * this.fadeFactor);
		} else {
			this.outputA = volume;
		}
	}
	
	public bool m_debugGui;
	
	private void OnGUI()
	{
		if (this.m_debugGui)
		{
			GUILayout.BeginArea(new Rect(20f,20f,Screen.width-40,Screen.height-40), "Analyse Sound");
			GUILayout.Space(20f);
			GUILayout.HorizontalSlider(this.outputA, 0f, 1f);
			GUILayout.EndArea();
		}
	}
}
