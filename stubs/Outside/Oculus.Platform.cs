// Stand-in for the Oculus platform service, which can't be had here: the entitlement check always
// refuses, nobody is signed in, writes fail, and leaderboards hold only the entries a test adds.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Oculus.Platform.Models;

namespace Oculus.Platform
{
    public class Error
    {
        public string Message;
    }

    public class Message
    {
        internal Error m_Error;

        public bool IsError => m_Error != null;

        public Error GetError() => m_Error;
    }

    public class Message<T> : Message
    {
        public T Data { get; internal set; }
    }

    // OnComplete hands the answer to the callback at once (one taking a plain Message fits too).
    public class Request<T>
    {
        private Message<T> m_Message;

        internal static Request<T> Answer(T p_Data, string p_Error)
        {
            var error = p_Error == null ? null : new Error { Message = p_Error };
            return new Request<T> { m_Message = new Message<T> { Data = p_Data, m_Error = error } };
        }

        public void OnComplete(Action<Message<T>> callback) => callback(m_Message);
    }

    public static class Core
    {
        public static void AsyncInitialize()
        {
        }
    }

    public static class Entitlements
    {
        // Always refused: the licence check stays in force.
        public static Request<bool> IsUserEntitledToApplication() => Request<bool>.Answer(false, "Not entitled: no Oculus platform service here.");
    }

    public static class Users
    {
        public static Request<User> GetLoggedInUser() => Request<User>.Answer(null, "No user is signed in.");
    }

    public enum LeaderboardFilterType { None }

    public enum LeaderboardStartAt { Top }

    public static class Leaderboards
    {
        private static readonly Dictionary<string, List<LeaderboardEntry>> s_Boards = new Dictionary<string, List<LeaderboardEntry>>();

        public static Request<LeaderboardEntryList> GetEntries(string leaderboardName, int limit, LeaderboardFilterType filter, LeaderboardStartAt startAt)
        {
            s_Boards.TryGetValue(leaderboardName, out List<LeaderboardEntry> entries);
            var best = (entries ?? new List<LeaderboardEntry>()).OrderByDescending(e => e.Score).Take(limit);
            return Request<LeaderboardEntryList>.Answer(new LeaderboardEntryList(best.ToList()), null);
        }

        public static Request<bool> WriteEntry(string leaderboardName, long score) => Request<bool>.Answer(false, "No Oculus platform service here.");

        // Stand-in only: puts a user's entry on a board (replacing that user's earlier one).
        public static void AddEntry(string p_Board, string p_OculusId, long p_Score)
        {
            if (!s_Boards.TryGetValue(p_Board, out List<LeaderboardEntry> entries))
            {
                s_Boards[p_Board] = entries = new List<LeaderboardEntry>();
            }
            entries.RemoveAll(e => e.User.OculusID == p_OculusId);
            entries.Add(new LeaderboardEntry { User = new User { OculusID = p_OculusId }, Score = p_Score });
        }

        // Empties every board (for Host.Reset).
        internal static void ResetState() => s_Boards.Clear();
    }
}

namespace Oculus.Platform.Models
{
    public class User
    {
        public string OculusID { get; internal set; }
    }

    public class LeaderboardEntry
    {
        public User User { get; internal set; }
        public long Score { get; internal set; }
    }

    public class LeaderboardEntryList : ReadOnlyCollection<LeaderboardEntry>
    {
        internal LeaderboardEntryList(IList<LeaderboardEntry> p_Entries) : base(p_Entries)
        {
        }
    }
}
