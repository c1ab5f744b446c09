/*
 * Checks how PointManager keeps and reloads scores. Manager builds scene 0 with the manager and
 * its "PointsText" display, and one step starts it. Host.Reset between two managers makes the
 * second read back the highscore.bin left in the working folder. Local highscores are keyed by
 * score, with "Player" as the default name.
 */
using System.IO;
using System.Linq;
using Oculus.Platform;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreTests : World
{
    // Loads a scene holding a PointManager and the "PointsText" display, and starts it.
    private static PointManager Manager(Text p_Display = null)
    {
        Scene(() =>
        {
            Make<PointManager>("PointManager");
            Make<Text>("PointsText");
        });
        // One step runs the manager's start so its lists are loaded before it is returned.
        Host.Step();
        return PointManager.Instance;
    }

    [Fact]
    public void SavedScoresAreReadBackByTheNextManager()
    {
        PointManager t_Manager = Manager();
        t_Manager.AddPoints(100);
        t_Manager.AddPoints(25);
        Assert.Equal("125", GameObject.Find("PointsText").GetComponent<Text>().text);
        t_Manager.SaveScore();
        Host.Reset();
        Assert.Equal("Player", Manager().m_LocalHighscores[125]);
    }

    [Fact]
    public void AnEqualScoreIsSavedAgainWithoutBreaking()
    {
        PointManager t_Manager = Manager();
        t_Manager.SaveScore();
        t_Manager.m_CurrentOculusID = "Second";
        t_Manager.SaveScore();
        // Saving the same score under a new ID replaces the name rather than adding a second
        // entry.
        Assert.Equal("Second", t_Manager.m_LocalHighscores.Single().Value);
    }

    [Fact]
    public void OnlyTheTwentyBestAreKeptBestFirst()
    {
        PointManager t_Manager = Manager();
        // Running totals 10 to 250 are saved; Range(6, 20) reversed and times ten gives 250 down
        // to 60, the twenty best read back in descending order.
        for (int i = 0; i < 25; i++)
        {
            t_Manager.AddPoints(10);
            t_Manager.SaveScore();
        }
        Host.Reset();
        int[] t_Scores = Manager().m_LocalHighscores.Keys.ToArray();
        Assert.Equal(Enumerable.Range(6, 20).Reverse().Select(i => i * 10), t_Scores);
    }

    [Fact]
    public void ADamagedFileGivesAnEmptyList()
    {
        File.WriteAllBytes(".\\highscore.bin", new byte[] { 3, 0, 0, 0, 100, 0, 0, 0, 9 });
        // An unreadable file gives an empty list instead of an exception.
        Assert.Empty(Manager().m_LocalHighscores);
    }

    [Fact]
    public void TheOnlineBoardKeepsOneNamePerScoreAndTheCheckedOutUserStaysPlayer()
    {
        Leaderboards.AddEntry("FibreLeaderboard", "First", 300);
        Leaderboards.AddEntry("FibreLeaderboard", "AVeryLongOculusNameOfMoreThan22", 300);
        Leaderboards.AddEntry("FibreLeaderboard", "Third", 200);
        PointManager t_Manager = Manager();
        Assert.Equal(new[] { 300, 200 }, t_Manager.m_Highscores.Keys);
        // Of two names at 300 the later one is kept, cut to its first 22 characters.
        Assert.Equal("AVeryLongOculusNameOfM", t_Manager.m_Highscores[300]);
        Assert.Equal("Player", t_Manager.m_CurrentOculusID);
    }
}
