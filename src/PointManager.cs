/*
 * Holds the session score and two highscore tables. Start resets the points, finds a Text named
 * PointsText to show them, loads the local table from highscore.bin in the persistent data folder,
 * and outside Windows requests the top ten leaderboard entries and the signed-in user, whose
 * callbacks fill m_Highscores and m_CurrentOculusID. SaveScore records the points under the
 * current name, writes the best local score to the leaderboard outside Windows, then trims the
 * local table to twenty and rewrites the file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI ;
using System.IO;
using System.Linq;
using Oculus.Platform;
using Oculus.Platform.Models;

public class PointManager : MonoBehaviour
{

    private int m_Points;
    private Text m_PointsDisplay;
    private static PointManager s_Instance = null;

 
    public Dictionary<int, string> m_Highscores;
    public SortedDictionary<int, string> m_LocalHighscores;
    public string m_CurrentOculusID;

    public static PointManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = GameObject.FindObjectOfType(typeof(PointManager)) as PointManager;
            }
            if (s_Instance == null)
            {
                GameObject go = Instantiate(Resources.Load("Prefabs/PointManager")) as GameObject;
                // Start is not called here, so the tables stay null until Unity runs Start on the
                // new object.
                s_Instance = go.GetComponent<PointManager>();
            }
            return s_Instance;
        }
    }

    public void OnApplicationQuit()
    {
        s_Instance = null;
    }
    
    void Start()
    {
        // Name stored with saved scores until the user request returns an ID.
        m_CurrentOculusID = "Player";
        m_Highscores = new Dictionary<int, string>();
        // DescendingComparer makes the table iterate from highest score to lowest.
        m_LocalHighscores = new SortedDictionary<int, string>(new DescendingComparer<int>());
        // Replaces the empty table just created when a saved file exists.
        LoadLocalHighscore();
        m_Points = 0;
        //Display Points.
        Text[] TArrays = FindObjectsOfType<Text>();
        for(int i=0 ; i < TArrays.Length;i++)
        {
            // If several Text objects share this name, the last one found is kept.
            if(TArrays[i].name.Equals("PointsText"))
            {
                m_PointsDisplay = TArrays[i];
            }
        }
        if (m_PointsDisplay != null)
        {
            m_PointsDisplay.text = "0";
        }
        //Oculus Load Leaderboard & Person
        if (!(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer))
        {
            Leaderboards.GetEntries("FibreLeaderboard", 10, LeaderboardFilterType.None, LeaderboardStartAt.Top).OnComplete(MostWinsGetEntriesCallback);
            Users.GetLoggedInUser().OnComplete(UserCallback);
        }
    }
    private void UserCallback(Message<User> msg)
    {
        if (!msg.IsError)
        {
            User user = msg.Data;
            m_CurrentOculusID = user.OculusID;
        }
    }

    private void MostWinsGetEntriesCallback(Message<LeaderboardEntryList> msg)
    {
        if (!msg.IsError)
        {
            // The previous table is only cleared on success, so a failed request keeps the old
            // entries.
            m_Highscores.Clear();
            foreach (var entry in msg.Data)
            {
                Debug.Log(entry.User.OculusID + " " + entry.Score);
                string Id = entry.User.OculusID;
                // Names longer than 22 characters are cut to their first 22.
                if(Id.Length > 22)
                {
                    Id = Id.Substring(0, 22);
                }
                // Scores are used as keys, so of two equal scores the later name is kept.
                m_Highscores[(int)(entry.Score)] = Id;
            }
        }
        else
        {
            var error = msg.GetError();
            Debug.LogError("Leaderboard failed! " + error.Message);
        }
    }

    /// <summary>
    /// Adds Point and updates UI.
    /// </summary>
    public void AddPoints(int NumPoints)
    {       
        m_Points += NumPoints;
        if (m_PointsDisplay != null)
        {
            m_PointsDisplay.text = m_Points.ToString();
        }
    }
    /// <summary>
    /// Gets Points
    /// </summary>
    public int GetPoints()
    {
        return m_Points;
    }

    public void SaveScore()
    {
        // An equal point total already in the local list takes the new name.
        m_LocalHighscores[m_Points] = m_CurrentOculusID;
        if (!(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer))
        {
            // Under the descending order the first key is the highest, so the best local score is
            // written, not necessarily this run's points.
            Leaderboards.WriteEntry("FibreLeaderboard", m_LocalHighscores.FirstOrDefault().Key);
        }
        SaveLocalHighscore();
    }

    private void LoadLocalHighscore()
    {
        // The file holds an Int32 count followed by that many Int32 score and length-prefixed
        // string pairs, the layout SaveLocalHighscore writes.
        FileInfo FI = new FileInfo(Application.persistentDataPath + "\\highscore.bin");
        if (FI.Exists)
        {
            using (FileStream fs = FI.OpenRead())
            {
                BinaryReader BR = new BinaryReader(fs);
                Dictionary<int, string> loaded = new Dictionary<int, string>();
                try
                {
                    int count = BR.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        int key = BR.ReadInt32();
                        loaded[key] = BR.ReadString();
                    }
                }
                catch (System.Exception)
                {
                    // A truncated or unreadable file drops everything read so far and yields an
                    // empty table.
                    loaded.Clear();
                }
                m_LocalHighscores = new SortedDictionary<int, string>(loaded, new DescendingComparer<int>());
            }
        }
    }

    private void SaveLocalHighscore()
    {
        while(m_LocalHighscores.Count > 20)
        {
            // Keys.Last is the lowest score under the descending order, so trimming keeps the top
            // 20; 22 entries lose their two smallest scores.
            m_LocalHighscores.Remove(m_LocalHighscores.Keys.Last());
        }

        FileInfo FI = new FileInfo(Application.persistentDataPath + "\\highscore.bin");
        if (FI.Exists)
        {
            FI.Delete();
        }
        using (FileStream fs = FI.Create())
        {
            BinaryWriter BW = new BinaryWriter(fs);
            BW.Write(m_LocalHighscores.Count);
            foreach (KeyValuePair<int, string> kvp in m_LocalHighscores)
            {
                BW.Write(kvp.Key);
                // A null name is saved as an empty string, since BinaryWriter cannot write a null
                // string.
                BW.Write(kvp.Value ?? string.Empty);
            }
            BW.Flush();
            fs.Flush();
        }
    }
    private void DebugPrintLocalDictionary()
    {
        foreach(KeyValuePair<int, string> kvp in m_LocalHighscores)
        {
            Debug.Log(kvp.Value + " " + kvp.Key);
        }
    }
}
/// <summary>
/// Reverses natural order by comparing y to x; Compare(5, 9) is positive, so 9 sorts before 5.
/// </summary>
internal class DescendingComparer<T> : IComparer<T> where T : System.IComparable<T>
{
    public int Compare(T x, T y)
    {
        return y.CompareTo(x);
    }
}
