/*
 * Runs the race's CollectibleSpawner under set modes and counts the packets alive after timed
 * runs. The Spawner helper freezes the track, stops the spawner and sets both timers to 0.5 s,
 * with axis speeds 2 and 3. The second mode and speed fields shape the bad packets and the first
 * the good ones, as the drift checks show. Each test enables the spawner before running Host.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SpawnerTests : World
{
    private CollectibleSpawner m_Spawner;

    // The race's spawner, with the track stopped, the spawner set up but still off, and what it
    // spawned before the race turned it off removed.
    private void Spawner(SpawnUpdateMode p_Update, DistributionMode p_Distribution, SpawnMode p_Move)
    {
        Race();
        Freeze();
        m_Spawner = Object.FindObjectOfType<CollectibleSpawner>();
        m_Spawner.Stop();
        Host.Step();
        m_Spawner.m_CurrentUpdateMode = p_Update;
        m_Spawner.m_CurrentDistributionMode = p_Distribution;
        // Both packet kinds get the same move mode unless a test changes the second one.
        m_Spawner.m_CurrentSpawnMode = m_Spawner.m_CurrentSpawnMode2 = p_Move;
        m_Spawner.m_SpawnTime = m_Spawner.m_SpawnTime2 = 0.5f;
        m_Spawner.m_AxisMoveSpeed = 2;
        m_Spawner.m_AxisMoveSpeed2 = 3;
    }

    private static Collectible[] Spawned { get { return Object.FindObjectsOfType<Collectible>(); } }

    [Fact]
    public void SpawnsGoodPacketsAroundThePathAheadThatDriftAndGoAfterTenSeconds()
    {
        Spawner(SpawnUpdateMode.GoodOnly, DistributionMode.Random, SpawnMode.SpawnOnXAxis);
        m_Spawner.enabled = true;
        // 0.55 s with a 0.5 s timer allows exactly one spawn.
        Host.Run(0.55f);
        Collectible t_First = Spawned.Single();
        // The packet lies within 2.1 of the path point ahead given by GetPos and at most 0.1 below
        // it.
        Vector3 t_Centre = m_Spawner.GetPos(ValueManager.Instance.SpawnSurplusTime);
        Assert.InRange(Vector3.Distance(t_First.transform.position, t_Centre), 0, 2.1f);
        Assert.True(t_First.transform.position.y >= t_Centre.y - 0.1f);
        Assert.True(t_First.m_Good);
        Assert.Equal(new Vector3(2, 0, 0), t_First.m_Translation);
        Host.Run(10.2f);
        // Unity's == reports a destroyed object as null, which Assert.Null would not.
        Assert.True(t_First == null);
        // One spawn every 0.5 s over a ten-second life keeps about twenty alive.
        Assert.InRange(Spawned.Length, 18, 21);
    }

    [Fact]
    public void AlternatingStartsGoodAndSeparateTimersMakeBadOnesThatExplodeBad()
    {
        Spawner(SpawnUpdateMode.Both, DistributionMode.Alternating, SpawnMode.SpawnOnYAxis);
        m_Spawner.enabled = true;
        // 2.05 s gives spawns at 0.5, 1.0, 1.5 and 2.0, checked in the order FindObjectsOfType
        // returns them.
        Host.Run(2.05f);
        Assert.Equal(new[] { true, false, true, false }, Spawned.Select(c => c.m_Good));
        Assert.Equal(new[] { "CollectibleGood(Clone)", "CollectibleBad(Clone)" }, Spawned.Take(2).Select(c => c.name));

        m_Spawner.Stop();
        m_Spawner.m_CurrentUpdateMode = SpawnUpdateMode.Separate;
        m_Spawner.m_CurrentSpawnMode2 = SpawnMode.SpawnOnZAxis;
        // After Stop, Refresh starts it again with the good and bad timers running apart.
        m_Spawner.Refresh();
        Host.Run(0.55f);
        Collectible t_Bad = Spawned.Single(c => c.name == "CollectibleBad(Clone)");
        Assert.False(t_Bad.m_Good);
        Assert.Equal(new Vector3(0, 0, 3), t_Bad.m_Translation);
        Assert.Single(Spawned, c => c.m_Good);
        t_Bad.Explode();
        Assert.NotNull(GameObject.Find("BADPOOL"));
    }

    [Fact]
    public void MostlyBadInGood25Bad75()
    {
        Spawner(SpawnUpdateMode.Both, DistributionMode.Good25Bad75, SpawnMode.SpawnOnXAxis);
        // A 0.05 s timer over 5 s gives about a hundred packets, and the bands sit loosely around
        // a quarter good.
        m_Spawner.m_SpawnTime = 0.05f;
        m_Spawner.enabled = true;
        Host.Run(5);
        Assert.InRange(Spawned.Count(c => c.m_Good), 8, 45);
        Assert.InRange(Spawned.Count(c => !c.m_Good), 55, 92);
    }

    [Fact]
    public void OffModeStopsTheSpawnerAndPastThePathEndPacketsSpawnAroundTheOrigin()
    {
        Spawner(SpawnUpdateMode.GoodOnly, DistributionMode.Random, SpawnMode.Off);
        m_Spawner.enabled = true;
        Host.Run(1);
        Assert.Empty(Spawned);
        Assert.False(m_Spawner.enabled);
        // Off mode disables the spawner itself and cancels its SpawnGood timer, so nothing spawns.
        Assert.False(m_Spawner.IsInvoking("SpawnGood"));

        m_Spawner.m_CurrentSpawnMode = SpawnMode.SpawnOnXAxis;
        // Time 100 puts the track past its end, where GetPos returns the origin.
        ValueManager.Instance.GetCurrentAnimation().time = 100;
        Camera.main.GetComponent<Collider>().enabled = false;
        Assert.Equal(Vector3.zero, m_Spawner.GetPos(1.5f));
        m_Spawner.enabled = true;
        Host.Run(0.55f);
        Assert.InRange(Spawned.Single().transform.position.magnitude, 0, 2.1f);
        m_Spawner.enabled = false;
        // Turning the spawner off stops further spawns, so the one packet stays alone.
        Host.Run(1);
        Assert.Single(Spawned);
    }
}
