/*
 * Builds a music player whose intro, outro and level pools each hold three one-second clips, and
 * reads what is playing from the first line of its debug text. Tests queue themes or clips and
 * step across clip boundaries to check the play order; one also puts a music zone in the player's
 * path.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class MusicTests : World
{
    private Text m_Debug;

    // A music player (and what p_Also makes) whose intro, outro and four level pools hold three one-second clips each.
    private void Player(System.Action p_Also = null)
    {
        Scene(() =>
        {
            // p_Also runs first, so the objects it makes are built in the same scene as the
            // player.
            p_Also?.Invoke();
            GameObject t_Object = new GameObject("MusicPlayer");
            MusicPlayer t_Player = t_Object.AddComponent<MusicPlayer>();
            t_Player.m_MixerToUse = new AudioMixer();
            t_Player.m_AthmosClip = GameScenes.Clip("Athmos", 1, 100);
            t_Player.m_IntroClip = Pool(t_Object, "Intro");
            t_Player.m_OutroClip = Pool(t_Object, "Outro");
            t_Player.m_GameLevelAudio = Enumerable.Range(0, 4).Select(i => Pool(t_Object, "Level" + i)).ToList();
            t_Player.m_DebugText = m_Debug = Make<Text>("Debug");
        });
    }

    private static SoundPool Pool(GameObject p_Object, string p_Name)
    {
        SoundPool t_Pool = p_Object.AddComponent<SoundPoolNumerical>();
        t_Pool.m_Sounds = Enumerable.Range(0, 3).Select(i => GameScenes.Clip(p_Name + "_" + i, 1, 220)).ToList();
        return t_Pool;
    }

    private string Playing { get { return m_Debug.text.Split('\n')[0]; } }

    [Fact]
    public void PlaysThePoolInOrderAndQueuedThemesFirst()
    {
        Player();
        Host.Step();
        Assert.Equal("Playing: Intro_1", Playing);
        // A theme change waits for the clip that is playing: Intro_1 still plays at 0.5 s, Level2
        // starts once that clip ends, and the numerical pool goes 1, 2 and then wraps to 0.
        MusicPlayer.Instance.ChangeMusic(MusicType.Level2);
        Host.Run(0.5f);
        Assert.Equal("Playing: Intro_1", Playing);
        Host.Run(0.6f);
        Assert.Equal("Playing: Level2_1", Playing);
        Host.Run(1);
        Assert.Equal("Playing: Level2_2", Playing);
        Host.Run(1);
        Assert.Equal("Playing: Level2_0", Playing);
    }

    [Fact]
    public void AskingForTheCurrentThemeQueuesNothing()
    {
        Player();
        Host.Step();
        // Intro is already playing, so asking for it queues nothing; Outro follows, then the
        // one-second jingle (48000 samples at 48000 Hz) plays over two clip lengths, and then the
        // outro pool goes on with its next clip.
        MusicPlayer.Instance.ChangeMusic(MusicType.Intro);
        MusicPlayer.Instance.ChangeMusic(MusicType.Outro);
        MusicPlayer.Instance.ChangeMusic(AudioClip.Create("Jingle", 48000, 1, 48000, false), 2);
        Host.Run(1.1f);
        Assert.Equal("Playing: Outro_1", Playing);
        Host.Run(1);
        Assert.Equal("Playing: Jingle\nUp next: PEEK: Jingle", m_Debug.text);
        Host.Run(1);
        Assert.Equal("Playing: Jingle", Playing);
        Host.Run(1);
        Assert.Equal("Playing: Outro_2", Playing);
    }

    [Fact]
    public void ZoneClipPlaysItsLoopsThroughThePluginBeforeTheQueue()
    {
        // Writes a two-second wav named after the zone clip into the test folder.
        File.WriteAllBytes(Path.Combine(m_Folder, "Zone.wav"), GameScenes.Wav(2));
        Rigidbody t_Body = null;
        Player(() =>
        {
            MusicTrigger t_Zone = Make<MusicTrigger>("Zone");
            t_Zone.m_ClipToPlay = GameScenes.Clip("Zone", 1, 220);
            t_Zone.m_NumberOfLoops = 2;
            t_Zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            t_Body = Make<Rigidbody>("Player");
            t_Body.isKinematic = true;
            t_Body.gameObject.AddComponent<BoxCollider>();
            // The body starts 10 units from the zone and moves into its trigger only after Level1
            // is requested.
            t_Body.transform.position = new Vector3(0, 0, -10);
        });
        Host.Step();
        MusicPlayer.Instance.ChangeMusic(MusicType.Level1);
        t_Body.transform.position = Vector3.zero;
        Host.Run(1.1f);
        // The zone clip goes through the plugin once for each of its two loops while the debug
        // text still shows Intro_1; the queued Level1 follows.
        Assert.Single(Regex.Matches(Log, "ANAMusic.play: Zone.wav"));
        Host.Run(2);
        Assert.Equal(2, Regex.Matches(Log, "ANAMusic.play: Zone.wav").Count);
        Assert.Equal("Playing: Intro_1", Playing);
        Host.Run(2);
        Assert.Equal("Playing: Level1_1", Playing);
    }
}
