// Stand-in for the Google Play Games sign-in and leaderboard service (GooglePlayGames): the local
// user signs in (a test may make it fail), scores are kept per board, the leaderboard is printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        /// <summary>For a test's own use only: sign-in fails.</summary>
        public static bool SignInFails;
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly User user = new User();

        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
            return (PlayGamesPlatform)Social.Active;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) scores[board] = score;
            if (callback != null) callback(user.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var s in scores) Engine.Output("[leaderboard] " + s.Key + " " + s.Value);
        }

        class User : ILocalUser
        {
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = !SignInFails;
                callback(authenticated);
            }
        }
    }
}
