/*
 * Each frame, plays the attached AudioSource when P is pressed, measures its output loudness as
 * RMS and decibels, and estimates the dominant pitch from its spectrum. Results go into the public
 * fields and, if a GUIText is assigned, onto the screen. Start must run first, since it allocates
 * both buffers and reads the output sample rate.
 */
using UnityEngine;

public class AudioAnalyser : MonoBehaviour
{
	/// <summary>
	/// Used as the length of both buffers, and Unity's GetSpectrumData needs a power of two from 64
	/// to 8192.
	/// </summary>
	public int qSamples = 1024;
	public float refValue = 0.1f;
	public float threshold = 0.02f;
	public GUIText display;
	
	public float rmsValue;
	public float dbValue;
	public float pitchValue;
	
	private float[] samples;
	private float[] spectrum;
	private float fSample;
	
	void Start()
	{
		this.samples = new float[this.qSamples];
		this.spectrum = new float[this.qSamples];
		this.fSample = AudioSettings.outputSampleRate;
	}
	
	private void AnalyzeSound() 
	{
		this.GetComponent<AudioSource>().GetOutputData(this.samples, 0);
		int i;
		
		// Root Mean Square calculation
		float sum = 0.0f;
		for (i = 0; i < this.qSamples; i++) {
			sum += this.samples[i]*this.samples[i]; // sum squared samples
		}
		this.rmsValue = Mathf.Sqrt(sum/this.qSamples); // rms = square root of average
		// dB is relative to refValue. With 0.1, an RMS of 0.1 gives 0 dB and 0.01 gives -20 dB.
		// Silence gives log10(0) = -infinity, which the clamp below turns into -160.
		this.dbValue = 20.0f * Mathf.Log10(this.rmsValue/this.refValue); // calculate the db value
		if (this.dbValue < -160) {
			this.dbValue = -160; // clamp it to -160dB min
		}
		
		// get sound spectrum
		this.GetComponent<AudioSource>().GetSpectrumData(this.spectrum, 0, FFTWindow.BlackmanHarris);
		float maxValue = 0.0f;
		int maxIndex = 0;
		for (i = 0; i < this.qSamples; i++) {
			// Bins at or below threshold are never chosen, so a quiet spectrum leaves maxIndex at
			// 0 and the pitch at 0 Hz.
			if (spectrum[i] > maxValue && spectrum[i] > this.threshold) {
				maxValue = spectrum[i];
				maxIndex = i;
			}
		}

		// Interpolate index using neighbours for a more accurate result
		float freqN = maxIndex;
		if (maxIndex > 0 && maxIndex < this.qSamples-1) {
			float dL = spectrum[maxIndex-1]/spectrum[maxIndex];
			float dR = spectrum[maxIndex+1]/spectrum[maxIndex];
			// Shifts the peak toward the louder neighbour. Equal neighbours give dR² - dL² = 0 and
			// no shift.
			freqN += 0.5f * (dR*dR - dL*dL);
		}
		// Bins span 0 to half the sample rate. At 48000 Hz with 1024 bins, bin 10 is 10 * 24000 /
		// 1024 ≈ 234 Hz.
		this.pitchValue = freqN * (this.fSample/2) / this.qSamples; // convert index to frequency
	}

	void Update()
	{
		if (Input.GetKeyDown("p"))
		{
			this.GetComponent<AudioSource>().Play();
		}
		this.AnalyzeSound();
		if (this.display)
		{
			this.display.text = "RMS: " + this.rmsValue.ToString("F2") + " (" + this.dbValue.ToString("F1") + " dB)\n" +
				"Pitch: " + this.pitchValue.ToString("F0") + " Hz";
		}
	}
}
