// Stand-in for Google's Play Games sign-in and leaderboard service (not the service itself): the
// player signs in under the name in the environment variable PLAY_GAMES_USER (unset: sign-in
// fails), and each leaderboard's scores are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, List<(string user, long score)>> boards = new Dictionary<string, List<(string, long)>>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }
        public string userName { get; private set; } = "";

        public void Authenticate(Action<bool> callback)
        {
            userName = Environment.GetEnvironmentVariable("PLAY_GAMES_USER") ?? "";
            authenticated = userName != "";
            callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
            {
                if (!boards.ContainsKey(board)) boards[board] = new List<(string, long)>();
                boards[board].Add((userName, score));
            }
            callback(authenticated);
        }

        /// <summary>Prints the leaderboard's scores, best first.</summary>
        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("Leaderboard " + board + ":");
            if (boards.TryGetValue(board, out var scores))
                foreach (var s in scores.OrderByDescending(s => s.score)) Console.WriteLine("  " + s.user + " " + s.score);
        }
    }
}

// Bare declarations of the plugin's types that src/GooglePlayGames names; nothing calls their members.
namespace GooglePlayGames.BasicApi { public enum ResponseStatus { } }
namespace GooglePlayGames.BasicApi.Events { public interface IEvent { } }
namespace GooglePlayGames.BasicApi.Multiplayer { public class TurnBasedMatch { } public class Invitation { } }
namespace GooglePlayGames.BasicApi.Nearby { public class EndpointDetails { } }
