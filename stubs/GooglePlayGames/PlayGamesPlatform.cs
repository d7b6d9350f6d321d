// Stand-in for the Google Play Games plugin: no account can be had here, so sign-in is refused
// unless a test's own call lets it succeed. Signed in, achievements are recorded, not sent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance;

        /// <summary>Achievement id to progress, as reported while signed in.</summary>
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public ILocalUser localUser { get; } = new PlayGamesLocalUser();

        /// <summary>Makes the platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            Instance = Instance ?? new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated) achievements[achievementID] = progress;
            callback?.Invoke(localUser.authenticated);
        }

        public void ShowAchievementsUI() =>
            Console.WriteLine("achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        static bool accountForTests;

        /// <summary>For tests only: the next sign-ins succeed, as if an account were on the device.</summary>
        public static void LetTestsSignIn() => accountForTests = true;

        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = accountForTests;
            callback(authenticated);
        }

        public class PlayerStats { }
    }
}

// Bare declarations of the plugin types that src/GooglePlayGames/IClientImpl.cs names.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { }
}

namespace GooglePlayGames.OurUtils
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class TokenClient { }
}
