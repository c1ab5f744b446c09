/*
 * Checks three audio-driven components against generated tone clips: a pitch detector that reads
 * nothing until playback starts, a volume analyser compared across two amplitudes, and a spectrum
 * city whose child blocks scale with the music. Each test builds its objects inside Scene and then
 * advances the host clock.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests : World
{
    /// <summary>
    /// Makes a named object with a looping source for the clip, so the tone keeps sounding for
    /// every frame the host runs.
    /// </summary>
    private static AudioSource Source(string p_Name, AudioClip p_Clip)
    {
        AudioSource t_Source = Make<AudioSource>(p_Name);
        t_Source.clip = p_Clip;
        t_Source.loop = true;
        return t_Source;
    }

    [Fact]
    public void AudioAnalyserFindsThePitchOnceTheClipPlays()
    {
        AudioAnalyser t_Analyser = null;
        Scene(() =>
        {
            AudioSource t_Source = Source("Tone", GameScenes.Clip("A4", 1, 440, 0.5f));
            // With play on awake off, the pitch stays at zero until P is pressed and playback
            // starts.
            t_Source.playOnAwake = false;
            t_Analyser = t_Source.gameObject.AddComponent<AudioAnalyser>();
            t_Analyser.display = t_Source.gameObject.AddComponent<GUIText>();
        });
        Host.Run(0.2f);
        Assert.Equal(0, t_Analyser.pitchValue);
        Host.Press(KeyCode.P);
        Host.Run(0.2f);
        Assert.InRange(t_Analyser.pitchValue, 440 - 23.4f, 440 + 23.4f);
        Assert.EndsWith("Pitch: " + t_Analyser.pitchValue.ToString("F0") + " Hz", t_Analyser.display.text);
    }

    [Fact]
    public void AnalyseSoundGivesALouderClipAHigherVolume()
    {
        AnalyseSound t_Quiet = null, t_Loud = null;
        Scene(() =>
        {
            t_Quiet = Source("Quiet", GameScenes.Clip("Quiet", 1, 300, 0.02f)).gameObject.AddComponent<AnalyseSound>();
            t_Loud = Source("Loud", GameScenes.Clip("Loud", 1, 300, 0.5f)).gameObject.AddComponent<AnalyseSound>();
            t_Loud.m_debugGui = true;
        });
        Host.Run(0.2f);
        // The quiet clip has amplitude 0.02 and the loud one 0.5, so the quiet reading must be
        // above 0.01 and at least 0.05 below the loud one.
        Assert.InRange(t_Quiet.OutputA, 0.01f, t_Loud.OutputA - 0.05f);
        Assert.Contains("Area: Analyse Sound", GUI.Drawn);
    }

    [Fact]
    public void AudioCityRaisesItsBuildingsWithTheSpectrum()
    {
        AudioCity t_City = null;
        Scene(() =>
        {
            Source("Music", GameScenes.Clip("Music", 1, 100));
            t_City = Make<AudioCity>("City");
            t_City.m_Spacing = new Vector2(1, 1);
            t_City.m_Scaling = new Vector3(1, 10, 1);
            t_City.m_Depth = 2;
            t_City.m_SpectrumWidth = 8;
            t_City.m_Material = new Material(Shader.Find("Standard"));
        });
        Host.Run(0.1f);
        // GetComponentsInChildren also returns the city's own transform, which Skip(1) drops;
        // depth 2 times spectrum width 8 gives the 16 buildings.
        Transform[] t_Buildings = t_City.GetComponentsInChildren<Transform>().Skip(1).ToArray();
        Assert.Equal(16, t_Buildings.Length);
        Assert.Contains(t_Buildings, b => b.localScale.y > 0.1f);
    }
}
