// Stand-in for Unity's audio: clips hold samples, sources play them in game time (no device),
// and output and spectrum data are computed from what would be heard at 48000 Hz.
using System;
using System.Collections.Generic;
using FftSharp;

namespace UnityEngine
{
    public enum FFTWindow { BlackmanHarris }

    public static class AudioSettings
    {
        public static int outputSampleRate { get { return 48000; } }
    }

    public class AudioClip : Object
    {
        private float[] m_Data = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length { get { return samples / (float)frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency,
                m_Data = new float[lengthSamples * channels] };
        }

        // Data is interleaved by channel; writes and reads past the end wrap to the start.
        public bool SetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length && m_Data.Length > 0; i++)
            {
                m_Data[(offsetSamples * channels + i) % m_Data.Length] = data[i];
            }
            return true;
        }

        // The sample heard p_Time seconds after the clip started (0 before its start or past its end).
        internal float Sample(double p_Time, int p_Channel, bool p_Loop)
        {
            if (p_Time < 0 || samples == 0)
            {
                return 0;
            }
            long i = (long)(p_Time * frequency);
            if (p_Loop)
            {
                i %= samples;
            }
            else if (i >= samples)
            {
                return 0;
            }
            return m_Data[i * channels + Math.Min(p_Channel, channels - 1)];
        }
    }

    public class AudioSource : Behaviour
    {
        private class Shot
        {
            public AudioClip m_Clip;
            public double m_Time;
        }

        private float m_Volume = 1;
        private bool m_Playing;
        private bool m_AwakeChecked;
        private double m_Time; // seconds since the main clip started (negative while delayed)
        private List<Shot> m_Shots = new List<Shot>();

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool isPlaying { get { return m_Playing || m_Shots.Count > 0; } }
        // Name of the last clip started by Play, PlayDelayed or PlayOneShot (for the example's show).
        public string LastPlayed { get; private set; }

        public void Play()
        {
            PlayDelayed(0);
        }

        public void PlayDelayed(float delay)
        {
            if (clip == null)
            {
                return;
            }
            m_Playing = true;
            m_Time = -delay;
            LastPlayed = clip.name;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                m_Shots.Add(new Shot { m_Clip = clip });
                LastPlayed = clip.name;
            }
        }

        public void Stop()
        {
            m_Playing = false;
        }

        // The last samples.Length output samples of this source, main clip and one-shots mixed.
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples);
            Mix(samples, channel, 1);
        }

        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            float[] output = new float[2 * samples.Length];
            Mix(output, channel, 1);
            Spectrum(samples, output);
        }

        internal void Mix(float[] p_Buffer, int p_Channel, float p_Gain)
        {
            double rate = AudioSettings.outputSampleRate;
            for (int i = 0; i < p_Buffer.Length; i++)
            {
                double back = (p_Buffer.Length - i) / rate;
                float v = m_Playing && clip != null ? clip.Sample(m_Time - back, p_Channel, loop) : 0;
                foreach (Shot s in m_Shots)
                {
                    v += s.m_Clip.Sample(s.m_Time - back, p_Channel, false);
                }
                p_Buffer[i] += v * m_Volume * p_Gain;
            }
        }

        // FFT of p_Signal (a power of two long) through the one window the game asks for
        // (Blackman-Harris); bin i is i * rate / p_Signal.Length Hz.
        internal static void Spectrum(float[] p_Out, float[] p_Signal)
        {
            int n = p_Signal.Length;
            double[] w = BlackmanHarris(n);
            double[] x = new double[n];
            for (int i = 0; i < n; i++)
            {
                x[i] = p_Signal[i] * w[i];
            }
            System.Numerics.Complex[] f = FFT.Forward(x);
            for (int i = 0; i < p_Out.Length; i++)
            {
                p_Out[i] = (float)(f[i].Magnitude / n);
            }
        }

        // FftSharp has no four-term Blackman-Harris window.
        private static double[] BlackmanHarris(int p_N)
        {
            double[] w = new double[p_N];
            for (int i = 0; i < p_N; i++)
            {
                double a = 2 * Math.PI * i / (p_N - 1);
                w[i] = 0.35875 - 0.48829 * Math.Cos(a) + 0.14128 * Math.Cos(2 * a) - 0.01168 * Math.Cos(3 * a);
            }
            return w;
        }

        internal override void OnCloned()
        {
            // A clone starts silent and gets its own play-on-awake check.
            m_Shots = new List<Shot>();
            m_Playing = false;
            m_AwakeChecked = false;
        }

        internal static void Tick()
        {
            double dt = Time.deltaTime;
            foreach (AudioSource s in Host.Live<AudioSource>())
            {
                if (!s.enabled)
                {
                    continue;
                }
                // Unity plays on awake when the source is first enabled; here that check is made
                // once, in the first Tick that sees the source.
                if (!s.m_AwakeChecked)
                {
                    s.m_AwakeChecked = true;
                    if (s.playOnAwake && !s.m_Playing)
                    {
                        s.Play();
                    }
                }
                s.m_Time += dt;
                if (s.m_Playing && !s.loop && (s.clip == null || s.m_Time >= s.clip.length))
                {
                    s.m_Playing = false;
                }
                foreach (Shot shot in s.m_Shots)
                {
                    shot.m_Time += dt;
                }
                s.m_Shots.RemoveAll(shot => shot.m_Time >= shot.m_Clip.length);
            }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;

        // Spectrum of everything the enabled sources play, times the listener's volume.
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            float[] output = new float[2 * samples.Length];
            foreach (AudioSource s in Host.Live<AudioSource>())
            {
                if (s.enabled)
                {
                    s.Mix(output, channel, volume);
                }
            }
            AudioSource.Spectrum(samples, output);
        }

        internal static void ResetState()
        {
            volume = 1;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
    }

    public class AudioMixerGroup : Object
    {
    }
}
