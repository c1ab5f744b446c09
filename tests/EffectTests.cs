/*
 * Plays the race scene through its effect components: spawner zones, exploding packets and their
 * pooled explosions, collision penalties, scenery tied to the race clock, leaving with Escape, and
 * the debug counters and screenshots. Most tests start with Race, often Freeze, then spawn packets
 * at chosen positions, step or run the host and find the objects to check by name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using Xunit;
using Object = UnityEngine.Object;

public class EffectTests : World
{
    [Fact]
    public void EnteringASpawnerZoneHandsTheSpawnerItsSettings()
    {
        Race();
        CollectibleSpawner t_Spawner = Object.FindObjectOfType<CollectibleSpawner>();
        Assert.False(t_Spawner.enabled);
        // After three seconds of racing the spawner has been enabled and handed a good-heavy
        // distribution, a 1.5 s spawn time, a radius of 3 and a running SpawnGood invoke.
        Host.Run(3);
        Assert.True(t_Spawner.enabled);
        Assert.Equal(DistributionMode.Good75Bad25, t_Spawner.m_CurrentDistributionMode);
        Assert.Equal(1.5f, t_Spawner.m_SpawnTime2);
        Assert.Equal(3, t_Spawner.m_SpawnRadius2);
        Assert.True(t_Spawner.IsInvoking("SpawnGood"));
    }

    [Fact]
    public void PacketsSpinDriftAndExplodeFromThePoolThatTakesItsMemberBack()
    {
        Race();
        Freeze();
        Collectible t_Item = Spawn("CollectibleGood", new Vector3(20, 0, 0));
        // One unit per second upward, so after one second the packet has risen by 1 to two
        // decimals and has also rotated.
        t_Item.m_Translation = new Vector3(0, 1, 0);
        Vector3 t_Start = t_Item.transform.position;
        Host.Run(1);
        Assert.Equal(1, t_Item.transform.position.y - t_Start.y, 2);
        Assert.NotEqual(Quaternion.identity, t_Item.transform.rotation);
        // Exploding moves the pooled explosion to the packet and plays it, plays a hit sound, and
        // hides the packet and turns off its collider without destroying it yet.
        t_Item.Explode();
        GameObject t_Explosion = GameObject.Find("GOODPOOL");
        Assert.Equal(t_Item.transform.position, t_Explosion.transform.position);
        Assert.True(t_Explosion.GetComponent<ParticleSystem>().isPlaying);
        Assert.StartsWith("Hit", t_Item.GetComponent<AudioSource>().LastPlayed);
        Assert.False(t_Item.GetComponent<Renderer>().enabled);
        Assert.False(t_Item.GetComponent<Collider>().enabled);
        // More packets than the pool holds: the last one still plays its sound, hides and goes.
        Collectible[] t_More = Enumerable.Range(0, 8).Select(i => Spawn("CollectibleGood", new Vector3(20, i, 0))).ToArray();
        foreach (Collectible t_Other in t_More)
        {
            t_Other.Explode();
        }
        Assert.StartsWith("Hit", t_More[7].GetComponent<AudioSource>().LastPlayed);
        Assert.False(t_More[7].GetComponent<Renderer>().enabled);
        // Just over two seconds later the packets are destroyed and the pooled explosion is
        // inactive again.
        Host.Run(2.1f);
        Assert.True(t_Item == null && t_More[7] == null);
        Assert.False(t_Explosion.activeSelf);
    }

    [Fact]
    public void ACollidingPacketSlowsCostsTwoHundredFiftyAndExplodesOnScreen()
    {
        GamePlay t_Game = Race();
        Freeze();
        Spawn("CollectibleGood", new Vector3(4, 0, 4));
        Host.Step();
        Click();
        int t_Points = PointManager.Instance.GetPoints();
        // All three packets lie within 0.3 of the origin and collide in one step; the two bad ones
        // cost 250 each, hence 500, and two explosion images appear.
        Collectible t_Bad = Spawn("CollectibleBad", Vector3.zero);
        Collectible t_Good = Spawn("CollectibleGood", new Vector3(0, 0.3f, 0));
        Collectible t_Second = Spawn("CollectibleBad", new Vector3(0, -0.3f, 0));
        Host.Step();
        Assert.True(t_Bad == null && t_Good == null && t_Second == null);
        Assert.Equal(t_Points - 500, PointManager.Instance.GetPoints());
        // Two slow-downs of 0.125 reach the speed floor.
        Assert.Equal(0.5f, ValueManager.Instance.GetCurrentAnimation().speed, 3);
        ExplosionImage[] t_Images = Object.FindObjectsOfType<ExplosionImage>();
        Assert.Equal(2, t_Images.Length);
        GameObject t_Image = t_Images[0].gameObject;
        // The trigger is Explode or Explode2 to Explode5, so the animation comes from up to five
        // variants.
        Assert.Matches("^Explode[2-5]?$", t_Image.GetComponent<Animator>().LastTrigger);
        Assert.Equal("Crash", GameObject.Find("ExplosionManager").GetComponent<AudioSource>().LastPlayed);
        // Right after the crash the grid image's alpha reads 0.6 to one decimal.
        Assert.Equal(0.6f, GameObject.Find("Grid").GetComponent<Image>().CurrentAlpha, 1);
        Host.Run(2.1f);
        Assert.Empty(Object.FindObjectsOfType<ExplosionImage>());
    }

    [Fact]
    public void TheEffectsBesideTheTrackMove()
    {
        Race();
        Host.SetAxis("Vertical", 1);
        Host.SetAxis("Mouse X", 0.01f);
        Transform t_Mill = GameObject.Find("Windmill").transform;
        Animator t_Animator = t_Mill.GetComponent<Animator>();
        Assert.Equal(0, t_Animator.GetFloat("VariableAnimSpeed"));
        Vector3 t_Drone = GameObject.Find("Drone").transform.position;
        float t_MillAngle = t_Mill.eulerAngles.z;
        float t_ArrowAngle = GameObject.Find("Arrows").transform.eulerAngles.y;
        Vector3 t_Orbit = GameObject.Find("SENBDL Camera").transform.position;
        Light t_Glow = GameObject.Find("GlowCube").GetComponent<Light>();
        Color t_GlowColor = t_Glow.color;
        TronLine[] t_Lines = Object.FindObjectsOfType<TronLine>();
        Vector3 t_Line = t_Lines[0].transform.position;
        // Jumping the race animation to 7.8 s and then to 9.8 s moves the windmill's speed
        // parameter from 0 to 0.1 and then to 1.
        ValueManager.Instance.GetCurrentAnimation().time = 7.8f;
        Host.Run(1);
        Assert.Equal(0.1f, t_Animator.GetFloat("VariableAnimSpeed"));
        ValueManager.Instance.GetCurrentAnimation().time = 9.8f;
        Host.Run(1);
        Assert.Equal(1, t_Animator.GetFloat("VariableAnimSpeed"));
        // In the last second the windmill turned 60 degrees about z and the arrows 180 about y,
        // while the drone, orbit camera, glow light and lines all moved or changed.
        Assert.Equal(60, t_Mill.eulerAngles.z - t_MillAngle, 0);
        Assert.Equal(180, GameObject.Find("Arrows").transform.eulerAngles.y - t_ArrowAngle, 0);
        Assert.True(GameObject.Find("Drone").transform.position.z > t_Drone.z + 0.1f);
        Assert.NotEqual(0, GameObject.Find("Drone").transform.eulerAngles.y);
        Assert.NotEqual(t_Orbit, GameObject.Find("SENBDL Camera").transform.position);
        Assert.NotEqual(t_GlowColor, t_Glow.color);
        Assert.Equal(5, Object.FindObjectsOfType<TronLine>().Length);
        Assert.NotEqual(t_Line, t_Lines[0].transform.position);
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
    }

    [Fact]
    public void EscapeLeavesTheRaceKeepingOneDeviceManagerAndTheIntroAsksToQuit()
    {
        Race();
        VRDeviceManager t_Manager = VRDeviceManager.Instance;
        // The first Escape returns to the intro at build index 0 without a second device manager;
        // a second Escape in the intro asks the platform to confirm quitting and stays in the
        // scene.
        Host.Press(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Same(t_Manager, Object.FindObjectsOfType<VRDeviceManager>().Single());
        Host.Press(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.Contains("OVRPlugin.ShowUI: ConfirmQuit", Log);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void DebugCountersShowTheFrameRateAndScreenshotsGoToANewFolder()
    {
        Race();
        Text t_Counter = GameObject.Find("FPSCounter").GetComponent<Text>();
        // At the host's 60 frames per second both counters read 60, and a GUI label shows the
        // frame time as 16.7 ms.
        Assert.Equal("60 fps", t_Counter.text);
        Assert.Equal("60.00 FPS", GameObject.Find("FPSVR").GetComponent<Text>().text);
        Assert.Contains("Label: 16.7 ms (60 fps)", GUI.Drawn);
        // A sorting order of short.MaxValue draws the HUD canvas above canvases with a lower
        // order.
        Assert.Equal(short.MaxValue, GameObject.Find("HUD").GetComponent<Canvas>().sortingOrder);
        Host.Press(KeyCode.F);
        Host.Step();
        Assert.False(t_Counter.enabled);
        // ScreenshotFolder already exists, so the two steps write their two images into
        // ScreenshotFolder1, and the frame time is then fixed at 0.04 s.
        Directory.CreateDirectory("ScreenshotFolder");
        GameObject.Find("ScreenShot").GetComponent<ScreenShot>().enabled = true;
        Host.Step();
        Host.Step();
        Assert.Equal(2, Directory.GetFiles("ScreenshotFolder1", "*.png").Length);
        Assert.Equal(0.04f, Time.deltaTime, 3);
    }
}
