/*
 * Starts the intro scene at build index 0 and checks its fade, the refused entitlement, the
 * highscore boards and the gazed play button. Tests that need the scene past its entitlement check
 * disable the component and call its private methods by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class IntroTests : World
{
    private static IntroScene Intro()
    {
        GameScenes.Register();
        Host.Start(0);
        return Object.FindObjectOfType<IntroScene>();
    }

    // Behind the entitlement check: the intro's Start (and so the check) is not run, and its
    // methods are called by name.
    private static IntroScene IntroBehindTheCheck()
    {
        IntroScene t_Intro = Intro();
        t_Intro.enabled = false;
        Host.Step();
        return t_Intro;
    }

    private static void Call(IntroScene p_Intro, string p_Method)
    {
        // Finds a non-public instance method by name and invokes it with no arguments.
        typeof(IntroScene).GetMethod(p_Method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p_Intro, null);
    }

    private static string Text(string p_Name)
    {
        return GameObject.Find(p_Name).GetComponent<Text>().text;
    }

    [Fact]
    public void TheIntroFadesInAndQuitsWhenTheEntitlementIsRefused()
    {
        Intro();
        Host.Run(0.5f);
        // Half a second in, the fade image is partly transparent and the online board still shows
        // its loading text.
        Assert.InRange(GameObject.Find("Fade").GetComponent<Image>().color.a, 0.3f, 0.7f);
        Assert.Equal("Loading...", Text("HighscoreNames"));
        // The refused check quits at about one second and logs why.
        Host.Run(5);
        Assert.True(Host.HasQuit);
        Assert.InRange(Time.time, 1, 1.1f);
        Assert.Contains("Login failed! Not entitled", Log);
    }

    [Fact]
    public void TheBoardsListTheLocalTopTenAndHighlightTheSignedInPlayer()
    {
        IntroScene t_Intro = IntroBehindTheCheck();
        PointManager t_Points = PointManager.Instance;
        // Twelve local scores from 10 to 120: the board shows only the top ten, P12 down to P3,
        // ranked 01 to 10, and highlights P12 as the best.
        for (int i = 1; i <= 12; i++)
        {
            t_Points.m_LocalHighscores[i * 10] = "P" + i;
        }
        t_Points.m_Highscores[500] = "Ann";
        // On the online board the entry named Player is highlighted at rank 02.
        t_Points.m_Highscores[400] = "Player";
        t_Points.m_Highscores[300] = "Bob";
        Call(t_Intro, "UpdateHighscore");
        Assert.Equal(string.Concat(Enumerable.Range(3, 10).Reverse().Select(i => "P" + i + "\n")), Text("LocalHighscoreNames"));
        Assert.Equal(string.Concat(Enumerable.Range(1, 10).Select(i => i.ToString("00") + "\n")), Text("LocalHighscoreRank"));
        Assert.Equal("P12 120 01", Text("LocalHighligthedName") + " " + Text("LocalHighligthedPoints") + " " + Text("LocalHighligthedRank"));
        Assert.Equal("Ann\nPlayer\nBob\n", Text("HighscoreNames"));
        Assert.Equal("500\n400\n300\n", Text("HighscorePoints"));
        Assert.Equal("Player 400 02", Text("HighligthedName") + " " + Text("HighligthedPoints") + " " + Text("HighligthedRank"));
        // One row (23 units) below the panel's base, which Start takes after the fade.
        Assert.Equal(-23, t_Intro.m_HighlightedPanel.transform.position.y);
        Assert.True(t_Intro.m_HighlightedPanel.activeSelf);
    }

    [Fact]
    public void OnlyTheGazeOnThePlayButtonHighlightsTheCrosshairAndLetsAClickLoadTheRace()
    {
        IntroScene t_Intro = IntroBehindTheCheck();
        RectTransform t_Button = GameObject.Find("PlayButton").GetComponent<RectTransform>();
        // 500 units off centre the gaze misses the button: the crosshair stays plain and the click
        // leaves the intro loaded.
        t_Button.anchoredPosition = new Vector2(500, 0);
        Host.Click(0);
        Host.Step();
        Call(t_Intro, "Update");
        Assert.Equal("Crosshair", t_Intro.m_Crosshair.texture.name);
        Host.Run(3);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        // Centred again, the click highlights the crosshair, the fade reaches full opacity by 1.5
        // s and the race scene loads one second later.
        t_Button.anchoredPosition = new Vector2(0, 0);
        Host.Click(0);
        Host.Step();
        Call(t_Intro, "Update");
        Assert.Equal("CrosshairHighlighted", t_Intro.m_Crosshair.texture.name);
        Host.Run(1.5f);
        Assert.Equal(1, GameObject.Find("Fade").GetComponent<Image>().color.a);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Run(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
