/*
 * Drives the race scene through the shared helpers and Host's frame stepping, checking aiming,
 * scoring, speed tiers, the speed reducer and the end zone. Every test starts with Race, and most
 * then call Freeze so the camera holds still and the points total stops changing before a baseline
 * is read. A packet is placed with Spawn, then Host.Step lets the aim register it before Click
 * fires.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RaceTests : World
{
    /// <summary>
    /// Throws once the Crosshair object is gone, so the end-zone test checks for it with
    /// GameObject.Find instead.
    /// </summary>
    private static string Crosshair { get { return GameObject.Find("Crosshair").GetComponent<Image>().overrideSprite.name; } }

    private static float Speed { get { return ValueManager.Instance.GetCurrentAnimation().speed; } }

    [Fact]
    public void AimingPicksAPacketAndAClickScoresItWhileAClickAtNothingMisses()
    {
        GamePlay t_Game = Race();
        // Reading points only after Freeze keeps the track's own payout out of the 25-point
        // difference.
        Freeze();
        Collectible t_Bad = Spawn("CollectibleBad", new Vector3(4, 0, 4));
        Host.Step();
        Assert.Equal("CrosshairBad", Crosshair);
        int t_Points = PointManager.Instance.GetPoints();
        Click();
        Assert.Equal(t_Points + 25, PointManager.Instance.GetPoints());
        Assert.False(t_Bad.GetComponent<Renderer>().enabled);
        // The first AudioSource on the GamePlay object carries click and miss sounds, and the
        // second carries the level-up sound.
        Assert.Equal("Click", t_Game.gameObject.GetComponents<AudioSource>()[0].LastPlayed);

        Spawn("CollectibleGood", new Vector3(-4, 1, 4));
        Host.Step();
        Assert.Equal("CrosshairGood", Crosshair);
        // Looking straight up aims at nothing, so the crosshair turns normal and the next click
        // misses with the points unchanged.
        Camera.main.transform.LookAt(Camera.main.transform.position + Vector3.up);
        Host.Step();
        Assert.Equal("CrosshairNormal", Crosshair);
        Click();
        Assert.Equal(t_Points + 25, PointManager.Instance.GetPoints());
        Assert.Equal("Miss", t_Game.gameObject.GetComponents<AudioSource>()[0].LastPlayed);
    }

    [Fact]
    public void ClicksRaiseSpeedPacketsAndTierUpToTheirCapsAndTheReducerTakesThemBack()
    {
        GamePlay t_Game = Race();
        // Without this timer the speed would fall between clicks and the tier checks below would
        // drift.
        t_Game.CancelInvoke("SpeedReducer");
        Freeze();
        Assert.InRange(Speed, 0.5f, 0.51f);
        ObjectColorizer t_Colors = Object.FindObjectOfType<ObjectColorizer>();
        Slider t_Meter = GameObject.Find("Slider").GetComponent<Slider>();
        for (int i = 1; i <= 24; i++)
        {
            Spawn("CollectibleGood", new Vector3(4, 0, 4));
            Host.Step();
            Click();
            // Each click's speed rise and colour change get 0.3 s to play out before the checks.
            Host.Run(0.3f);
            if (i == 1)
            {
                Assert.InRange(Speed, 0.625f, 0.64f);
                Assert.Equal(Color.red, t_Colors.m_CurrentColor);
            }
            if (i == 2)
            {
                Assert.Equal(Color.yellow, t_Colors.m_CurrentColor);
                Assert.Equal("LevelUp", t_Game.gameObject.GetComponents<AudioSource>()[1].LastPlayed);
            }
        }
        // Twenty-four clicks overshoot both caps, so speed stops at exactly 2.5 and the meter at
        // 20.
        Assert.Equal(2.5f, Speed);
        Assert.Equal(20, t_Meter.value);
        Assert.Equal(new Color(0, 0.5f, 1), t_Colors.m_CurrentColor);
        // Twenty-five reducer calls are more than the twenty meter steps, so both return to their
        // floors.
        for (int i = 0; i < 25; i++)
        {
            t_Game.SpeedReducer();
        }
        Host.Run(0.5f);
        Assert.Equal(0.5f, Speed);
        Assert.Equal(0, t_Meter.value);
    }

    [Fact]
    public void TheSpeedClimbsBackToItsFloorAndTheReducerRunsOnItsTimer()
    {
        GamePlay t_Game = Race();
        // Just after Race the speed is still under the 0.5 floor and climbs to it within a second.
        Assert.InRange(Speed, 0.1f, 0.49f);
        Host.Run(1);
        Assert.InRange(Speed, 0.5f, 0.51f);
        Spawn("CollectibleGood", new Vector3(4, 0, 4));
        Host.Step();
        Click();
        Assert.InRange(Speed, 0.625f, 0.64f);
        // The reducer timer is left running here, so within 3 s the clicked speed falls back to
        // the floor.
        Host.Run(3);
        Assert.InRange(Speed, 0.5f, 0.51f);
    }

    [Fact]
    public void TheEndZoneCountsThePointsUpSavesScoreAndGhostAndReturnsToTheIntro()
    {
        Race();
        // Moving the track time near its end lets the next 2 s reach the end zone.
        ValueManager.Instance.GetCurrentAnimation().time = 35.5f;
        Host.Run(2);
        Assert.Null(GameObject.Find("Crosshair"));
        Assert.Null(GameObject.Find("Slider"));
        Assert.Empty(Object.FindObjectsOfType<Collectible>());
        Assert.True(File.Exists(".\\highscore.bin"));
        Assert.True(File.Exists("Ghost.xml"));
        int t_Points = PointManager.Instance.GetPoints();
        Text t_Count = GameObject.Find("EndPoints").GetComponent<Text>();
        // After 2 s the count-up has only reached at most half the total, and 9 s later it shows
        // the full total.
        Assert.InRange(int.Parse(t_Count.text), 1, t_Points / 2);
        Host.Run(9);
        Assert.Equal(t_Points.ToString(), t_Count.text);
        Assert.StartsWith("Playing: OutroTheme", GameObject.Find("MusicDebug").GetComponent<Text>().text);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Host.Run(3);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}
